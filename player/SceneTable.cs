// The main scene's table area: the grid and its tiles, the launch pad and the stone prefabs, the croc,
// the cuckoo and the clock with its counters, the three guys. All are children of GameMNGR.
// The scripts read stone positions in world units: lane = floor(x / 0.35), cell column = floor(z / 0.35),
// so the grid lies at x 0..3.15, z 0..3.15 (world), and the stones start at z = -1.5.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Colour names in the index order used by every four-element array in this file, cols below
	/// included: 0 red, 1 blue, 2 yellow, 3 green.
	/// </summary>
	static readonly string[] tableColours = { "Red", "Blue", "Yellow", "Green" };

	/// <summary>
	/// Creates each table object as a child of the game's transform, links the table scripts to one
	/// another and stores the main objects on game; links to objects that this method does not
	/// create wait for WireTableArea.
	/// </summary>
	static void BuildTableArea(GameMGMT game)
	{
		Transform gm = game.transform;
		Color[] cols = { Color.red, Color.blue, Color.yellow, Color.green };

		// The object is made at the origin and then given pos as its world position, so every
		// position passed to these helpers is in world units, whatever the parent.
		GameObject Put(string name, Transform parent, Vector3 pos)
		{
			GameObject go = Make.Obj(name, parent, Vector3.zero);
			go.transform.position = pos;
			return go;
		}
		// Uses Put's world placement, then adds a mesh of quads quads from Make.Quad and a
		// material named after the object.
		GameObject Art(string name, Transform parent, Vector3 pos, Color color, int quads = 1)
		{
			GameObject go = Put(name, parent, pos);
			go.AddComponent<MeshFilter>().sharedMesh = Make.Quad(quads);
			go.AddComponent<MeshRenderer>().sharedMaterial = Make.Mat(name, color);
			return go;
		}
		// Follows the same world-position rule as Put, for shapes built by Make.Shape with a size.
		GameObject Button(string name, Transform parent, Vector3 pos, Vector3 size, Color color)
		{
			GameObject go = Make.Shape(name, parent, Vector3.zero, size, color);
			go.transform.position = pos;
			return go;
		}
		// Adds an AudioSource; with a null clip, its clip stays unset.
		AudioSource Source(GameObject go, string clip)
		{
			AudioSource s = go.AddComponent<AudioSource>();
			if (clip != null) s.clip = Make.Sound(clip, 1);
			return s;
		}
		// Sets rows and columns on a new OffsetOnClick, e.g. 2 and 4 for each clock light, 4 and 2
		// for each flag.
		OffsetOnClick Cells(GameObject go, int rows, int columns)
		{
			OffsetOnClick o = go.AddComponent<OffsetOnClick>();
			o.URows = rows;
			o.VColumns = columns;
			return o;
		}
		// Pose i is named by its index as text and paired with i * 4 in submeshes, so pose 3 gets
		// 12; anims is left empty.
		MeshPoserNew Poser(GameObject go, int count)
		{
			MeshPoserNew p = go.AddComponent<MeshPoserNew>();
			p.poses = new string[count];
			p.submeshes = new int[count];
			p.anims = new string[0];
			for (int i = 0; i < count; i++) { p.poses[i] = i.ToString(); p.submeshes[i] = i * 4; }
			return p;
		}

		// Grid and tiles (one quad a cell, cell = lane * 9 + column), one explosion a colour.
		GameObject grid = Put("Grid", gm, Vector3.zero);
		GameArrayGizmo gridscript = grid.AddComponent<GameArrayGizmo>();
		gridscript.tiles = Art("Tiles", grid.transform, new Vector3(0, 0.001f, 0), Color.white, 81).transform;
		gridscript.tiles.gameObject.AddComponent<TileColor>();
		gridscript.explosions = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject ex = Art(tableColours[i] + "Explosion", grid.transform, Vector3.zero, cols[i]);
			ex.SetActive(false);
			gridscript.explosions[i] = ex.transform;
		}

		// Stone prefabs: inactive holder at the root, so nothing wakes them, no raycast or tag search sees them.
		GameObject holder = Make.Obj("StonePrefabs", null, new Vector3(0, -20, 0));
		holder.SetActive(false);
		var stones = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject s = Art(tableColours[i] + "Stone", holder.transform, new Vector3(0, -20, 0), cols[i]);
			s.layer = 0;
			s.tag = "Stone";
			// Radius 0.15 gives a 0.3 diameter, less than the 0.35 cell size, so a stone fits
			// within one lane.
			s.AddComponent<SphereCollider>().radius = 0.15f;
			Source(s, null);
			Pierre2 p = s.AddComponent<Pierre2>();
			p.crashsound = Make.Sound("crash", 0.3f);
			p.wallsound = Make.Sound("wall", 0.3f);
			// The same array, in colour order, goes to the launch pad and to game.stonesObj.
			stones[i] = s.transform;
		}

		// Launch pad before the grid; the stone waits at z -1.5 in lane 5, outside the pad's collider.
		GameObject pad = Button("LaunchPad", gm, new Vector3(1.575f, 0, -1.0f), new Vector3(3.15f, 0.02f, 0.6f), new Color(0.5f, 0.5f, 0.5f));
		Source(pad, null);
		LpadMGMT lpad = pad.AddComponent<LpadMGMT>();
		lpad.LpadObj = pad;
		lpad.pierres = stones;
		// 4.5 * 0.35 = 1.575 and floor(1.575 / 0.35) = 4, so the stone waits in the middle of lane
		// index 4, the fifth of nine.
		lpad.defaultStonePos = new Vector3(4.5f * 0.35f, 0, -1.5f);
		lpad.minPow = 1;
		lpad.throwPow = 8;
		lpad.grid = grid.transform;
		lpad.launchsound = Make.Sound("launch", 0.5f);
		lpad.lanesound = Make.Sound("lane", 0.1f);
		lpad.outsound = Make.Sound("out", 0.3f);
		GameObject launch = Button("LaunchButton", gm, new Vector3(-0.5f, 0.1f, -1.2f), new Vector3(0.3f, 0.2f, 0.3f), Color.white);
		LauncherButton lb = launch.AddComponent<LauncherButton>();
		lb.monLauncher = pad.transform;
		lpad.launchButton = launch.transform;

		// The croc rests beyond the far end, left of lane 1; it turns toward the grid and waits at its corner.
		GameObject croco = Put("Croco", gm, new Vector3(-0.7f, 0, 4.9f));
		Source(croco, null);
		CrocoCrawler crawler = croco.AddComponent<CrocoCrawler>();
		// Body, head and plane explosion are placed from croco.transform.position in world units;
		// the head sits 0.15 up and 0.4 ahead in z.
		GameObject body = Art("CrocoBody", croco.transform, croco.transform.position, new Color(0.2f, 0.6f, 0.2f));
		body.AddComponent<Animator>();
		body.AddComponent<CrocoAnim>();
		crawler.slideObj = body.transform;
		crawler.headbone = Put("CrocoHead", body.transform, croco.transform.position + new Vector3(0, 0.15f, 0.4f)).transform;
		GameObject planeBoom = Art("PlaneExplosion", croco.transform, croco.transform.position, Color.yellow);
		planeBoom.SetActive(false);
		crawler.explosionY = planeBoom.transform;
		// restpos repeats the croc's start position; turnpos is 1.3 nearer the grid in z, and
		// waitpos is then 0.5 further right in x, both at z 3.6.
		crawler.restpos = new Vector3(-0.7f, 0, 4.9f);
		crawler.turnpos = new Vector3(-0.7f, 0, 3.6f);
		crawler.waitpos = new Vector3(-0.2f, 0, 3.6f);
		crawler.fillet = 0.2f;
		crawler.eatclampLeft = 2.8f;
		crawler.eatclampRight = 4.1f;
		crawler.grid = grid.transform;
		crawler.chompsound = Make.Sound("chomp", 0.3f);
		crawler.chompavionsound = Make.Sound("chompavion", 0.3f);
		crawler.walksound = Make.Sound("walk", 0.2f);
		crawler.glissesound = Make.Sound("glisse", 0.5f);
		crawler.opensound = Make.Sound("open", 0.2f);
		crawler.tailsound = Make.Sound("tail", 0.2f);
		gridscript.crocoObj = croco.transform;

		// The cuckoo above the clock.
		GameObject coucou = Art("Coucou", gm, new Vector3(4.9f, 1.4f, 2.6f), Color.white);
		Make.Anim(coucou, 1, "coucou");
		Source(coucou, "coucou");
		coucou.AddComponent<CoucouMGMT>().crocoMNGR = croco.transform;
		lpad.coucou = coucou.transform;

		// The clock at the right: lights, doors, small birds, four counters and the cuckoo button.
		GameObject clock = Put("Clock", gm, new Vector3(4.9f, 0, 2.6f));
		Source(clock, "smallcoucou");
		ClockLighter lighter = clock.AddComponent<ClockLighter>();
		var lights = new Transform[4];
		var panels = new Transform[4];
		var birds = new Transform[4];
		var counters = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			// Colour i's light, door, bird and counter share this x: 4.3, 4.7, 5.1 and 5.5 for i 0
			// to 3.
			float x = 4.3f + 0.4f * i;
			GameObject light = Art(tableColours[i] + "Light", clock.transform, new Vector3(x, 1.0f, 2.6f), cols[i]);
			Cells(light, 2, 4);
			lights[i] = light.transform;
			panels[i] = Art(tableColours[i] + "Door", clock.transform, new Vector3(x, 0.7f, 2.6f), cols[i]).transform;
			birds[i] = Art(tableColours[i] + "SmallBird", clock.transform, new Vector3(x, 0.7f, 2.7f), Color.white).transform;
			counters[i] = Button(tableColours[i] + "Counter", clock.transform, new Vector3(x, 0.3f, 2.0f), new Vector3(0.3f, 0.3f, 0.3f), cols[i]).transform;
		}
		GameObject cbutton = Button("CoucouButton", clock.transform, new Vector3(4.9f, 0.3f, 1.4f), new Vector3(0.3f, 0.3f, 0.3f), Color.white);
		// Five buttons share one setup: i 0 to 3 are the counters, and i 4 is the cuckoo button,
		// which only gets playcoucou set and takes no number or digits.
		for (int i = 0; i < 5; i++)
		{
			GameObject b = i < 4 ? counters[i].gameObject : cbutton;
			Make.Anim(b, 0.3f, "button-updown", "button-broken");
			Source(b, "click");
			clockbutton cb = b.AddComponent<clockbutton>();
			cb.coucouMGMT = coucou.transform;
			cb.clockLighter = clock.transform;
			// This reads the button-broken state that Make.Anim added above, so the Anim call must
			// stay first.
			cb.animbroken = b.GetComponent<Animation>()["button-broken"].clip;
			cb.bumpsound = Make.Sound("bump", 0.2f);
			cb.smllcoucousound = Make.Sound("smllcoucou", 0.5f);
			cb.scrollSpeed = 0.3f;
			cb.scrollAmount = 0.1f;
			if (i == 4) { cb.playcoucou = true; continue; }
			// Counters are numbered from 1: red 1, blue 2, yellow 3, green 4.
			cb.buttonNumber = i + 1;
			foreach (string d in new[] { "Units", "Tens" })
			{
				// Units sit at +0.07 in x from the counter and tens at -0.07, both 0.2 above it.
				GameObject digit = Art(tableColours[i] + d, b.transform, b.transform.position + new Vector3(d == "Units" ? 0.07f : -0.07f, 0.2f, 0), Color.white);
				digit.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0, 0.1f);
				if (d == "Units") cb.unite = digit.transform; else cb.dizaine = digit.transform;
			}
		}
		lighter.redlight = lights[0]; lighter.bluelight = lights[1]; lighter.yellowlight = lights[2]; lighter.greenlight = lights[3];
		lighter.redpanel = panels[0]; lighter.bluepanel = panels[1]; lighter.yellowpanel = panels[2]; lighter.greenpanel = panels[3];
		lighter.redsmlbrd = birds[0]; lighter.bluesmlbrd = birds[1]; lighter.yellowsmlbrd = birds[2]; lighter.greensmlbrd = birds[3];
		lighter.redbutton = counters[0]; lighter.bluebutton = counters[1]; lighter.yellowbutton = counters[2]; lighter.greenbutton = counters[3];
		lighter.spacebutton = cbutton.transform;

		// The guys at the left back: guy 1 with the "nice"/win sign, guy 2 with the flags, guy 3 with the miss/close sign.
		GameObject guys = Put("Guys", gm, new Vector3(-2.9f, 0, 4.5f));
		GuysMGMT guysscript = guys.AddComponent<GuysMGMT>();
		GameObject Guy(string name, float x, params string[] clips)
		{
			GameObject g = Button(name, guys.transform, new Vector3(x, 0.4f, 4.5f), new Vector3(0.5f, 0.8f, 0.3f), new Color(0.8f, 0.6f, 0.4f));
			Make.Anim(g, 1, clips);
			// Only Guy2 gets a clip on its AudioSource, "avion".
			Source(g, name == "Guy2" ? "avion" : null);
			return g;
		}
		GameObject guy1 = Guy("Guy1", -3.6f, "ShowSign", "eat", "klaxonne", "klaxonneshort", "klaxonneloop", "Defaultpose");
		Guy1Player g1 = guy1.AddComponent<Guy1Player>();
		g1.smllsignsound = Make.Sound("smllsign", 0.3f); g1.pouicsound = Make.Sound("pouic", 0.3f); g1.crispsound = Make.Sound("crisp", 0.3f);
		GameObject guy2 = Guy("Guy2", -2.9f, "DodoPose", "Avion", "Gratte", "Drapeau", "DrapeauLoop", "Drapeaudouble", "DrapeaudoubleLoop");
		guy2.AddComponent<Guy2Player>();
		GameObject guy3 = Guy("Guy3", -2.2f, "drink", "showsign", "showsignsmll");
		Guy3Player g3 = guy3.AddComponent<Guy3Player>();
		g3.smllsignsound = Make.Sound("smllsign", 0.3f); g3.lrgsignsound = Make.Sound("lrgsign", 0.3f); g3.cansound = Make.Sound("can", 0.3f);
		GameObject sign1 = Art("Guy1Sign", guy1.transform, new Vector3(-3.6f, 1.1f, 4.5f), Color.white, 11);
		Poser(sign1, 11);
		Cells(sign1, 2, 2);
		GameObject sign3 = Art("Guy3Sign", guy3.transform, new Vector3(-2.2f, 1.1f, 4.5f), Color.white, 24);
		Poser(sign3, 24);
		guysscript.guy1 = guy1;
		guysscript.guy2 = guy2;
		guysscript.guy3 = guy3;
		guysscript.panneauGuy1 = sign1.transform;
		guysscript.panneauGuy3 = sign3.transform;
		// The two flags sit 0.2 to either side of guy 2's x of -2.9.
		guysscript.guy2Drapeau = Art("Guy2Flag", guy2.transform, new Vector3(-3.1f, 1.0f, 4.5f), Color.white).transform;
		guysscript.guy2Drapeau2 = Art("Guy2Flag2", guy2.transform, new Vector3(-2.7f, 1.0f, 4.5f), Color.white).transform;
		Cells(guysscript.guy2Drapeau.gameObject, 4, 2);
		Cells(guysscript.guy2Drapeau2.gameObject, 4, 2);
		guysscript.croco = croco.transform;
		// The croc and the grid both get the Guys transform; the grid also gets the pad, to which
		// ComputeGrid sends RequestLaunch.
		crawler.guysObj = guys.transform;
		gridscript.guysMNGR = guys.transform;
		gridscript.launchPad = pad.transform;

		game.gridMNGR = grid.transform;
		game.guysMNGR = guys.transform;
		game.crocoMNGR = croco.transform;
		game.coucouMNGR = coucou.transform;
		game.launchPad = pad.transform;
		game.compteur = clock.transform;
		game.stonesObj = stones;
	}

	/// <summary>
	/// Must run after every area is built, since it finds Flipchart and Balloons by name and
	/// BuildTableArea creates neither.
	/// </summary>
	static void WireTableArea(GameMGMT game)
	{
		// A missing array, or one with fewer than four entries, is replaced by four colours in
		// tableColours order; four or more are kept.
		if (game.gridColors == null || game.gridColors.Length < 4)
			game.gridColors = new Color32[] { new Color32(230, 40, 40, 255), new Color32(40, 90, 230, 255), new Color32(240, 210, 30, 255), new Color32(40, 180, 60, 255) };
		Transform flipchart = Make.Find("Flipchart").transform;
		GameArrayGizmo grid = Make.Find<GameArrayGizmo>("Grid");
		grid.balloons = Make.Find("Balloons").transform;
		grid.flipchartMNGR = flipchart;
		Make.Find<GuysMGMT>("Guys").flipchartMNGR = flipchart;
		Make.Find<LpadMGMT>("LaunchPad").flipchartMNGR = flipchart;
		// The launch button gets the same array object as game.gridColors, not a copy, since
		// arrays are reference types.
		Make.Find<LauncherButton>("LaunchButton").thecolors = game.gridColors;
	}
}
