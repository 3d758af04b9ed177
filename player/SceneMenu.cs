// The main scene's menu area: the camera, GameMNGR, the title menu, the flipchart, the posters, the exit
// door, the balloons, the sono, the light, the croc mesh, the shields and the camera presets.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The 180° turn about y is shared by the posters and the exit door.
	/// </summary>
	static readonly Quaternion Facing = Quaternion.Euler(0, 180, 0); // local +z towards the play camera

	/// <summary>A renderer without collider (art that must not catch clicks).</summary>
	static GameObject MenuArt(string name, Transform parent, Vector3 pos, Color color, int quads = 1)
	{
		// Unlike Make.Shape, no BoxCollider is added, so clicks pass through to whatever lies
		// behind.
		GameObject go = Make.Obj(name, parent, pos);
		go.AddComponent<MeshFilter>().sharedMesh = Make.Quad(quads);
		go.AddComponent<MeshRenderer>().sharedMaterial = Make.Mat(name, color);
		return go;
	}

	static GameObject MenuShape(string name, Transform parent, Vector3 pos, Vector3 size, Color color, int quads = 1)
	{
		// Make.Shape always gives a one-quad mesh. It is swapped for an n-quad mesh only when
		// quads > 1, and the collider size stays as given.
		GameObject go = Make.Shape(name, parent, pos, size, color);
		if (quads > 1) go.GetComponent<MeshFilter>().sharedMesh = Make.Quad(quads);
		return go;
	}

	static AudioSource MenuSource(GameObject go, string clip = null, float seconds = 1)
	{
		// Without a clip name the source is left empty. With one it gets a silent clip of that
		// many seconds, e.g. "menumusic" lasts 93 s.
		AudioSource s = go.AddComponent<AudioSource>();
		if (clip != null) s.clip = Make.Sound(clip, seconds);
		return s;
	}

	/// <summary>A pose mesh of n blank quads, one submesh each, pose i showing quad i.</summary>
	static MeshPoserNew MenuPoser(GameObject go, int n, params string[] anims)
	{
		// Make.Quad(n) puts quad i at vertices 4i to 4i+3, so submeshes holds those start indices.
		// For n = 3 that gives 0, 4, 8 with poses "0", "1", "2". The anims strings are stored
		// exactly as passed.
		go.GetComponent<MeshFilter>().sharedMesh = Make.Quad(n);
		MeshPoserNew p = go.AddComponent<MeshPoserNew>();
		p.submeshes = new int[n];
		p.poses = new string[n];
		for (int i = 0; i < n; i++) { p.submeshes[i] = i * 4; p.poses[i] = i.ToString(); }
		p.anims = anims;
		return p;
	}

	/// <summary>A shield: at y = 0 its box floats 5 above the area it covers, at y = -5 it encloses it.</summary>
	static Transform MenuShield(string name, Vector3 centre, Vector3 size)
	{
		// The object sits at the origin with no parent, so its y alone moves the box. For
		// PosterShield, centre (0, 1.5, 5.7) becomes a box centre of (0, 6.5, 5.7), which comes
		// back to y 1.5 when the transform is at y -5.
		GameObject go = Make.Obj(name, null, Vector3.zero);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = centre + new Vector3(0, 5, 0);
		box.size = size;
		return go.transform;
	}

	static ActionOnClick MenuAction(string name, Transform parent, Vector3 pos, byte type, Transform poster, Transform game)
	{
		// Each action button is the same small white 0.4 × 0.2 × 0.05 box with an empty
		// AudioSource. Its behaviour comes from type and the three sounds.
		GameObject go = MenuShape(name, parent, pos, new Vector3(0.4f, 0.2f, 0.05f), Color.white);
		MenuSource(go);
		ActionOnClick a = go.AddComponent<ActionOnClick>();
		a.actionType = type;
		a.parentPoster = poster;
		a.gameMNGR = game;
		// disappearOnClick is fixed here from the poster argument. HowToBackButton is built with
		// null, so its parentPoster is set later but this flag stays false.
		a.disappearOnClick = poster != null;
		a.popsound = Make.Sound("pop", 0.3f);
		a.ripsound = Make.Sound("rip", 0.5f);
		a.quitsound = Make.Sound("quit", 0.5f);
		return a;
	}

	/// <summary>A poster on the back wall with its overlay (LookAtDirection, wiggleSin) hidden behind it.</summary>
	static ShowOL MenuPoster(string name, Transform parent, float x, Transform back, Transform game, out Transform pivot)
	{
		// Posters stand on the wall line at z 6 and y 1.5, spread along x by the caller.
		GameObject poster = MenuShape(name, parent, new Vector3(x, 1.5f, 6), new Vector3(1, 1, 0.1f), Color.grey);
		poster.transform.localRotation = Facing;
		MenuSource(poster);
		// Under the 180° turn, local z -1 is world z +1. The overlay therefore sits at z 7, behind
		// both the poster and the shared PosterBack at z 6.5.
		GameObject overlay = MenuArt(name + "Overlay", poster.transform, new Vector3(0, 0, -1), Color.white);
		overlay.AddComponent<wiggleSin>().autoAnim = false;
		// The pivot goes out to the caller, which parents that poster's buttons to it. Each
		// MenuPoster call overwrites the caller's pivot variable.
		pivot = Make.Obj(name + "Pivot", overlay.transform, Vector3.zero).transform;
		LookAtDirection look = overlay.AddComponent<LookAtDirection>();
		look.pivoteur = pivot;
		ShowOL show = poster.AddComponent<ShowOL>();
		// OLobj and posterObj are both the overlay.
		show.OLobj = overlay.transform;
		show.posterObj = overlay.transform;
		show.distance = 1.5f;
		show.blackBackObj = back;
		show.gameMNGR = game;
		show.popsound = Make.Sound("pop", 0.3f);
		show.ripsound = Make.Sound("rip", 0.5f);
		show.quitsound = Make.Sound("quit", 0.5f);
		return show;
	}

	/// <summary>
	/// Builds the menu area in an order that later lines rely on, and returns its GameMGMT. Objects
	/// built outside this method, such as LaunchPad, LaunchButton and CrocoBody, are joined later
	/// by WireMenuArea.
	/// </summary>
	static GameMGMT BuildMenuArea()
	{
		// The camera with the fade cards and the how-to card in front of it.
		GameObject cam = Make.Obj("Main Camera", null, new Vector3(0, 9, -9));
		// The tag lets Camera.main find this camera.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().fieldOfView = 30;
		CamMGMT camMgmt = cam.AddComponent<CamMGMT>();
		MouseMGMT mouse = cam.AddComponent<MouseMGMT>();
		// The cards are children of the camera: the circle mask at z 0.5, the black fade nearer at
		// z 0.45, and the clickable CamShield at z 1. None is rotated, so they face along the
		// camera's own axis.
		CardsMGMT cards = Make.Obj("Cards", cam.transform, Vector3.zero).AddComponent<CardsMGMT>();
		cards.circlMskObj = MenuArt("CircleMask", cards.transform, new Vector3(0, 0, 0.5f), new Color(0, 0, 0)).transform;
		cards.blackFadeObj = MenuArt("BlackFade", cards.transform, new Vector3(0, 0, 0.45f), new Color(0, 0, 0)).transform;
		cards.camshield = MenuShape("CamShield", cards.transform, new Vector3(0, 0, 1), new Vector3(3, 2, 0.02f), new Color(0, 0, 0)).transform;
		// Local z -5 places the how-to card behind the camera.
		Transform howTo = MenuArt("HowToCard", cam.transform, new Vector3(0, 0, -5), Color.white).transform;
		camMgmt.howToMaster = howTo;

		// The title menu at x = -40 (built before GameMNGR so that it has started when GameMGMT starts it).
		GameObject menu = Make.Obj("Menu", null, new Vector3(-40, 0, 0));
		MenuMGMT menuMgmt = menu.AddComponent<MenuMGMT>();
		MenuSource(menu, "menumusic", 93);
		// Make.Anim reuses an existing Animation. After both calls the menu holds three clips:
		// titreintro of 3.2 s, which is the default because it came first, plus boucle and freeze
		// of 1 s each.
		Make.Anim(menu, 3.2f, "titreintro");
		Make.Anim(menu, 1, "boucle", "freeze");
		menuMgmt.sil1 = MenuArt("Silhouette1", menu.transform, new Vector3(-1.8f, 1.2f, 0), new Color(0, 0, 0)).transform;
		menuMgmt.sil2 = MenuArt("Silhouette2", menu.transform, new Vector3(-1.0f, 1.2f, 0), new Color(0, 0, 0)).transform;
		menuMgmt.sil3 = MenuArt("Silhouette3", menu.transform, new Vector3(-1.4f, 0.5f, 0), new Color(0, 0, 0)).transform;
		menuMgmt.BGPlane1 = MenuArt("MenuBackground", menu.transform, new Vector3(0, 1.3f, 3), Color.white).transform;
		menuMgmt.colorSet = new[] { Color.red, Color.yellow, Color.blue, Color.green, Color.magenta, Color.cyan };
		string[] names = { "PlayButton", "OnlineButton", "SiteButton", "QuitButton" };
		// These are paired by index with names: Play 1, Online 6, Site 5, Quit 2.
		byte[] actions = { 1, 6, 5, 2 };
		var buttons = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			// The buttons stack downward at local y 2.2, 1.6, 1.0 and 0.4, at local x 1.2, which
			// is world x -38.8.
			GameObject b = MenuShape(names[i], menu.transform, new Vector3(1.2f, 2.2f - 0.6f * i, 0), new Vector3(1, 0.4f, 0.1f), Color.white);
			// Each button has two poses, with pose 1 used as the greyed look.
			MenuPoser(b, 2).greyedPose = 1;
			MenuSource(b);
			MenuSimpleButton msb = b.AddComponent<MenuSimpleButton>();
			msb.actionType = actions[i];
			// Only OnlineButton gets the camera here. PlayButton gets GameMNGR further down, and
			// SiteButton and QuitButton get none.
			if (i == 1) msb.gameMGMT = cam.transform;
			msb.hoversound = Make.Sound("hover", 0.2f);
			msb.gosound = Make.Sound("go", 0.5f);
			buttons[i] = b.transform;
		}
		for (int i = 0; i < 4; i++)
			buttons[i].GetComponent<MenuSimpleButton>().colleagues = System.Array.FindAll(buttons, t => t != buttons[i]);

		GameObject gameObj = Make.Obj("GameMNGR", null, Vector3.zero);
		GameMGMT game = gameObj.AddComponent<GameMGMT>();
		MenuSource(gameObj, "gamemusic", 300);
		// Four grid colours in the order red, blue, yellow, green.
		game.gridColors = new Color32[] { new Color32(220, 40, 40, 255), new Color32(40, 80, 220, 255), new Color32(230, 200, 30, 255), new Color32(40, 180, 60, 255) };
		game.mouseMNGR = cam.transform;
		game.cards = cards.transform;
		game.menuMNGR = menu.transform;
		buttons[0].GetComponent<MenuSimpleButton>().gameMGMT = gameObj.transform;
		camMgmt.gameMNGR = gameObj.transform;

		// HowToBackButton has type 9 and sits just in front of the how-to card. It has no poster
		// yet and is linked to HowToPoster once that poster exists.
		ActionOnClick howBack = MenuAction("HowToBackButton", howTo, new Vector3(0, -0.15f, -0.02f), 9, null, gameObj.transform);

		// Camera presets and the light with its directions.
		Transform presets = Make.Obj("CamPositions", null, Vector3.zero).transform;
		camMgmt.menuCampos = Make.Look("MenuCamPos", presets, new Vector3(-40, 1.3f, -6), new Vector3(-40, 1.3f, 0));
		// The play preset starts at the camera's own starting position, (0, 9, -9).
		camMgmt.playCampos = Make.Look("PlayCamPos", presets, new Vector3(0, 9, -9), new Vector3(0, 0, 1.5f));
		camMgmt.flipchartCampos = Make.Look("FlipchartCamPos", presets, new Vector3(-4.5f, 1.35f, -1.6f), new Vector3(-4.5f, 1.35f, 1.5f));
		MainLight light = Make.Obj("MainLight", null, new Vector3(0, 8, -4)).AddComponent<MainLight>();
		// Each light direction looks at its area: the menu at x -40, the table, and the online
		// room at x +40.
		light.menuDir = Make.Look("LightMenuDir", presets, new Vector3(-40, 5, -5), new Vector3(-40, 0, 0));
		light.gameDir = Make.Look("LightGameDir", presets, new Vector3(2, 8, -4), new Vector3(0, 0, 2));
		light.onlineDir = Make.Look("LightOnlineDir", presets, new Vector3(40, 5, -5), new Vector3(40, 0, 0));
		game.mainLight = light.transform;

		// The flipchart at the left of the table, its pages and the players' panels.
		GameObject chart = Make.Obj("Flipchart", null, new Vector3(-4.5f, 0, 1.5f));
		// The click box is on the flipchart root, raised 1.2 to cover the pages rather than the
		// stand's base.
		BoxCollider chartBox = chart.AddComponent<BoxCollider>();
		chartBox.center = new Vector3(0, 1.2f, 0);
		chartBox.size = new Vector3(1.3f, 1.7f, 0.1f);
		MenuSource(chart, "pageflip", 0.5f);
		flipchartMGMT flip = chart.AddComponent<flipchartMGMT>();
		// This matches the flipchart's x of -4.5.
		flip.oriXpos = -4.5f;
		flip.gameMNGR = gameObj.transform;
		flip.clicksound = Make.Sound("click", 0.2f);
		flip.menumat = Make.Mat("PlayersPage", Color.white);
		flip.rulemat = Make.Mat("RulePage", Color.white);
		flip.holdmat = Make.Mat("HoldPage", Color.white);
		flip.animmat = Make.Mat("TurnPage", Color.white);
		// The page at z -0.06 lies in front of the hold page at -0.04, as seen from cameras on the
		// -z side.
		GameObject page = MenuArt("FlipchartPage", chart.transform, new Vector3(0, 1.2f, -0.06f), Color.white);
		Make.Anim(page, 0.8f, "pageturn");
		page.AddComponent<AnimOnce>();
		GameObject hold = MenuArt("FlipchartPageHold", chart.transform, new Vector3(0, 1.2f, -0.04f), Color.white);
		foreach (GameObject p in new[] { page, hold })
		{
			OffsetOnClick o = p.AddComponent<OffsetOnClick>();
			// Both pages use a 3 × 3 texture grid. Clicks on them neither shift the offset nor
			// play a sound.
			o.URows = 3; o.VColumns = 3;
			o.sharedMaterial = false; o.offsetOnClick = false; o.soundOnClick = false;
		}
		flip.page = page.transform;
		flip.pageHold = hold.transform;
		// The player panels start 10 units above the chart, out of view.
		Transform panels = Make.Obj("PlayersMenu", chart.transform, new Vector3(0, 10, -0.1f)).transform;
		flip.menuObj = panels;
		for (int i = 1; i <= 4; i++)
		{
			// Panels 1 to 4 form a 2 × 2 grid: odd numbers at x -0.3, even at 0.3, panels 1 and 2
			// on the upper row at y 1.85, panels 3 and 4 at 1.55.
			GameObject panel = MenuShape("Player" + i + "Panel", panels, new Vector3(i % 2 == 1 ? -0.3f : 0.3f, i <= 2 ? 1.85f : 1.55f, 0), new Vector3(0.5f, 0.25f, 0.05f), Color.white);
			MenuSource(panel);
			OffsetOnClick o = panel.AddComponent<OffsetOnClick>();
			o.sharedMaterial = false; o.offsetOnClick = false; o.soundOnClick = false;
			SmallPanelSwitch sw = panel.AddComponent<SmallPanelSwitch>();
			sw.thisplayer = i;
			sw.cycle = new[] { 0, 1, 2 };
			sw.defaultscale = 1;
			sw.gameMNGR = gameObj.transform;
			sw.hoversound = Make.Sound("hover", 0.2f);
			sw.clicksound = Make.Sound("click", 0.2f);
		}
		game.chevalet = chart.transform;

		// The posters on the back wall, their shared dark back and their buttons.
		GameObject postersMngr = Make.Obj("PostersMNGR", null, Vector3.zero);
		PostersMGMT posters = postersMngr.AddComponent<PostersMGMT>();
		posters.offlineposters = Make.Obj("Posters", null, Vector3.zero).transform;
		// VotePoster is built 10 units up, out of view.
		posters.votecollider = MenuShape("VotePoster", null, new Vector3(0, 10, 6), new Vector3(1, 1, 0.1f), Color.grey).transform;
		game.postersMNGR = postersMngr.transform;
		// One PosterBack, in black with alpha 0, is shared by all five posters and the exit door.
		Transform back = MenuArt("PosterBack", null, new Vector3(0, 1.5f, 6.5f), new Color(0, 0, 0, 0)).transform;
		Transform pivot;
		// The five posters sit at x -3.6, -1.8, 0, 1.8 and 3.6. Each button pair is built right
		// after its poster so that it takes that poster's pivot.
		ShowOL speed = MenuPoster("SpeedPoster", posters.offlineposters, -3.6f, back, gameObj.transform, out pivot);
		GameObject speedDisplay = MenuArt("SpeedDisplay", pivot, new Vector3(0, 0.2f, 0), Color.white);
		// The speed display has three poses, with the anim strings "0,5", "1,5" and "2,5".
		MenuPoser(speedDisplay, 3, "0,5", "1,5", "2,5");
		MenuAction("SpeedButton", pivot, new Vector3(0, -0.2f, 0), 0, speed.transform, gameObj.transform).animatedMeshObj = speedDisplay.transform;
		ShowOL dog = MenuPoster("DogPoster", posters.offlineposters, -1.8f, back, gameObj.transform, out pivot);
		// The dog poster is its own animated mesh, so its one-quad mesh is replaced by three
		// quads.
		MenuPoser(dog.gameObject, 3);
		MenuAction("DogButton", pivot, new Vector3(0, -0.2f, 0), 1, dog.transform, gameObj.transform).animatedMeshObj = dog.transform;
		game.dogPoster = dog.transform;
		ShowOL reset = MenuPoster("ResetPoster", posters.offlineposters, 0, back, gameObj.transform, out pivot);
		MenuAction("ResetButton", pivot, new Vector3(0, -0.2f, 0), 3, reset.transform, gameObj.transform);
		ShowOL toMenu = MenuPoster("MenuPoster", posters.offlineposters, 1.8f, back, gameObj.transform, out pivot);
		MenuAction("BackToMenuButton", pivot, new Vector3(0, -0.2f, 0), 4, toMenu.transform, gameObj.transform);
		ShowOL howToPoster = MenuPoster("HowToPoster", posters.offlineposters, 3.6f, back, gameObj.transform, out pivot);
		MenuAction("HowToButton", pivot, new Vector3(0, -0.2f, 0), 8, howToPoster.transform, gameObj.transform);
		string[] links = { "AppLinkButton", "TweetButton", "MusicButton", "SiteLinkButton", "QuitAppButton" };
		for (int i = 0; i < links.Length; i++)
			MenuAction(links[i], pivot, new Vector3(-0.9f + 0.45f * i, 0.3f, 0), (byte)(10 + i), howToPoster.transform, gameObj.transform);
		// Make.Find throws if the name is missing, so this must come after the loop above.
		Make.Find("AppLinkButton").AddComponent<wiggleSin>().autoAnim = false;
		howBack.parentPoster = howToPoster.transform;

		// The exit door at the right back with the host notice on its overlay.
		GameObject door = MenuShape("ExitDoor", null, new Vector3(5.2f, 1.1f, 5), new Vector3(1, 2, 0.1f), Color.grey);
		door.transform.localRotation = Facing;
		MenuSource(door);
		ExitDoor exit = door.AddComponent<ExitDoor>();
		GameObject notice = MenuArt("DoorNotice", door.transform, new Vector3(0, 0.2f, -1), Color.white);
		NoticeMNGR noticeMgmt = notice.AddComponent<NoticeMNGR>();
		// The four pins share one position.
		noticeMgmt.pinVote = MenuArt("PinVote", notice.transform, new Vector3(0, 0.4f, 0), Color.white);
		noticeMgmt.pinOk = MenuArt("PinOk", notice.transform, new Vector3(0, 0.4f, 0), Color.white);
		noticeMgmt.pinDontQuit = MenuArt("PinDontQuit", notice.transform, new Vector3(0, 0.4f, 0), Color.white);
		noticeMgmt.pinDeco = MenuArt("PinDeco", notice.transform, new Vector3(0, 0.4f, 0), Color.white);
		noticeMgmt.titleText = Make.Obj("NoticeTitle", notice.transform, new Vector3(0, 0.25f, 0));
		noticeMgmt.titleText.AddComponent<Text>();
		noticeMgmt.bodyText = Make.Obj("NoticeBody", notice.transform, new Vector3(0, 0.05f, 0));
		noticeMgmt.bodyText.AddComponent<Text>();
		noticeMgmt.boutonYes = Make.Obj("NoticeYes", notice.transform, Vector3.zero);
		noticeMgmt.boutonNo = Make.Obj("NoticeNo", notice.transform, Vector3.zero);
		noticeMgmt.boutonAww = Make.Obj("NoticeAww", notice.transform, Vector3.zero);
		noticeMgmt.stickyBoxCol = MenuShape("NoticeSticky", notice.transform, new Vector3(0, 0, -0.1f), new Vector3(1, 1, 0.02f), Color.white);
		// With the door as its poster, the quit button is set to disappear when clicked.
		ActionOnClick quit = MenuAction("QuitGameButton", notice.transform, new Vector3(-0.25f, -0.25f, 0), 6, door.transform, gameObj.transform);
		noticeMgmt.boutonQuit = quit.gameObject;
		GameObject stay = MenuShape("StayButton", notice.transform, new Vector3(0.25f, -0.25f, 0), new Vector3(0.4f, 0.2f, 0.05f), Color.white);
		MenuSource(stay);
		noticeMgmt.boutonStay = stay;
		// Stay and quit both send "ReleasePoster" to the door when clicked, without shifting their
		// texture offset.
		foreach (GameObject b in new[] { stay, quit.gameObject })
		{
			OffsetOnClick o = b.AddComponent<OffsetOnClick>();
			o.offsetOnClick = false;
			o.messageOnClick = "ReleasePoster";
			o.messageReceiver = door.transform;
		}
		exit.OLobj = notice.transform;
		exit.distance = 1.5f;
		exit.gameMNGR = gameObj.transform;
		exit.blackBackObj = back;
		exit.popsound = Make.Sound("pop", 0.3f);
		exit.ripsound = Make.Sound("rip", 0.5f);
		exit.quitsound = Make.Sound("quit", 0.5f);

		// The balloons over the table.
		GameObject balloons = Make.Obj("Balloons", null, new Vector3(0, 4, 3));
		BallonsMatSwitch bal = balloons.AddComponent<BallonsMatSwitch>();
		MenuSource(balloons);
		// All four balloon clips last 1 s. defaultpos is the default because it came first.
		Make.Anim(balloons, 1, "defaultpos", "chute", "chuteshort", "balboucle");
		bal.renderers = new Renderer[] { MenuArt("BalloonA", balloons.transform, new Vector3(-0.5f, 0, 0), Color.white).GetComponent<Renderer>(), MenuArt("BalloonB", balloons.transform, new Vector3(0.5f, 0, 0), Color.white).GetComponent<Renderer>() };
		bal.materials = new[] { Make.Mat("BalloonsRed", Color.red), Make.Mat("BalloonsBlue", Color.blue), Make.Mat("BalloonsYellow", Color.yellow), Make.Mat("BalloonsGreen", Color.green) };
		bal.winmusic = Make.Sound("win", 3);
		bal.win7music = Make.Sound("win7", 4);

		// The sono: the capsule and the speaker.
		GameObject sono = Make.Obj("Sono", null, new Vector3(-3.2f, 0, 5.5f));
		MenuSource(sono, "capsule", 1);
		sonoBlaster blaster = sono.AddComponent<sonoBlaster>();
		blaster.capsule = MenuArt("Capsule", sono.transform, new Vector3(0, 0.5f, 0), Color.grey).transform;
		Make.Anim(blaster.capsule.gameObject, 1, "Capsulemove");
		blaster.hP = MenuArt("Speaker", sono.transform, new Vector3(0.5f, 0.5f, 0), Color.grey).transform;
		Make.Anim(blaster.hP.gameObject, 0.3f, "hpjam");
		blaster.hP.gameObject.AddComponent<AnimOnce>();
		game.sono = sono.transform;
		mouse.sono = sono.transform;

		// The croc's costume mesh (moved under the croc in WireMenuArea).
		GameObject crocoMesh = MenuArt("CrocoMesh", null, new Vector3(0, 0, 4), Color.green);
		crocoMesh.AddComponent<OffsetOnClick>();
		game.CrocoMesh = crocoMesh.transform;

		// The shields: posters, flipchart, launch button (placed in WireMenuArea), exit door.
		game.shieldPoster = MenuShield("PosterShield", new Vector3(0, 1.5f, 5.7f), new Vector3(8.6f, 1.4f, 1.4f));
		game.shieldFlipchart = MenuShield("FlipchartShield", new Vector3(-4.5f, 1.3f, 1.3f), new Vector3(1.6f, 2, 0.6f));
		// ButtonShield's box sits 5 above the origin until WireMenuArea moves it over the launch
		// button.
		game.shieldButton1 = MenuShield("ButtonShield", Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f));
		game.shieldExit = MenuShield("ExitShield", new Vector3(5.2f, 1.1f, 4.6f), new Vector3(1.4f, 2.4f, 1.4f));
		return game;
	}

	/// <summary>
	/// Needs LaunchPad, LaunchButton and CrocoBody to exist already, because Make.Find throws on
	/// any missing name.
	/// </summary>
	static void WireMenuArea(GameMGMT game)
	{
		Transform pad = Make.Find("LaunchPad").transform;
		Make.Find<flipchartMGMT>("Flipchart").lpadMNGR = pad;
		Make.Find<ActionOnClick>("SpeedButton").laneMNGR = pad;
		Make.Find<ActionOnClick>("ResetButton").laneMNGR = pad;
		GameObject launch = Make.Find("LaunchButton");
		// The launch collider's world centre, raised 5, is used as the shield's local centre. This
		// only works because the shield transform was built at the origin with no rotation or
		// parent.
		game.shieldButton1.GetComponent<BoxCollider>().center = launch.transform.TransformPoint(launch.GetComponent<Collider>().center) + new Vector3(0, 5, 0);
		// SetParent with false keeps the local values, so the local position is then zeroed to put
		// the mesh at CrocoBody's origin.
		game.CrocoMesh.SetParent(Make.Find("CrocoBody").transform, false);
		game.CrocoMesh.localPosition = Vector3.zero;
	}
}
