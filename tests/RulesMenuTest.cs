// Helpers for the menu-side job tests (J02-J05, J13, J15-J19), then the menu rules those jobs rest on.
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public static class Play
{
	public static void Do(params string[] lines) { foreach (string l in lines) Player.Execute(l); }

	/// <summary>Starts the player and runs those commands; returns the console.</summary>
	public static StringWriter Start(params string[] lines)
	{
		var console = new StringWriter();
		Player.Start(console);
		Do(lines);
		return console;
	}

	/// <summary>Up to red's first stone: play, the rules page, the players page, the first turn.</summary>
	public static StringWriter FirstTurn()
	{
		return Start("wait 1", "click PlayButton", "wait 2", "click Flipchart", "wait 1.6", "click Flipchart", "wait 1.5");
	}

	public static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }
	public static Transform Tr(string name) { return Host.Find(name).transform; }
	public static bool CamAt(string preset) { return Vector3.Distance(Camera.main.transform.position, Tr(preset).position) < 0.01f; }
	public static Vector2 Offset(string name) { return Get<Renderer>(name).material.mainTextureOffset; }
	public static int Count(StringWriter console, string text) { return Regex.Matches(console.ToString(), Regex.Escape(text)).Count; }

	/// <summary>The pose a scene pose mesh shows: the quad whose vertices are not zeroed.</summary>
	public static int Pose(string name)
	{
		Vector3[] v = Get<MeshFilter>(name).mesh.vertices;
		for (int q = 0; q * 4 + 1 < v.Length; q++) if (v[q * 4 + 1].magnitude > 0) return q;
		return -1;
	}
}

public class RulesMenuTest
{
	[Fact]
	public void NoPlayers_BackToMenu_ThenNextGameSkipsRules()
	{
		var console = Play.Start("wait 1", "click PlayButton", "wait 2", "click Flipchart", "wait 1.6",
			"click Player1Panel", "click Player1Panel", "click Player2Panel", "click Player4Panel", "click Flipchart", "wait 2.5");
		GameMGMT game = Play.Get<GameMGMT>("GameMNGR");
		Assert.Contains(" NO PLAYERS IN THIS GAME", console.ToString());
		Assert.Contains("resetted game to menu", console.ToString());
		Assert.True(Play.CamAt("MenuCamPos"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Stone"));
		Assert.Equal(new[] { 1, 2, 0, 2 }, new[] { game.player1State, game.player2State, game.player3State, game.player4State });

		// The second game skips the rules: straight to the table, red's stone.
		Play.Do("click PlayButton", "wait 1.5");
		Assert.True(Play.CamAt("PlayCamPos"));
		Assert.NotNull(Host.Find("RedStone(Clone)"));
		Assert.DoesNotContain("Error", console.ToString());
	}

	[Fact]
	public void ButtonWithoutGameMGMT_StillHighlights()
	{
		var console = Play.Start("wait 1", "click SiteButton");
		Host.Find("PlayButton").GetComponent<MenuSimpleButton>().gameMGMT = null;
		Assert.Equal(0, Play.Pose("SiteButton"));
		Play.Do("click PlayButton");
		Assert.Equal(new[] { 0, 1 }, new[] { Play.Pose("PlayButton"), Play.Pose("SiteButton") });
		Assert.True(Play.Get<AudioSource>("PlayButton").isPlaying);
		Play.Do("wait 1.1");
		Assert.Equal(1, Play.Pose("PlayButton"));
		Assert.True(Play.CamAt("MenuCamPos"));
		Assert.DoesNotContain("Error", console.ToString());
	}
}
