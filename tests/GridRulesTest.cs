// The grid's rules (GameArrayGizmo): wins, turn ends, the cpu's aim, cells off the grid.
// Also holds the recording receiver and the grid that the other job tests of the table share.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the job tests of the table share.</summary>
public static class Rig
{
	/// <summary>Stands for the managers around the grid: records the messages it gets, in order.</summary>
	public class Rec : MonoBehaviour
	{
		/// <summary>
		/// Each message's text, in arrival order; the tests compare the whole list, so an extra or
		/// missing message fails them.
		/// </summary>
		public List<string> got = new List<string>();
		/// <summary>
		/// Invariant formatting writes decimal points as dots whatever the machine's culture, so
		/// the launch request reads "RequestLaunch 22.4" everywhere.
		/// </summary>
		void Add(FormattableString s) { got.Add(FormattableString.Invariant(s)); }
		public void ImDone() { Add($"ImDone"); }
		public void RequestLaunch(float cell) { Add($"RequestLaunch {cell:0.0}"); }
		public void PlayWinBalloons(Vector3 v) { Add($"PlayWinBalloons {v.x} {v.y} {v.z}"); }
		public void PageTurnWin() { Add($"PageTurnWin"); }
		public void gameiswon() { Add($"gameiswon"); }
		public void Guy3WinSign(float f) { Add($"Guy3WinSign {f}"); }
		public void Guy2PlayFlag(Vector2 v) { Add($"Guy2PlayFlag {v.x} {v.y}"); }
		public void QueueSign(int i) { Add($"QueueSign {i}"); }
		public void StoneHasLaunched() { Add($"StoneHasLaunched"); }
		public void LightOn(int c) { Add($"LightOn {c}"); }
		public void CuckblockNewTgt(Transform t) { Add($"CuckblockNewTgt"); }
		public void QueueTarget(Transform t) { Add($"QueueTarget"); }
		public void RYouDone() { Add($"RYouDone"); }
		public void GoToGame() { Add($"GoToGame"); }
	}

	/// <summary>A grid of 9 x 9 cells with its tiles under parent; every manager it talks to is rec.</summary>
	public static GameArrayGizmo Grid(Transform parent, Rec rec)
	{
		var go = new GameObject("Grid");
		go.transform.SetParent(parent, false);
		GameArrayGizmo grid = go.AddComponent<GameArrayGizmo>();
		GameObject tiles = new GameObject("Tiles");
		tiles.transform.SetParent(go.transform, false);
		// 81 is the cell count of the 9 x 9 grid; the last test reads this mesh's colours to see
		// that no tile changed.
		tiles.AddComponent<MeshFilter>().sharedMesh = Make.Quad(81);
		tiles.AddComponent<TileColor>();
		grid.tiles = tiles.transform;
		// The chained assignment points all five manager fields at rec's transform, so every
		// message the grid sends to them is recorded by Rec.
		grid.crocoObj = grid.balloons = grid.flipchartMNGR = grid.guysMNGR = grid.launchPad = rec.transform;
		grid.gridColors = new Color32[] { Color.red, Color.blue, Color.yellow, Color.green };
		grid.explosions = new Transform[0];
		return grid;
	}

	public static void Near(Vector3 want, Vector3 got, float tolerance = 0.002f)
	{
		// Passes only when the distance is strictly below the tolerance; the failure message
		// prints both vectors component by component.
		Assert.True(Vector3.Distance(want, got) < tolerance, "want " + want.x + "," + want.y + "," + want.z + " got " + got.x + "," + got.y + "," + got.z);
	}

	/// <summary>A main camera at pos looking at target.</summary>
	public static GameObject Cam(Vector3 pos, Vector3 target)
	{
		// The MainCamera tag lets Camera.main find this camera while its object is active.
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.transform.position = pos;
		cam.transform.LookAt(target);
		return cam;
	}

	/// <summary>
	/// Converts the world point to screen pixels through Camera.main and moves the mouse there, so
	/// a main camera, such as one from Cam, must exist first.
	/// </summary>
	public static void Point(Vector3 world) { Host.SetMouse(Camera.main.WorldToScreenPoint(world)); }
}

public class GridRulesTest
{

	Rig.Rec rec;
	GameArrayGizmo grid;
	TestScene scene;

	public GridRulesTest()
	{
		// xUnit creates a new instance for each test, so every test builds its own scene: GameMNGR
		// holding Rec, with the grid under it.
		scene = new TestScene(() =>
		{
			rec = new GameObject("GameMNGR").AddComponent<Rig.Rec>();
			grid = Rig.Grid(rec.transform, rec);
		});
	}

	void Fill(int lane, params int[] colours)
	{
		// The cell number is lane * 9 + column + 1, so Fill(3, ...) covers cells 28 to 34; a
		// colour of 0 leaves that cell empty.
		for (int c = 0; c < colours.Length; c++)
			if (colours[c] > 0) grid.StartCoroutine(grid.FillBlockEva(lane * 9 + c + 1, colours[c], 0.05f));
		// Runs 0.6 seconds of scene time so that the fill coroutines started above can advance
		// before the test goes on.
		scene.Run(0.6f);
	}

	[Fact]
	public void FullLaneIsWonByItsMajorityColour()
	{
		// Colour 3 takes four of the seven cells (colour 2 takes two, colour 4 one), so it is the
		// majority.
		Fill(3, 3, 3, 2, 3, 4, 3, 2);
		grid.StartCoroutine(grid.EvaluateRow(3, 0.1f, true, false));
		scene.Run(0.2f);
		Assert.Equal(new[] { "PlayWinBalloons 1 1 0", "PageTurnWin", "gameiswon", "Guy3WinSign 1", "Guy2PlayFlag 2 0", "QueueSign 3" }, rec.got);
		Assert.Contains("lane 3 won by colour 3", scene.Output);
	}

	[Fact]
	public void SevenOfOneColourIsTheSpecialWin()
	{
		Fill(6, 5, 5, 5, 5, 5, 5, 5);
		grid.SendMessage("Results");
		Assert.Equal(new[] { "PlayWinBalloons 3 3 1", "PageTurnWin", "gameiswon", "Guy3WinSign 1", "Guy2PlayFlag 4 0", "QueueSign 8" }, rec.got);
	}

	[Fact]
	public void LaneNotFullEndsTheTurnWithoutWin()
	{
		// The seventh colour is 0, so cell 25 (2 * 9 + 6 + 1) stays empty and the lane is not
		// full.
		Fill(2, 2, 2, 2, 2, 2, 2, 0);
		grid.StartCoroutine(grid.EvaluateRow(2, 0.1f, true, true));
		scene.Run(0.2f);
		grid.SendMessage("Results");
		Assert.Equal(new[] { "QueueSign 0", "ImDone", "ImDone" }, rec.got);
	}

	[Fact]
	public void ComputeGridAimsAtFirstEmptyCellOfBestLaneNotFull()
	{
		// Lane 4 gets all seven cells, so it is full and is left out of the aim.
		Fill(4, 2, 2, 2, 2, 2, 2, 2);
		grid.FillBlockDecim(18, 0.2f);
		Fill(2, 2, 2, 3);
		grid.SendMessage("ComputeGrid", 2);
		// Fill(2, 2, 2, 3) filled cells 19 to 21, so the first empty cell of lane 2 is 22 = 2 * 9
		// + 3 + 1, the number the launch request carries.
		Assert.Equal(new[] { "RequestLaunch 22.4" }, rec.got);
		Assert.Contains("cpu 2 aims at lane 2 column 4 (4 stones in front)", scene.Output);
	}

	[Fact]
	public void CellOutsideTheGridIsIgnored()
	{
		// Each call gets a value off the grid's range: cell 81, -1 for SwitchColor, cell 90, and
		// cell 81 again through FillBlockEva.
		grid.SendMessage("Empty", 81);
		grid.SendMessage("SwitchColor", -1);
		grid.FillBlockDecim(90, 0.2f);
		grid.StartCoroutine(grid.FillBlockEva(81, 2, 0.1f));
		scene.Run(0.6f);
		Assert.DoesNotContain("Error", scene.Output);
		// All also returns true on an empty colour array, so this check passes as well when the
		// mesh has no colours.
		Assert.True(grid.tiles.GetComponent<MeshFilter>().sharedMesh.colors.All(c => c.r == 1 && c.g == 1 && c.b == 1));
	}
}
