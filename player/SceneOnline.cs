// The main scene's online area: the online room at x = +40 with its camera presets, the join and
// create boards, their canvases (match list, passcode and create panels) and the NetworkMGMT
// stand-in for the matchmaking service. UI buttons run their methods through onClick.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	static void BuildOnlineArea(GameMGMT game)
	{
		// Everything online is a child of this room at x 40.
		Transform room = Make.Obj("OnlineRoom", null, new Vector3(40, 0, 0)).transform;
		// The three presets are direct children of the room. OnlineBoard finds OnlineCamPos with
		// room.Find, and WireOnlineArea finds all three by name.
		Make.Look("OnlineCamPos", room, new Vector3(40, 1.5f, -6), new Vector3(40, 1.3f, 0));
		Make.Look("OnlineJoinCamPos", room, new Vector3(38.6f, 1.5f, -3), new Vector3(38.6f, 1.5f, 0));
		Make.Look("OnlineCreateCamPos", room, new Vector3(41.4f, 1.5f, -3), new Vector3(41.4f, 1.5f, 0));
		NetworkMGMT nwm = Make.Obj("NetworkMGMT", room, Vector3.zero).AddComponent<NetworkMGMT>();

		// The back button sits at world (40, 0.4, 0) with type 7 and no colleagues. Its gameMGMT
		// is set in WireOnlineArea.
		var back = Make.Shape("OnlineBackButton", room, new Vector3(0, 0.4f, 0), new Vector3(0.8f, 0.4f, 0.1f), Color.grey).AddComponent<MenuSimpleButton>();
		back.gameObject.AddComponent<AudioSource>();
		back.actionType = 7;
		back.colleagues = new Transform[0];
		back.gosound = Make.Sound("go", 0.3f);

		// The join canvas: 0 start, 1 match list (moved, never hidden), 2 passcode, 3 joining.
		CanvasMGMT join = OnlineCanvas("JoinCanvas", room, new Vector3(-1.4f, 1.5f, -0.1f), nwm, 0, "JoinStartPanel", "MatchList", "PasscodePanel", "JoiningPanel");
		Transform list = join.UIObjects[1].transform;
		MatchDispPanel panel = list.gameObject.AddComponent<MatchDispPanel>();
		nwm.matchPanel = panel.gameObject;
		panel.NWM = nwm.gameObject;
		panel.colorOpenMatch = new Color32(40, 160, 60, 255);
		panel.colorPrivateMatch = new Color32(200, 110, 20, 255);
		panel.rArrowActive = Make.Sprite(); panel.lArrowActive = Make.Sprite(); panel.rArrowSleep = Make.Sprite(); panel.lArrowSleep = Make.Sprite();
		panel.textObjs = new GameObject[4];
		Sprite[] guys = { Make.Sprite(), Make.Sprite(), Make.Sprite(), Make.Sprite(), Make.Sprite() };
		// The four match rows sit at y 0.45, 0.2, -0.05 and -0.3 under the list.
		for (int i = 0; i < 4; i++)
		{
			GameObject row = OnlineUIButton("Match" + i, list, new Vector3(0, 0.45f - 0.25f * i, 0), null);
			row.AddComponent<Image>();
			ListGameButton lgb = row.AddComponent<ListGameButton>();
			lgb.canvasMNGR = join.gameObject;
			lgb.NWM = nwm.transform;
			lgb.menuNumber = i;
			lgb.optionButton = row.transform;
			// The five sprites stand, in order, for an empty match, one to three players, and a
			// locked match.
			lgb.empty = guys[0]; lgb.oneguy = guys[1]; lgb.twoguys = guys[2]; lgb.threeguys = guys[3]; lgb.lockkun = guys[4];
			// Clicking a row runs JoinOrPass, and its text object is kept for the panel by index.
			row.GetComponent<Button>().onClick.AddListener(lgb.JoinOrPass);
			panel.textObjs[i] = OnlineText("Match" + i + "Text", row.transform, "");
		}
		panel.nextPageButton = OnlineUIButton("NextPage", list, new Vector3(0.6f, -0.6f, 0), panel.GoToNextPage);
		panel.prevPageButton = OnlineUIButton("PrevPage", list, new Vector3(-0.6f, -0.6f, 0), panel.GoToPrevPage);
		panel.nextPageButton.AddComponent<Image>();
		panel.prevPageButton.AddComponent<Image>();
		// The page text starts at "1/1" before any match is listed.
		panel.pagenumbertext = OnlineText("PageNumber", list, "1/1");
		join.panelNeedReset = list.gameObject;

		Transform pass = join.UIObjects[2].transform;
		// An empty prefix gives the names OkButton and Digit1 to Digit3. The create side gets
		// CreateButton and CreateDigit1 to CreateDigit3, which the name-based commands rely on.
		OkPasscode ok = OnlinePasscode("", pass, nwm, join);
		ok.badPassPanel = OnlineText("BadPassPanel", pass, "Wrong passcode");
		// The wrong-passcode text starts hidden.
		ok.badPassPanel.SetActive(false);
		ok.GetComponent<Button>().onClick.AddListener(ok.AcceptOrReject);
		join.OkPasscodeButton = ok.gameObject;
		OnlineText("JoiningText", join.UIObjects[3].transform, "Joining...");

		// The create canvas: 0 start, 1 the create panel (moved, never hidden).
		CanvasMGMT create = OnlineCanvas("CreateCanvas", room, new Vector3(1.4f, 1.5f, -0.1f), nwm, 1, "CreateStartPanel", "CreatePanel");
		OkPasscode make = OnlinePasscode("Create", create.UIObjects[1].transform, nwm, create);
		make.GetComponent<Button>().onClick.AddListener(make.CreateMatchWithPass);
		create.OkPasscodeButton = make.gameObject;

		// Each board sits in front of its own canvas's x (-1.4 for join, 1.4 for create). The
		// canvases are 0.1 nearer the camera. JoinBoard has action type 1 and CreateBoard 0.
		OnlineBoard("JoinBoard", room, -1.4f, 1, nwm, join, create);
		OnlineBoard("CreateBoard", room, 1.4f, 0, nwm, join, create);
		// Leaving a joined match: the service lets go and the join board takes the camera back and resets its canvas.
		OnlineUIButton("LeaveButton", join.UIObjects[3].transform, new Vector3(0, -0.3f, 0), nwm.PlayerQuit)
			.GetComponent<Button>().onClick.AddListener(room.Find("JoinBoard").GetComponent<onlineboard>().ExitfromJoin);
	}

	/// <summary>
	/// Needs BuildMenuArea's objects, including Main Camera and OnlineButton, plus those built by
	/// BuildOnlineArea.
	/// </summary>
	static void WireOnlineArea(GameMGMT game)
	{
		GameObject camera = Make.Find("Main Camera");
		CamMGMT cam = camera.GetComponent<CamMGMT>();
		cam.onlineCampos = Make.Find("OnlineCamPos").transform;
		cam.onlineJoinCampos = Make.Find("OnlineJoinCamPos").transform;
		cam.onlineCreateCampos = Make.Find("OnlineCreateCamPos").transform;
		MenuSimpleButton online = Make.Find<MenuSimpleButton>("OnlineButton");
		// OnlineButton already got the camera in BuildMenuArea, so this only fills it when it is
		// still empty.
		if (online.gameMGMT == null) online.gameMGMT = camera.transform;
		Make.Find<MenuSimpleButton>("OnlineBackButton").gameMGMT = camera.transform;
		Make.Find<onlineboard>("JoinBoard").gameMGMT = camera.transform;
		Make.Find<onlineboard>("CreateBoard").gameMGMT = camera.transform;
		Make.Find<CanvasMGMT>("JoinCanvas").gameMGMT = camera.transform;
		Make.Find<CanvasMGMT>("CreateCanvas").gameMGMT = camera.transform;
		// NetworkMGMT and the four match rows get the GameMNGR object, while the boards and
		// canvases get the camera.
		Make.Find<NetworkMGMT>("NetworkMGMT").gameMGMT = game.gameObject;
		// Match0 to Match3 are the row names given in BuildOnlineArea.
		for (int i = 0; i < 4; i++) Make.Find<ListGameButton>("Match" + i).GameMNGR = game.gameObject;
	}

	static GameObject OnlineText(string name, Transform parent, string text)
	{
		GameObject go = Make.Obj(name, parent, Vector3.zero);
		go.AddComponent<Text>().text = text;
		return go;
	}

	static GameObject OnlineUIButton(string name, Transform parent, Vector3 pos, UnityAction onClick)
	{
		GameObject go = Make.Obj(name, parent, pos);
		Button b = go.AddComponent<Button>();
		// With a null action no listener is added. The rows and OK buttons get theirs added by the
		// caller afterwards.
		if (onClick != null) b.onClick.AddListener(onClick);
		return go;
	}

	/// <summary>A canvas with its panels; all but the start panel and panel 1 start hidden.</summary>
	static CanvasMGMT OnlineCanvas(string name, Transform room, Vector3 pos, NetworkMGMT nwm, int joinOrCreate, params string[] panels)
	{
		CanvasMGMT c = Make.Obj(name, room, pos).AddComponent<CanvasMGMT>();
		c.NWM = nwm.gameObject;
		c.joinOrCreate = joinOrCreate;
		c.UIObjects = new GameObject[panels.Length];
		for (int i = 0; i < panels.Length; i++)
		{
			c.UIObjects[i] = Make.Obj(panels[i], c.transform, Vector3.zero);
			// Only panels 0 and 1 start active. All create panels show, while the join canvas
			// starts with PasscodePanel and JoiningPanel hidden.
			c.UIObjects[i].SetActive(i < 2);
		}
		return c;
	}

	/// <summary>Three digits (hundreds, tens, units; 1 to 9) with their up and down buttons, and the button they tell their code.</summary>
	static OkPasscode OnlinePasscode(string prefix, Transform panel, NetworkMGMT nwm, CanvasMGMT canvas)
	{
		OkPasscode ok = OnlineUIButton(prefix == "" ? "OkButton" : prefix + "Button", panel, new Vector3(0, -0.4f, 0), null).AddComponent<OkPasscode>();
		ok.canvasmaster = canvas.gameObject;
		ok.NWM = nwm.gameObject;
		for (int d = 1; d <= 3; d++)
		{
			GameObject digit = OnlineText(prefix + "Digit" + d, panel, "1");
			// The digits sit at x -0.3, 0 and 0.3. Each shows "1" to match its min of 1.
			digit.transform.localPosition = new Vector3(0.3f * (d - 2), 0, 0);
			NumberToggler t = digit.AddComponent<NumberToggler>();
			t.min = 1;
			// Digit 1 weighs 100, digit 2 weighs 10 and digit 3 weighs 1.
			t.magnitude = d == 1 ? 100 : d == 2 ? 10 : 1;
			t.okCheck = ok.gameObject;
			// Up and down buttons sit 0.15 above and below their digit, as its children.
			OnlineUIButton(prefix + "Digit" + d + "Up", digit.transform, new Vector3(0, 0.15f, 0), t.toggleup);
			OnlineUIButton(prefix + "Digit" + d + "Down", digit.transform, new Vector3(0, -0.15f, 0), t.toggledown);
		}
		return ok;
	}

	static void OnlineBoard(string name, Transform room, float x, int actionType, NetworkMGMT nwm, CanvasMGMT join, CanvasMGMT create)
	{
		// Each board is a 2 × 1.5 clickable shape at local y 1.5.
		onlineboard b = Make.Shape(name, room, new Vector3(x, 1.5f, 0), new Vector3(2, 1.5f, 0.1f), Color.white).AddComponent<onlineboard>();
		b.actionType = actionType;
		b.NetworkMGMT = nwm.transform;
		b.joinCanvas = join.transform;
		b.createCanvas = create.transform;
		// room.Find searches direct children only, which works because the preset was made a
		// direct child of room.
		b.onlineCamPos = room.Find("OnlineCamPos");
	}
}
