// J18: reset the game: fade, managers reset, stones destroyed, red's turn again.
using UnityEngine;
using Xunit;

public class J18ResetGameTest
{
	[Fact]
	public void J18_ResetGame()
	{
		var console = Play.FirstTurn();
		Play.Do("click LaunchButton", "wait 0.5");
		Transform launched = Play.Tr("RedStone(Clone)");
		Assert.True(launched.position.z > -1);
		Play.Get<CrocoCrawler>("Croco").tailRdm = new Vector2(0.1f, 0.1f);
		Play.Do("click ResetPoster", "wait 1", "click ResetButton", "wait 0.4");
		Assert.Equal(1, Play.Get<Renderer>("BlackFade").material.color.a);

		Play.Do("wait 0.7");
		Assert.Equal(0, Play.Get<Renderer>("BlackFade").material.color.a);
		Assert.Contains("resetted game", console.ToString());
		Assert.True(launched == null);
		Assert.Equal(-1.5f, Play.Tr("RedStone(Clone)").position.z, 3);
		Assert.Single(GameObject.FindGameObjectsWithTag("Stone"));
		Assert.True(Play.Get<Animation>("Capsule").IsPlaying("Capsulemove"));
		Assert.True(Play.Get<AudioSource>("Sono").isPlaying);
		Assert.True(Play.CamAt("PlayCamPos"));
		Assert.Equal(-1, Play.Tr("ResetPosterOverlay").localPosition.z);
		// once the croc is back at rest, its idle tail wags go on
		Play.Do("wait 2");
		Assert.Contains(true, Table.Seen(2, () => Play.Get<Animator>("CrocoBody").GetBool("queueB")));
		Assert.DoesNotContain("Error", console.ToString());
	}
}
