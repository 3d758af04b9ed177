// J23: texture cells, through a cell button that scrolls a sign on click, a sliding strip, the page
// board with its animated pages, the win balloons and the tiles' mesh.
using System.Linq;
using UnityEngine;
using Xunit;
using static J22OnlineTurnCallsTest;

public class J23TextureCellsTest
{
	static Transform Page(string n)
	{
		GameObject p = Rend(n).gameObject;
		Make.Anim(p, 0.5f, "turn");
		p.AddComponent<AnimOnce>();
		return p.transform;
	}

	static void Build()
	{
		// Built as two cells by two, so the test expects the button's texture scale to be (0.50,
		// 0.50): each cell covers half the texture in each direction.
		OffsetOnClick button = Cells("CellButton", null, 2, 2);
		button.gameObject.AddComponent<AudioSource>();
		OffsettextureOnce sign = Rend("Sign").gameObject.AddComponent<OffsettextureOnce>();
		sign.U = 0.5f;
		sign.V = 0.25f;
		// Each click sends "ScrollU" with 0.25 to the sign, and the test expects the sign's U to
		// alternate between 0.50 and 0.75 (0.50 + 0.25, then back).
		button.messageReceiver = sign.transform;
		button.messageOnClick = "ScrollU";
		button.messageFloat = 0.25f;
		OffsetOnClick strip = Cells("Strip", null, 1, 1);
		// The strip only slides, so each click adds 0.25 to U: 0.25, 0.50, 0.75, then 0.00 on the
		// fourth click.
		strip.offsetOnClick = strip.soundOnClick = strip.sharedMaterial = false;
		strip.slideOnClick = true;
		strip.fixedSlide = new Vector2(0.25f, 0);
		GameObject board = Obj("Flipchart");
		board.AddComponent<AudioSource>();
		PBoardMGMT pb = board.AddComponent<PBoardMGMT>();
		// A grid of 3 rows by 4 columns gives the page a texture scale of (0.25, 0.33), that is
		// 1/4 by 1/3.
		pb.URows = 3;
		pb.VColumns = 4;
		pb.page = Page("Page");
		pb.souspage = Page("SousPage");
		pb.pagehold = Rend("PageHold").transform;
		GameObject bal = Obj("Balloons");
		bal.AddComponent<AudioSource>();
		// The test expects "chuteshort" to play after PlayWinBalloons and "balboucle" to follow
		// once that half-second clip has run.
		Make.Anim(bal, 0.5f, "chute", "chuteshort", "balboucle", "defaultpos");
		BallonsMatSwitch b = bal.AddComponent<BallonsMatSwitch>();
		b.renderers = new[] { Rend("Balloon1", bal.transform), Rend("Balloon2", bal.transform) };
		b.materials = new[] { Make.Mat("red", Color.red), Make.Mat("blue", Color.blue) };
		b.winmusic = b.win7music = Make.Sound("win", 1);
		GameObject tiles = Rend("Tiles").gameObject;
		tiles.AddComponent<MeshFilter>().sharedMesh = Make.Quad(5);
		tiles.AddComponent<TileColor>();
	}

	/// <summary>
	/// Vector2.ToString rounds to two decimals, so "(0.50, 0.50)" matches 0.5 by 0.5.
	/// </summary>
	static string Scale(string n) { return Get<Renderer>(n).sharedMaterial.mainTextureScale.ToString(); }

	[Fact]
	public void J23_TextureCells()
	{
		var s = new TestScene(Build);
		GameObject button = Find("CellButton"), strip = Find("Strip"), board = Find("Flipchart"), sign = Find("Sign");
		Assert.Equal("(0.50, 0.50)", Scale("CellButton"));
		// The sign's string starts with its value before any click, so it holds five offsets
		// against four for the button and strip.
		string cells = "", signs = Off("Sign").ToString(), slides = "";
		for (int i = 0; i < 4; i++)
		{
			button.SendMessage("Click");
			strip.SendMessage("Click");
			cells += Off("CellButton");
			signs += Off("Sign");
			slides += Off("Strip");
		}
		Assert.Equal("(0.50, 0.00)(0.00, 0.50)(0.50, 0.50)(0.00, 0.00)", cells);
		Assert.Equal("(0.50, 0.25)(0.75, 0.25)(0.50, 0.25)(0.75, 0.25)(0.50, 0.25)", signs);
		Assert.Equal("(0.25, 0.00)(0.50, 0.00)(0.75, 0.00)(0.00, 0.00)", slides);
		// With true, the sign is expected to jump to (0.00, 0.10).
		sign.SendMessage("ScrollToPoint", true);
		Assert.Equal("(0.00, 0.10)", Off("Sign").ToString());

		Assert.Equal("(0.00, 0.67)", Off("PageHold").ToString());
		board.SendMessage("NewPageTurn", 3);
		Assert.Equal("(0.25, 0.00)", Off("Page").ToString());
		Assert.Equal("(0.25, 0.33)", Scale("Page"));
		Assert.True(Get<Animation>("Page").isPlaying && Get<Animation>("SousPage").isPlaying);
		// The hold keeps its old offset while both animations run and only takes the page's (0.25,
		// 0.00) after 1.1 s of play.
		Assert.Equal("(0.00, 0.67)", Off("PageHold").ToString());
		s.Run(1.1f);
		Assert.Equal("(0.25, 0.00)", Off("PageHold").ToString());
		board.SendMessage("PageTurnWin");
		Assert.Equal("(0.75, 0.33)", Off("Page").ToString());

		BallonsMatSwitch bal = Get<BallonsMatSwitch>("Balloons");
		// The second balloon is expected to get the second material, with that material's offset
		// set to (0.50, 0.50).
		bal.SendMessage("PlayWinBalloons", new Vector3(1, 3, 1));
		Assert.Same(bal.materials[1], Get<Renderer>("Balloon2").sharedMaterial);
		Assert.Equal("(0.50, 0.50)", bal.materials[1].mainTextureOffset.ToString());
		Animation anim = bal.GetComponent<Animation>();
		Assert.True(anim.IsPlaying("chuteshort") && bal.GetComponent<AudioSource>().isPlaying);
		s.Run(0.7f);
		Assert.True(anim.IsPlaying("balboucle"));

		Find("Tiles").SendMessage("InitPlayerColor", Colors);
		// The test expects 0 to give white and 2.5, 3, 4 and 5.2 to give Colors[0] to Colors[3],
		// each read at vertex i * 4 + 3.
		Find("Tiles").SendMessage("ColorGrid", new[] { 0, 2.5f, 3, 4, 5.2f });
		Color[] v = Get<MeshFilter>("Tiles").sharedMesh.colors;
		Assert.Equal(new Color[] { Color.white, Colors[0], Colors[1], Colors[2], Colors[3] }, Enumerable.Range(0, 5).Select(i => v[i * 4 + 3]));
		Assert.DoesNotContain("Error", s.Output);
	}

	// Rules the cells rest on.

	[Fact]
	public void Rules_CellsBySizeNegativeSquare()
	{
		new TestScene(() =>
		{
			OffsetOnClick o = Cells("Cell", null, 2, 2);
			// With a negative offset and nowdisplayed 5, the start offset is expected to be
			// (-0.25, -0.50), and one click moves it to (-0.50, -0.50).
			o.scaleBySizeInstead = o.negativeOffset = true;
			o.stretch = o.soundOnClick = false;
			o.cellSizeX = 0.25f;
			o.cellSizeY = 0.5f;
			o.nowdisplayed = 5;
		});
		Assert.Equal("(0.50, 0.50)", Scale("Cell"));
		Assert.Equal("(-0.25, -0.50)", Off("Cell").ToString());
		Find("Cell").SendMessage("Click");
		Assert.Equal("(-0.50, -0.50)", Off("Cell").ToString());
	}

	[Fact]
	public void Rules_PageResetCancelsHold()
	{
		var s = new TestScene(Build);
		Find("Flipchart").SendMessage("NewPageTurn", 3);
		// After ResetMe, the hold still shows (0.00, 0.67) after 1.1 s, where the main test sees
		// (0.25, 0.00).
		Find("Flipchart").SendMessage("ResetMe");
		s.Run(1.1f);
		Assert.Equal("(0.00, 0.67)", Off("PageHold").ToString());
	}
}
