// J03: the menu buttons: a link button highlights, greys its colleagues and prints the address; Quit ends.
using UnityEngine;
using Xunit;

public class J03MenuButtonsTest
{
	[Fact]
	public void J03_MenuButtons()
	{
		var console = Play.Start("wait 1");
		// At rest, all four menu buttons report pose 1; the click below drops only SiteButton to
		// 0.
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Play.Pose("PlayButton"), Play.Pose("OnlineButton"), Play.Pose("SiteButton"), Play.Pose("QuitButton") });
		Play.Do("click SiteButton");
		Assert.Equal(new[] { 1, 1, 0, 1 }, new[] { Play.Pose("PlayButton"), Play.Pose("OnlineButton"), Play.Pose("SiteButton"), Play.Pose("QuitButton") });
		Assert.Contains("OpenURL https://studio.example/", console.ToString());
		Assert.True(Play.Get<AudioSource>("SiteButton").isPlaying);
		// After 1.1 seconds the clicked button's pose is back to 1, and the camera has stayed at
		// the menu.
		Play.Do("wait 1.1");
		Assert.Equal(1, Play.Pose("SiteButton"));
		Assert.True(Play.CamAt("MenuCamPos"));

		// QuitRequested is checked false first, so the true that follows comes from clicking
		// QuitButton and not from an earlier step.
		Assert.False(Host.QuitRequested);
		Play.Do("click QuitButton");
		Assert.True(Host.QuitRequested);
		Assert.DoesNotContain("Error", console.ToString());
	}
}
