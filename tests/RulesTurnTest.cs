// The turn rules the table jobs rest on, through the main scene; also holds what the table job tests share.
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>What the table job tests share: the main scene up to red's first turn, the pad's launches, the grid's cells.</summary>
public static class Table
{
	/// <summary>Starts the player, sets the players (1 human, 2 cpu, 0 none; null keeps the scene's) and plays up to red's first stone.</summary>
	public static StringWriter Start(params int[] players)
	{
		var console = new StringWriter();
		Player.Start(console);
		Play.Do("wait 16", "click PlayButton", "wait 3", "click Flipchart", "wait 2");
		if (players.Length == 4)
		{
			GameMGMT g = Game;
			g.player1State = players[0]; g.player2State = players[1]; g.player3State = players[2]; g.player4State = players[3];
		}
		Play.Do("click Flipchart", "wait 2");
		return console;
	}

	public static GameMGMT Game { get { return Play.Get<GameMGMT>("GameMNGR"); } }
	public static LpadMGMT Pad { get { return Play.Get<LpadMGMT>("LaunchPad"); } }
	public static GameArrayGizmo Grid { get { return Play.Get<GameArrayGizmo>("Grid"); } }
	public static Transform Stone(string colour) { return Host.Find(colour + "Stone(Clone)")?.transform; }
	public static Transform Newest(string colour) { return Host.Objects.LastOrDefault(g => g.name == colour + "Stone(Clone)")?.transform; }

	/// <summary>Runs until the n-th turn's stone has been asked for (at most max seconds); false if it is not.</summary>
	public static bool Turn(StringWriter console, int n, float max = 20)
	{
		for (float t = 0; Play.Count(console, "launcher asked to loadstone") < n; t += 0.05f)
		{
			if (t > max) return false;
			Host.Run(0.05f);
		}
		Host.Frame(Player.FrameLength);
		return true;
	}

	/// <summary>Runs that many seconds; each answer tells whether its condition held at some frame.</summary>
	public static bool[] Seen(float seconds, params System.Func<bool>[] conditions)
	{
		var seen = new bool[conditions.Length];
		for (float t = 0; t < seconds; t += Player.FrameLength)
		{
			Host.Frame(Player.FrameLength);
			for (int i = 0; i < seen.Length; i++) seen[i] |= conditions[i]();
		}
		return seen;
	}

	public static float X(int lane) { return lane * 0.35f + 0.175f; }

	/// <summary>The loaded stone, put at the start of that lane (0..8), leaves with that power (1..9, a multiple of 1/8 plus 1).</summary>
	public static void Launch(int lane, float power)
	{
		Pad.PlacePlayStone(new Vector3(X(lane), 0.002f, -1.5f));
		Pad.Launch((power - 1) / 8);
	}

	public static float Cell(int index) { return Private<float[]>(Grid, "cases")[index]; }
	public static Color Tile(int index) { return Play.Get<MeshFilter>("Tiles").mesh.colors[index * 4]; }
	public static Color Colour(int colour) { return (Color)Game.gridColors[colour - 2]; }
	public static T Private<T>(object o, string field) { return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }
}

public class RulesTurnTest
{
	/// <summary>Runs until turn n starts: the five systems before the last were counted, the sixth ImDone started
	/// exactly that turn, and no stray ImDone or turn follows.</summary>
	static void SixthStarts(StringWriter console, int n)
	{
		GameMGMT game = Table.Game;
		int most = 0;
		for (float t = 0; Play.Count(console, "launcher asked to loadstone") < n; t += Player.FrameLength)
		{
			Assert.True(t < 15, "turn " + n + " did not start");
			Host.Frame(Player.FrameLength);
			most = System.Math.Max(most, Table.Private<int>(game, "doneSystems"));
		}
		Assert.Equal(5, most);
		Assert.Equal(new[] { false }, Table.Seen(1.5f, () => Table.Private<int>(game, "doneSystems") != 0 || Play.Count(console, "launcher asked to loadstone") > n));
	}

	[Fact]
	public void SixImDoneStartTheNextTurnAfterStopMealAndRingOut()
	{
		var console = Table.Start(1, 1, 0, 1);

		// A plain stop in the grid; space once the stone has stopped: the cuckoo only sings, the stone stays.
		Transform red = Table.Stone("Red");
		Table.Launch(4, 3);
		Play.Do("wait 1.2", "key space");
		Assert.True(Play.Get<Animation>("Coucou").IsPlaying("coucou"));
		Play.Do("wait 0.5");
		Rig.Near(new Vector3(Table.X(4), 0.002f, 1.5f), red.position);
		SixthStarts(console, 2);

		// A croc meal: the next turn waits for the croc back at rest.
		Table.Launch(2, 5);
		SixthStarts(console, 3);
		Rig.Near(new Vector3(-0.7f, 0, 4.9f), Host.Find("CrocoBody").transform.position);

		// A cuckoo ring-out: the grid's Results counts instead of the row's evaluation.
		Table.Launch(3, 9);
		Play.Do("wait 0.5", "key space");
		SixthStarts(console, 4);
		Assert.Null(Table.Stone("Green"));
		Assert.NotNull(Table.Newest("Red"));
		Assert.DoesNotContain("Error", console.ToString());
	}
}
