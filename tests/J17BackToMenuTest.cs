// J17: back to the menu from a game: fade, managers reset, stones destroyed, the menu animation again.
using UnityEngine;
using Xunit;

/// <summary>
/// Backs out of a running game by the menu poster and checks the fade at two moments: fully black
/// 0.4 s after the button, clear 1.1 s later.
/// </summary>
public class J17BackToMenuTest
{
	[Fact]
	public void J17_BackToMenu()
	{
		var console = Play.FirstTurn();
		// The launch comes first so a stone is moving when the game returns to the menu; the empty
		// "Stone" tag search further down shows it was destroyed.
		Play.Do("click LaunchButton", "wait 0.5", "click MenuPoster", "wait 1", "click BackToMenuButton", "wait 0.4");
		Material fade = Play.Get<Renderer>("BlackFade").material;
		Assert.Equal(1, fade.color.a);
		Assert.False(Play.Get<AudioSource>("GameMNGR").isPlaying);
		// Counting "new titre routineloop" lines separates the first start's title loop from the
		// second, which only appears once the menu is back.
		Assert.Equal(1, Play.Count(console, "new titre routineloop"));

		Play.Do("wait 1.1");
		Assert.Equal(0, fade.color.a);
		Assert.True(Play.CamAt("MenuCamPos"));
		Assert.True(Vector3.Distance(Play.Tr("MainLight").forward, Play.Tr("LightMenuDir").forward) < 0.001f);
		Assert.Equal(2, Play.Count(console, "new titre routineloop"));
		Assert.True(Play.Get<Animation>("Menu").IsPlaying("titreintro"));
		Assert.True(Play.Get<AudioSource>("Menu").isPlaying);
		Assert.Contains("resetted game to menu", console.ToString());
		Assert.Empty(GameObject.FindGameObjectsWithTag("Stone"));
		Assert.Equal(10, Play.Tr("PlayersMenu").localPosition.y);
		Assert.DoesNotContain("Error", console.ToString());
	}
}
