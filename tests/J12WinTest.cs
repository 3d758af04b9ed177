// J12: a win, through the main scene: six of lane 4's seven scoring cells are filled through the grid's own calls
// (red 1-3, blue 5-7), then red's stone bounces off the wall onto the centre cell 40 (a long run: the "nice" sign too).
using UnityEngine;
using Xunit;

public class J12WinTest
{
	static Vector2 Offset(string name) { return Play.Get<Renderer>(name).sharedMaterial.mainTextureOffset; }

	[Fact]
	public void J12_Win()
	{
		var console = Table.Start();
		GameArrayGizmo grid = Table.Grid;
		for (int c = 1; c < 8; c++)
			if (c != 4) grid.StartCoroutine(grid.FillBlockEva(4 * 9 + c, c < 4 ? 2 : 3, 0.1f));
		Table.Launch(4, 8.125f);
		Animation guy1 = Play.Get<Animation>("Guy1");
		bool[] seen = Table.Seen(4, () => Offset("Guy1Sign").Equals(new Vector2(0, 0.5f)) && guy1.IsPlaying("ShowSign") && guy1["ShowSign"].speed > 0,
			() => Table.Tile(40).Equals(Color.white), () => Table.Tile(40).Equals(Table.Colour(2)));
		Assert.Equal(new[] { true, true, true }, seen);
		Assert.Equal(1.58f, Table.Stone("Red").position.z, 3);
		Assert.Contains("lane 4 won by colour 2", console.ToString());

		// Red's balloons fall with the win music; the flipchart turns to the win page; guy 2 waves red's flag.
		BallonsMatSwitch balloons = Play.Get<BallonsMatSwitch>("Balloons");
		Assert.Same(balloons.materials[0], balloons.renderers[0].sharedMaterial);
		Animation fall = balloons.GetComponent<Animation>();
		Assert.True(fall.IsPlaying("chuteshort") || fall.IsPlaying("balboucle"));
		Assert.True(balloons.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(new Vector2(2 / 3f, 2 / 3f), Offset("FlipchartPage"));
		Animation guy2 = Play.Get<Animation>("Guy2");
		Assert.True(guy2.IsPlaying("Drapeau") || guy2.IsPlaying("DrapeauLoop"));
		Assert.Equal(Vector2.zero, Offset("Guy2Flag"));

		// Guy 3 shows his small sign, guy 1's win sign follows the nice one; the croc stops and no turn follows.
		Play.Do("wait 2");
		Assert.Equal(Vector2.zero, Offset("Guy1Sign"));
		Assert.Equal(new Vector2(2 / 3f, 2 / 3f), Offset("FlipchartPageHold"));
		Assert.True(Play.Get<Animation>("Guy3").IsPlaying("showsignsmll"));
		Assert.True(Table.Private<bool>(Play.Get<CrocoCrawler>("Croco"), "gamewon"));
		Assert.Equal(1, Play.Count(console, "launcher asked to loadstone"));
		Assert.DoesNotContain("Error", console.ToString());
	}
}
