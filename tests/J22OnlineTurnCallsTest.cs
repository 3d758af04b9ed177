// J22: the online turn calls, through a few objects wired the way the scene wires them; the peers
// that the online service would be (network player, GameMGMT's empty online hooks) are probes.
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact builds a small scene by passing one of the builder methods below to TestScene, sends
/// messages by name with SendMessage, advances time with Run and checks s.Output, transforms and
/// materials; Probe peers turn each message they receive into a log line, so which object got which
/// message can be asserted as text.
/// </summary>
public class J22OnlineTurnCallsTest
{
	/// <summary>A peer: prints each message it gets as "name message argument".</summary>
	public class Probe : MonoBehaviour
	{
		/// <summary>
		/// The caller's method name fills m, so each one-line receiver below logs under its own
		/// name.
		/// </summary>
		void P(object a = null, [CallerMemberName] string m = "")
		{
			// Floats print with at most two decimals in the invariant culture, so 3.891 logs as
			// 3.89 on any machine; int arrays drop zero entries and join with commas; components
			// print their object's name; anything else uses ToString, so bools log as True or
			// False and a Vector3 as (2.00, 4.00, 5.00).
			string v = a is float f ? f.ToString("0.##", CultureInfo.InvariantCulture) : a is int[] s ? string.Join(",", s.Where(x => x != 0))
				: a is Component c ? c.name : a?.ToString();
			// The line reads "object method argument", the argument part left out when a is null,
			// as in "GameMNGR StoneHasLaunched".
			Debug.Log(name + " " + m + (a == null ? "" : " " + v));
		}
		void StoneHasLaunched() { P(); }
		void SendUpTimeOut() { P(); }
		void CommandeSendUpLaunchInfo(Vector3 v) { P(v); }
		void ColLoadedNowOnServ(float f) { P(f); }
		/// <summary>
		/// These receivers accept their messages and log nothing; SendMessage with its default
		/// options logs an error when no receiver exists, which the facts that search the log for
		/// "Error" would catch.
		/// </summary>
		void LightOn(int i) { } void LaneSample(int i) { } void InitPlayerStates(Vector4 v) { } void MskBlack() { } void MenuDir() { } void StartMenuAnim() { } void Msk2Transp(float f) { }
		void StonesDelivered(int[] a) { P(a); }
		void GridIsInst(bool b) { P(b); }
		void NowTurnIs(int i) { P(i); }
		void yourcrocomeshis(Transform t) { P(t); }
		void NowDisplayedCellIs(int i) { P(i); }
		void SendUpOnlineCoucou() { P(); }
		void SendUpOnlineCountUp(int i) { P(i); }
		void NowClockCountIs(float f) { P(f); }
		void AddRemoveTgtConfig(Vector3 v) { P(v); }
		void StartKCD() { P(); }
		void LiftBGShield(bool b) { P(b); }
		void PlayerQuit() { P(); }
		void ChangeVoteNotice(int i) { P(i); } void ChangeVoteShield(bool b) { }
	}

	/// <summary>
	/// Red, blue, yellow and green in that order; Notes and the asserts on strip fills and post
	/// colours index into this array.
	/// </summary>
	internal static readonly Color32[] Colors = { new Color32(200, 50, 100, 255), new Color32(50, 100, 200, 255), new Color32(200, 150, 10, 255), new Color32(50, 200, 100, 255) };
	internal static GameObject Obj(string n, Transform p = null) { return Make.Obj(n, p, Vector3.zero); }
	internal static Renderer Rend(string n, Transform p = null)
	{
		// Each renderer gets its own white material named after its object, so offsets and colours
		// set on one are read back by name without touching another.
		Renderer r = Obj(n, p).AddComponent<MeshRenderer>();
		r.sharedMaterial = Make.Mat(n, Color.white);
		return r;
	}
	/// <summary>
	/// Callers pass 2, 4 for the lights and the croc mesh and 16, 8 for the board strips.
	/// </summary>
	internal static OffsetOnClick Cells(string n, Transform p, int rows, int cols)
	{
		OffsetOnClick o = Rend(n, p).gameObject.AddComponent<OffsetOnClick>();
		o.URows = rows;
		o.VColumns = cols;
		return o;
	}
	/// <summary>
	/// A peer is a plain object carrying a Probe, so anything sent to it lands in the log under its
	/// name.
	/// </summary>
	static GameObject Peer(string n, Transform p = null) { GameObject g = Obj(n, p); g.AddComponent<Probe>(); return g; }
	/// <summary>
	/// Reflection sets fields whose names are built from colours or numbers; Type.GetField finds
	/// only public fields, and a misspelt name returns null and throws at SetValue.
	/// </summary>
	static void Set(object o, string field, object v) { o.GetType().GetField(field).SetValue(o, v); }
	/// <summary>
	/// The tag makes Camera.main return this camera; Pad and Door build it before anything else.
	/// </summary>
	static void MainCamera() { GameObject c = Obj("Main Camera"); c.tag = "MainCamera"; c.AddComponent<Camera>(); }
	internal static T Get<T>(string n) { return Host.Find(n).GetComponent<T>(); }
	internal static GameObject Find(string n) { return Host.Find(n); }
	static bool On(string n) { return Find(n).activeSelf; }
	internal static Vector2 Off(string n) { return Get<Renderer>(n).sharedMaterial.mainTextureOffset; }
	/// <summary>
	/// Passes when the two values differ by at most 0.005.
	/// </summary>
	internal static void Near(float want, float got) { Assert.Equal(want, got, 0.005); }
	/// <summary>
	/// Counts log lines, so two matches on one line count once.
	/// </summary>
	static int Count(TestScene s, string text) { return s.Output.Split('\n').Count(l => l.Contains(text)); }

	/// <summary>The grid, the cuckoo and the stone prefabs (one a colour, asleep under an inactive holder) under gm.</summary>
	static Transform[] Table(Transform gm, out GameArrayGizmo grid, out CoucouMGMT coucou)
	{
		grid = Obj("Grid", gm).AddComponent<GameArrayGizmo>();
		grid.tiles = Obj("Tiles", gm).transform;
		grid.crocoObj = Obj("Croco", gm).transform;
		coucou = Obj("Coucou", gm).AddComponent<CoucouMGMT>();
		// The holder is inactive so its prefabs get no Awake, Start or Update; the facts find the
		// stones made from them by names such as "BlueStone(Clone)".
		GameObject holder = Obj("Prefabs");
		holder.SetActive(false);
		// The facts expect colour 2 to load a red stone, 3.5 a blue one and 4 a yellow one, which
		// fixes this Red, Blue, Yellow, Green order.
		return new[] { "Red", "Blue", "Yellow", "Green" }.Select(c =>
		{
			GameObject s = Obj(c + "Stone", holder.transform);
			s.layer = 0;
			s.tag = "Stone";
			s.AddComponent<SphereCollider>().radius = 0.15f;
			s.AddComponent<AudioSource>();
			s.AddComponent<Pierre2>();
			return s.transform;
		}).ToArray();
	}

	/// <summary>The launch pad under GameMNGR (flipchart and launch button are the GameMNGR peer), the network player, the chrono.</summary>
	internal static void Pad()
	{
		MainCamera();
		GameObject gm = Peer("GameMNGR");
		GameObject pad = Obj("LaunchPad", gm.transform);
		pad.AddComponent<AudioSource>();
		LpadMGMT lp = pad.AddComponent<LpadMGMT>();
		// The pad's stones are Table's four prefabs, and its grid and cuckoo are the ones Table
		// builds under GameMNGR.
		lp.pierres = Table(gm.transform, out GameArrayGizmo grid, out CoucouMGMT coucou);
		lp.grid = grid.transform;
		lp.coucou = coucou.transform;
		lp.LpadObj = Rend("Gauge", pad.transform).gameObject;
		// Both fields point at the GameMNGR peer, so what the pad sends to the flipchart or the
		// launch button logs as "GameMNGR ...", such as StoneHasLaunched.
		lp.flipchartMNGR = lp.launchButton = gm.transform;
		// Replies meant for the local player log as "Player ...".
		lp.myLocalPlayer = Peer("Player").transform;
		// Stones start at z -13 here; the facts read a launch as z rising above -12.9 or -12.5,
		// and a stone left in place as z -13.
		lp.defaultStonePos = new Vector3(1.575f, 0, -13);
		lp.gridColors = Colors;
		GameObject ch = Obj("Chrono", gm.transform);
		ch.AddComponent<AudioSource>();
		chronoMGMT chrono = ch.AddComponent<chronoMGMT>();
		chrono.timePanel = Obj("TimeBar", ch.transform).transform;
		chrono.timePanel.gameObject.AddComponent<Image>();
		chrono.launcher = pad.transform;
		chrono.countDown = 1;
		chrono.redround = Make.Sprite();
		chrono.blueround = Make.Sprite();
	}

	[Fact]
	public void J22_LpadOnlineCalls()
	{
		var s = new TestScene(Pad);
		GameObject pad = Find("LaunchPad");
		pad.SendMessage("LoadStoneOnline", 3.5f);
		Transform stone = Find("BlueStone(Clone)").transform;
		Near(1.575f, stone.position.x);
		// Progress, a loaded-state question answered to the Player transform, and a lane; half a
		// second later the stone stands at x 2.275 and the pad's speed is 1.125.
		pad.SendMessage("CountDownProgressIs", 0.95f);
		pad.SendMessage("CtxCmdAreYouLoaded", Find("Player").transform);
		pad.SendMessage("LanePingDelivered", 17);
		s.Run(0.5f);
		Near(2.275f, stone.position.x);
		Near(1.125f, pad.GetComponent<LpadMGMT>().speed);
		// The remote launch carries the stone to x 2.625 and forward; the earlier question's
		// answer shows up as "Player ColLoadedNowOnServ 3.89".
		pad.SendMessage("RemoteLaunch", new Vector3(3, 8, 6));
		s.Run(2);
		Near(2.625f, stone.position.x);
		Assert.True(stone.position.z > -12.5f);
		Assert.Contains("Player ColLoadedNowOnServ 3.89", s.Output);
		// Rebooting after the launch finds no loaded stone and logs "wasnt loaded".
		pad.SendMessage("RebootPlayerStone");
		Assert.Contains("wasnt loaded", s.Output);
		Assert.Contains("GameMNGR StoneHasLaunched", s.Output);
		Assert.DoesNotContain("Error", s.Output);
	}

	[Fact]
	public void J22_ChronoCountdown()
	{
		var s = new TestScene(Pad);
		s.Run(0.1f);
		GameObject pad = Find("LaunchPad");
		pad.SendMessage("LoadStone", 2);
		// A 2 s countdown for colour 2 shows the red sprite, with the fill between 0.4 and 0.6
		// after 0.5 s.
		Find("Chrono").SendMessage("startCountDown", 2);
		s.Run(0.5f);
		Image bar = Get<Image>("TimeBar");
		Assert.Same(Get<chronoMGMT>("Chrono").redround, bar.sprite);
		Assert.InRange(bar.fillAmount, 0.4f, 0.6f);
		// Asked mid-countdown, the pad answers with a float between 2.4 and 2.6, and no timeout
		// has gone out yet.
		pad.SendMessage("CtxCmdAreYouLoaded", Find("Player").transform);
		Assert.Matches(@"Player ColLoadedNowOnServ 2\.[45]", s.Output);
		Assert.DoesNotContain("SendUpTimeOut", s.Output);
		// When the countdown runs out the bar is empty, the launch info and the timeout go to
		// Player, and the red stone leaves z -13.
		s.Run(1.5f);
		Assert.Equal(0, bar.fillAmount);
		Assert.Contains("Player CommandeSendUpLaunchInfo", s.Output);
		Assert.Contains("Player SendUpTimeOut", s.Output);
		Assert.True(Find("RedStone(Clone)").transform.position.z > -12.9f);
		Assert.DoesNotContain("Error", s.Output);
	}

	/// <summary>The clock: four lights (2 x 4 cells), doors with their birds, four counters and the cuckoo button, all online.</summary>
	internal static void Clock()
	{
		GameObject gm = Peer("GameMNGR");
		GameObject cm = Obj("Coucou", gm.transform);
		GameObject clock = Obj("Clock", gm.transform);
		clock.AddComponent<AudioSource>();
		ClockLighter cl = clock.AddComponent<ClockLighter>();
		// One shared curve rises to 0.3 at half time and back to 0, so bumps end where they start.
		cl.smallBirdCurve = cl.panelBumpCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.3f), new Keyframe(1, 0));
		string[] c = { "red", "blue", "yellow", "green", "space" };
		for (int i = 0; i < 5; i++)
		{
			GameObject b = Obj(c[i] + "button", clock.transform);
			b.AddComponent<AudioSource>();
			clockbutton cb = b.AddComponent<clockbutton>();
			Make.Anim(b, 1f, "button-updown", "button-broken");
			cb.unite = Rend(c[i] + "digit", b.transform).transform;
			cb.coucouMGMT = cm.transform;
			cb.clockLighter = clock.transform;
			// i + 1 gives red 1, blue 2, yellow 3, green 4; Min gives the space button 4 as well,
			// and playcoucou marks it apart.
			cb.buttonNumber = System.Math.Min(i + 1, 4);
			cb.onedigitonly = true;
			cb.scrollSpeed = 0.2f;
			cb.scrollAmount = 0.1f;
			cb.playcoucou = i == 4;
			// Field names come from the colour, so "yellow" sets yellowbutton, yellowlight,
			// yellowpanel and yellowsmlbrd.
			Set(cl, c[i] + "button", b.transform);
			// The space button has no light, panel or bird, so the loop stops once its button
			// field is set.
			if (i == 4) break;
			Set(cl, c[i] + "light", Cells(c[i] + "light", clock.transform, 2, 4).transform);
			Transform door = Obj(c[i] + "panel", clock.transform).transform;
			Set(cl, c[i] + "panel", door);
			Set(cl, c[i] + "smlbrd", Obj(c[i] + "bird", door).transform);
		}
		// BroadcastMessage reaches the clock and every child, so the lighter and all five buttons
		// switch to online mode together.
		clock.BroadcastMessage("switchonlinemode", true);
	}

	[Fact]
	public void J22_ClockLighter()
	{
		var s = new TestScene(Clock);
		s.Run(0.1f);
		GameObject clock = Find("Clock");
		Transform gm = Find("GameMNGR").transform, door = Find("yellowpanel").transform, bird = Find("yellowbird").transform;
		// Light 3 acts on blue, one above red's 2, the same numbering the stones use.
		clock.SendMessage("LightOn", 3);
		Assert.Equal("(0.75, 0.00)", Off("bluelight").ToString());
		// An online cuckoo for 4 swings the yellow door open, its forward turned to -x, with the
		// bird out past z 0.2; 0.4 s later both are back.
		clock.SendMessage("PlayOnlineCoucou", 4);
		s.Run(0.25f);
		Near(-1, door.forward.x);
		Assert.True(bird.localPosition.z > 0.2f);
		s.Run(0.4f);
		Near(1, door.forward.z);
		Near(0, bird.localPosition.z);
		// Two count-ups for colour 2 scroll the blue digit two steps of 0.1, to 0.2.
		clock.SendMessage("DeliverOnlineCountUp", 2);
		clock.SendMessage("DeliverOnlineCountUp", 2);
		s.Run(0.6f);
		Near(0.2f, Off("bluedigit").y);
		// The first report gives 200 from blue's two counts; after SyncUpCounter 1234 the asserted
		// digits match 1234 read one place per colour, red 0.1, blue 0.2, green 0.4, and the
		// second report echoes 1234.
		clock.SendMessage("SendCounterState", gm);
		clock.SendMessage("SyncUpCounter", 1234);
		s.Run(0.3f);
		clock.SendMessage("SendCounterState", gm);
		Assert.Contains("GameMNGR NowClockCountIs 200", s.Output);
		Assert.Contains("GameMNGR NowClockCountIs 1234", s.Output);
		Near(0.1f, Off("reddigit").y);
		Near(0.4f, Off("greendigit").y);
		Near(0.2f, Off("bluedigit").y);
		Assert.DoesNotContain("Error", s.Output);
	}

	[Fact]
	public void J22_ClockButtonBudget()
	{
		var s = new TestScene(Clock);
		s.Run(0.1f);
		GameObject space = Find("spacebutton");
		// The player is set to red, so the space button's cuckoo opens the red panel.
		Find("Clock").SendMessage("MyColIs", 2);
		// Three clicks 0.6 s apart each send SendUpOnlineCoucou; a fourth 0.1 s later still opens
		// the panel but sends nothing, and after 1.3 s more a click is sent again.
		for (int i = 0; i < 3; i++) { space.SendMessage("Click"); s.Run(0.6f); }
		space.SendMessage("Click");
		s.Run(0.1f);
		Assert.True(Find("redpanel").transform.localPosition.z > 0.1f);
		Assert.Equal(3, Count(s, "SendUpOnlineCoucou"));
		s.Run(1.3f);
		space.SendMessage("Click");
		Assert.Equal(4, Count(s, "SendUpOnlineCoucou"));
	}

	internal static void Board()
	{
		GameObject b = Obj("Mboard", Peer("GameMNGR").transform);
		b.AddComponent<AudioSource>();
		MboardMGMT m = b.AddComponent<MboardMGMT>();
		m.colorPlayers = m.colorFrames = Colors;
		for (int i = 1; i <= 4; i++) Set(m, "strip" + i, Cells("strip" + i, b.transform, 16, 8).transform);
	}

	/// <summary>Strip n shows that cell of its 8 x 16 sheet.</summary>
	internal static void Shows(int strip, int cell)
	{
		// Column is cell % 8 and row cell / 8 in whole numbers; cell 101 gives column 5, row 12,
		// offset (0.625, 0.75).
		Assert.Equal(new Vector2(cell % 8 / 8f, cell / 8 / 16f).ToString(), Off("strip" + strip).ToString());
	}

	[Fact]
	public void J22_MboardStripQueue()
	{
		var s = new TestScene(Board);
		s.Run(0.1f);
		GameObject board = Find("Mboard");
		Shows(1, 101);
		// New messages enter at strip 4 and move up: 0.1 s after two pushes strip 4 shows 12 and
		// strip 3 shows 102; 0.8 s later 12 has reached strip 2.
		board.SendMessage("PushStripMessage", 12f);
		board.SendMessage("PushStripMessage", 40.25f);
		s.Run(0.1f);
		Shows(3, 102);
		Shows(4, 12);
		s.Run(0.8f);
		Shows(2, 12);
		Shows(3, 40);
		Shows(4, 24);
		Assert.Equal((Color)Colors[1], Get<Renderer>("strip4").sharedMaterial.GetColor("_Fill"));
		Assert.Contains("Filled StripMessage 40.25", s.Output);
		// a vote: subject 3, from colour 5
		board.SendMessage("PushStripMessage", 77.0035f);
		// The vote push reaches GameMNGR as ChangeVoteNotice 3.
		s.Run(1);
		Assert.Contains("GameMNGR ChangeVoteNotice 3", s.Output);
	}

	internal static void Notes()
	{
		GameObject gm = Peer("GameMNGR");
		NoteMNGR n = Obj("Notebook", gm.transform).AddComponent<NoteMNGR>();
		n.gameMNGR = gm.transform;
		foreach (string f in new[] { "postRemove", "postAdd", "cahiermode", "anotice" }) Set(n, f, Rend(f, n.transform).transform);
		for (int i = 1; i <= 3; i++) { Set(n, "boutonAdd" + i, Obj("boutonAdd" + i, n.transform)); Set(n, "boutonRemove" + i, Obj("boutonRemove" + i, n.transform)); }
		n.colorRed = Colors[0];
		n.colorBlue = Colors[1];
		n.colorYellow = Colors[2];
		n.colorGreen = Colors[3];
		n.colorNeutral = Color.grey;
	}

	[Fact]
	public void J22_NotePosts()
	{
		var s = new TestScene(Notes);
		GameObject note = Find("Notebook");
		// After MyColIs 3, HBChangeOn 4.5 hides boutonAdd2, shows boutonRemove2 and paints
		// postRemove with Colors[2] and the mode page with Colors[1]; HBChangeOff 4 brings the add
		// button back.
		note.SendMessage("MyColIs", 3);
		note.SendMessage("HBChangeOn", 4.5f);
		Assert.True(!On("boutonAdd2") && On("boutonRemove2") && On("boutonAdd1") && !On("boutonRemove1"));
		Assert.Equal((Color)Colors[2], Get<Renderer>("postRemove").sharedMaterial.GetColor("_Color3"));
		Assert.Equal((Color)Colors[1], Get<Renderer>("cahiermode").sharedMaterial.GetColor("_Fill"));
		note.SendMessage("HBChangeOff", 4);
		Assert.True(On("boutonAdd2") && !On("boutonRemove2"));
		Assert.Contains("Notebook got its color: 3", s.Output);
		Assert.Contains("GameMNGR AddRemoveTgtConfig (2.00, 4.00, 5.00)", s.Output);
	}

	/// <summary>The exit door and its host notice poster (in front of the camera) with the notice's pins, texts and buttons.</summary>
	internal static void Door()
	{
		MainCamera();
		GameObject gm = Peer("GameMNGR");
		Transform cam = Find("Main Camera").transform;
		// The poster hangs under the camera at local z -1 when hidden and moves to z 0 when shown.
		GameObject poster = Obj("HostNotice", cam);
		poster.transform.localPosition = new Vector3(0, 0, -1);
		NoticeMNGR n = Obj("Notice", poster.transform).AddComponent<NoticeMNGR>();
		foreach (string f in new[] { "pinVote", "pinOk", "pinDontQuit", "pinDeco" }) Set(n, f, Rend(f, n.transform).gameObject);
		foreach (string f in new[] { "boutonYes", "boutonNo", "boutonQuit", "boutonStay", "boutonAww", "stickyBoxCol" }) Set(n, f, Obj(f, n.transform));
		n.titleText = Obj("titleText", n.transform);
		n.titleText.AddComponent<Text>();
		n.bodyText = Obj("bodyText", n.transform);
		n.bodyText.AddComponent<Text>();
		GameObject door = Obj("ExitDoor", gm.transform);
		door.AddComponent<AudioSource>();
		ExitDoor d = door.AddComponent<ExitDoor>();
		d.OLobj = poster.transform;
		d.gameMNGR = gm.transform;
		// The dark backing also hangs on the camera; its alpha goes to 0.5 while a notice shows.
		d.blackBackObj = Rend("BlackBack", cam).transform;
	}

	[Fact]
	public void J22_NoticeNotices()
	{
		new TestScene(Door);
		Text title = Get<Text>("titleText"), body = Get<Text>("bodyText");
		// Before any message the notice already holds its add-a-red-cpu text.
		Assert.Equal(" do you want to \n add a red cpu?", body.text);
		GameObject n = Find("Notice");
		// Each Ready message sets title, body, pins and buttons together, and each one switches
		// off what the previous notice turned on.
		n.SendMessage("ReadyRemoveNotice", 4);
		Assert.Equal("vote:", title.text);
		Assert.Equal(" do you want to \n remove a yellow cpu?", body.text);
		Assert.True(On("pinVote") && On("boutonYes") && On("boutonNo") && !On("boutonQuit") && !On("stickyBoxCol"));
		n.SendMessage("ReadyHostNotice");
		Assert.Equal("wait!", title.text);
		Assert.True(On("pinDontQuit") && On("boutonQuit") && On("boutonStay") && On("stickyBoxCol") && !On("pinVote") && !On("boutonYes"));
		n.SendMessage("ReadyVotedNotice");
		Assert.Equal("thanks!", title.text);
		Assert.True(On("pinOk") && On("boutonAww") && !On("pinDontQuit") && !On("boutonQuit"));
	}

	[Fact]
	public void J22_ExitDoorKickedNotices()
	{
		var s = new TestScene(Door);
		GameObject door = Find("ExitDoor");
		Transform poster = Find("HostNotice").transform;
		Text body = Get<Text>("bodyText");
		// The kicked notice fills the body and pins at once, but StartKCD reaches GameMNGR only
		// between 0.4 s and 1.6 s later, with the poster at z 0.
		door.SendMessage("ShowKickedNotice");
		Assert.Contains("connection", body.text);
		Assert.True(On("pinDeco") && On("boutonAww"));
		s.Run(0.4f);
		Assert.DoesNotContain("StartKCD", s.Output);
		s.Run(1.2f);
		Assert.Contains("showed ExitDoor", s.Output);
		Assert.Contains("GameMNGR StartKCD", s.Output);
		Near(0, poster.localPosition.z);
		Near(0.5f, Get<Renderer>("BlackBack").sharedMaterial.color.a);
		door.SendMessage("ReleasePoster");
		s.Run(0.3f);
		Near(-1, poster.localPosition.z);
		// The win-kicked notice uses the disconnect pin, not the OK pin, and sends a second
		// StartKCD within 0.6 s.
		door.SendMessage("ShowWinKickedNotice");
		Assert.Contains("chose not to replay", body.text);
		Assert.True(On("pinDeco") && !On("pinOk"));
		s.Run(0.6f);
		Assert.Equal(2, Count(s, "GameMNGR StartKCD"));
		Assert.DoesNotContain("Error", s.Output);
	}

	internal static void Canvas()
	{
		GameObject gm = Peer("GameMNGR");
		CanvasMGMT c = Obj("JoinCanvas", gm.transform).AddComponent<CanvasMGMT>();
		c.UIObjects = Enumerable.Range(0, 7).Select(i => Obj("Panel" + i, c.transform)).ToArray();
		c.NWM = Peer("NWM");
		c.gameMGMT = gm.transform;
	}

	[Fact]
	public void J22_CanvasJoinCountDown()
	{
		var s = new TestScene(Canvas);
		Assert.True(On("Panel0") && !On("Panel6"));
		// The join countdown lasts between 9.5 and 10.1 s; at its end NWM gets PlayerQuit, Panel6
		// replaces Panel0 and Panel1 moves to z 5.
		Find("JoinCanvas").SendMessage("StartJoinCountDown");
		s.Run(9.5f);
		Assert.DoesNotContain("PlayerQuit", s.Output);
		s.Run(0.6f);
		Assert.Contains("started cjoin countdown", s.Output);
		Assert.Contains("NWM PlayerQuit", s.Output);
		Assert.True(On("Panel6") && !On("Panel0"));
		Near(5, Find("Panel1").transform.localPosition.z);
	}

	/// <summary>The real GameMGMT (the menu's receivers are one peer), its grid, cuckoo, stone prefabs and the croc's costume cells.</summary>
	internal static void Game()
	{
		GameObject peer = Peer("Peer");
		GameObject gm = Obj("GameMNGR");
		gm.AddComponent<AudioSource>();
		GameMGMT g = gm.AddComponent<GameMGMT>();
		// Camera handling is off, so this scene needs no camera.
		g.dontmanagecamera = true;
		g.gridColors = Colors;
		// The four menu-side targets share one peer, so what is sent to them logs as "Peer ...".
		g.chevalet = g.cards = g.mainLight = g.menuMNGR = peer.transform;
		g.shieldPoster = Obj("ShieldPoster").transform;
		g.shieldFlipchart = Obj("ShieldFlipchart").transform;
		g.stonesObj = Table(gm.transform, out GameArrayGizmo grid, out CoucouMGMT coucou);
		g.gridMNGR = grid.transform;
		g.coucouMNGR = coucou.transform;
		OffsetOnClick croco = Cells("CrocoMesh", gm.transform, 2, 4);
		croco.gameObject.AddComponent<AudioSource>();
		g.CrocoMesh = croco.transform;
	}

	[Fact]
	public void J22_GameStonesRoundTrip()
	{
		var s = new TestScene(Game);
		GameObject gm = Find("GameMNGR"), croco = Find("CrocoMesh");
		Transform peer = Find("Peer").transform;
		// The grid question is asked before and after PopulateStones: False first, True once the
		// stones are in.
		gm.SendMessage("IsGridInst", peer);
		// The ints come back unchanged in StonesDelivered, and the stones made from them put
		// yellow at x 1.225, z 1.05 and red at x 2.275.
		gm.SendMessage("PopulateStones", new[] { 10534, 20562 });
		gm.SendMessage("IsGridInst", peer);
		s.Run(0.1f);
		Vector3 yellow = Find("YellowStone(Clone)").transform.position;
		Near(1.225f, yellow.x);
		Near(1.05f, yellow.z);
		Near(2.275f, Find("RedStone(Clone)").transform.position.x);
		gm.SendMessage("ReturnStones", peer);
		gm.SendMessage("WhatTurnIsIt", peer);
		gm.SendMessage("SendMeMyCroco", peer);
		croco.SendMessage("Click");
		croco.SendMessage("ReturnNowDisplayed", peer);
		gm.SendMessage("initcroco", 6);
		Assert.Equal("(0.50, 0.50)", Off("CrocoMesh").ToString());
		string[] want = { "Peer GridIsInst False", "Instancied all game stones from serv", "Peer GridIsInst True", "Peer StonesDelivered 10534,20562",
			"Peer NowTurnIs 2", "Peer yourcrocomeshis CrocoMesh", "Peer NowDisplayedCellIs 1", "inittedcroco with cell: 6" };
		foreach (string w in want) Assert.Contains(w, s.Output);
		Assert.DoesNotContain("Error", s.Output);
	}

	// Rules the online calls rest on.

	[Fact]
	public void Rules_LpadLaunchesOnlyALoadedStone()
	{
		var s = new TestScene(Pad);
		GameObject pad = Find("LaunchPad");
		// With no stone loaded, a remote launch, a lane and a timed launch only log the not-ready
		// line.
		pad.SendMessage("RemoteLaunch", new Vector3(3, 8, 6));
		pad.SendMessage("LanePingDelivered", 17);
		pad.SendMessage("TimeUpLaunch");
		Assert.Contains("AAAiie, launcherCol not ready when launched, who's busy?", s.Output);
		// Loading twice removes the first stone, leaving a single yellow clone.
		pad.SendMessage("LoadStoneOnline", 4f);
		pad.SendMessage("LoadStoneOnline", 4f);
		s.Run(0.1f);
		Assert.Contains("Had to clean stone before loading!", s.Output);
		Assert.Single(Host.Objects, g => g.name == "YellowStone(Clone)");
		// A timed launch after the reload leaves the stone at z -13 and sends neither a launch nor
		// a timeout message.
		pad.SendMessage("TimeUpLaunch");
		s.Run(1);
		Near(-13, Find("YellowStone(Clone)").transform.position.z);
		Assert.DoesNotContain("StoneHasLaunched", s.Output);
		Assert.DoesNotContain("SendUpTimeOut", s.Output);
	}

	[Fact]
	public void Rules_CountdownsStop()
	{
		var s = new TestScene(Pad);
		s.Run(0.1f);
		Find("LaunchPad").SendMessage("LoadStone", 2);
		GameObject chrono = Find("Chrono");
		chrono.SendMessage("startCountDown", 2);
		s.Run(0.5f);
		// A stopped chrono keeps its fill between 0.4 and 0.6 and sends no timeout.
		chrono.SendMessage("stopCountDown");
		s.Run(2);
		Assert.InRange(Get<Image>("TimeBar").fillAmount, 0.4f, 0.6f);
		Assert.DoesNotContain("SendUpTimeOut", s.Output);

		s = new TestScene(Canvas);
		GameObject canvas = Find("JoinCanvas");
		canvas.SendMessage("StartJoinCountDown");
		s.Run(1);
		canvas.SendMessage("StopJoinCountDown");
		s.Run(10);
		Assert.DoesNotContain("PlayerQuit", s.Output);
		// Two starts in a row bring PlayerQuit within 0.1 s, unlike the start that was stopped.
		canvas.SendMessage("StartJoinCountDown");
		canvas.SendMessage("StartJoinCountDown");
		s.Run(0.1f);
		Assert.Contains("NWM PlayerQuit", s.Output);
	}

	[Fact]
	public void Rules_ClockButtonRefusals()
	{
		var s = new TestScene(Clock);
		s.Run(0.1f);
		// Before MyColIs gives the clock a colour, space clicks send nothing.
		Find("spacebutton").SendMessage("Click");
		s.Run(0.6f);
		Assert.DoesNotContain("SendUpOnlineCoucou", s.Output);
		GameObject red = Find("redbutton");
		// Four red count-ups 0.3 s apart send only three; the button then plays its broken clip,
		// and 5 s later "countup denied" is logged.
		for (int i = 0; i < 4; i++) { red.SendMessage("Click"); s.Run(0.3f); }
		Assert.Equal(3, Count(s, "SendUpOnlineCountUp 1"));
		Assert.True(red.GetComponent<Animation>().IsPlaying("button-broken"));
		s.Run(5);
		Assert.Contains("countup denied", s.Output);
	}

	[Fact]
	public void Rules_MboardRepeatAndPause()
	{
		var s = new TestScene(Board);
		s.Run(0.1f);
		GameObject board = Find("Mboard");
		// The same message pushed twice scrolls in once: strip 4 shows 90 and strip 3 still shows
		// 102.
		board.SendMessage("PushStripMessage", 90f);
		board.SendMessage("PushStripMessage", 90f);
		s.Run(2);
		Shows(3, 102);
		Shows(4, 90);
		// While paused, a new message stays out of strip 4; 1.3 s after unpausing it arrives.
		board.SendMessage("PauseMboard", true);
		board.SendMessage("PushStripMessage", 12f);
		s.Run(1);
		Shows(4, 90);
		board.SendMessage("PauseMboard", false);
		s.Run(1.3f);
		Shows(4, 12);
	}
}
