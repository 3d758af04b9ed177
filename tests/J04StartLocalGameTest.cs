// J04: a local game from the menu: the menu stops, the rules page, the players page, then red's first turn.
using UnityEngine;
using Xunit;

public class J04StartLocalGameTest
{
	[Fact]
	public void J04_StartLocalGame()
	{
		var console = Play.Start("wait 1", "click PlayButton", "wait 2");
		flipchartMGMT chart = Play.Get<flipchartMGMT>("Flipchart");
		Assert.False(Play.Get<AudioSource>("Menu").isPlaying);
		Assert.False(Play.Get<Animation>("Menu").isPlaying);
		Assert.True(Play.CamAt("FlipchartCamPos"));
		Assert.True(Vector3.Distance(Play.Tr("MainLight").forward, Play.Tr("LightGameDir").forward) < 0.001f);
		Assert.StartsWith(chart.rulemat.name, Play.Get<Renderer>("FlipchartPageHold").sharedMaterial.name);
		Assert.True(Play.Get<AudioSource>("GameMNGR").isPlaying);
		Assert.Equal(0.1f, Play.Tr("Player1Panel").localScale.x, 3);

		// A page turn queued while a page flips is refused; the next one queued still turns.
		chart.StartCoroutine(chart.PageTurnRule(true));
		chart.StartCoroutine(chart.QueuePageTurn(3));
		Play.Do("wait 1.1");
		chart.StartCoroutine(chart.QueuePageTurn(4));
		Assert.True(Play.Get<Animation>("FlipchartPage").IsPlaying("pageturn"));
		Play.Do("wait 1.1");

		// First click: the players page, its four panels popped.
		Play.Do("click Flipchart", "wait 1.6");
		Assert.StartsWith(chart.menumat.name, Play.Get<Renderer>("FlipchartPageHold").sharedMaterial.name);
		Assert.Equal(0, Play.Tr("PlayersMenu").localPosition.y);
		for (int i = 1; i <= 4; i++) Assert.Equal(Vector3.one, Play.Tr("Player" + i + "Panel").localScale);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Stone"));

		// Second click: back to the table, red's stone waits at the pad.
		Play.Do("click Flipchart", "wait 1.5");
		Assert.True(Play.CamAt("PlayCamPos"));
		Assert.Contains("moved to playcam", console.ToString());
		Transform stone = Play.Tr("RedStone(Clone)");
		Assert.Equal(-1.5f, stone.position.z, 3);
		Assert.Single(GameObject.FindGameObjectsWithTag("Stone"));
		Assert.DoesNotContain("Error", console.ToString());
	}
}
