// J16: the exit door: the host notice shows, Stay closes it and frees the posters, Quit returns to the menu.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the exit door from the first turn through its notice, its Stay button and then its Quit
/// button, checking log text, active flags and positions after each timed wait.
/// </summary>
public class J16ExitDoorTest
{
	[Fact]
	public void J16_ExitDoor()
	{
		var console = Play.FirstTurn();
		// The notice sits at local z -1 when hidden and at 0.5 when shown; the asserts at both
		// ends rest on those two values.
		Transform notice = Play.Tr("DoorNotice");
		Play.Do("click ExitDoor", "wait 1");
		Assert.Contains("showed ExitDoor", console.ToString());
		Assert.Equal("wait!", Play.Get<Text>("NoticeTitle").text);
		Assert.True(Host.Find("StayButton").activeSelf && Host.Find("QuitGameButton").activeSelf && Host.Find("PinDontQuit").activeSelf);
		Assert.False(Host.Find("NoticeYes").activeSelf);
		Assert.Equal(0.5f, notice.localPosition.z, 3);
		// While the notice is up, both shields sit at y -5; Stay puts the poster shield back at 0,
		// and only after that is the reset poster opened and used.
		Assert.Equal(-5, Play.Tr("PosterShield").position.y);
		Assert.Equal(-5, Play.Tr("FlipchartShield").position.y);

		Play.Do("click StayButton", "wait 0.5");
		Assert.Equal(-1, notice.localPosition.z);
		Assert.True(Play.CamAt("PlayCamPos"));
		Assert.Equal(0, Play.Tr("PosterShield").position.y);
		Play.Do("click ResetPoster", "wait 1", "click ResetButton", "wait 2");
		Assert.Contains("resetted game", console.ToString());

		// Quit is reached through the same door, so this also checks that the door opens again
		// after Stay and that quitting leaves the notice hidden.
		Play.Do("click ExitDoor", "wait 1", "click QuitGameButton", "wait 1.5");
		Assert.Contains("resetted game to menu", console.ToString());
		Assert.True(Play.CamAt("MenuCamPos"));
		Assert.Equal(-1, notice.localPosition.z);
		Assert.DoesNotContain("Error", console.ToString());
	}
}
