// The scenes that the player registers, built in code: "Loading" and "CCMain".
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("Loading", BuildLoading);
		Host.RegisterScene("CCMain", BuildMain);
	}

	/// <summary>The loading screen: a camera looking at SceneMGMT's bar.</summary>
	static void BuildLoading()
	{
		GameObject cam = Make.Obj("Main Camera", null, new Vector3(0, 0, -10));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		GameObject bar = Make.Shape("LoadingBar", null, Vector3.zero, new Vector3(1, 0.1f, 0.1f), Color.white);
		bar.transform.localScale = new Vector3(4, 0.2f, 1);
		SceneMGMT loader = Make.Obj("SceneMNGR", null, Vector3.zero).AddComponent<SceneMGMT>();
		loader.barObj = bar.transform;
		loader.barObjSize = 4;
		loader.mainSceneName = "CCMain";
	}

	/// <summary>The main scene: the menu and the game table, then the online room; the cross-area references last.</summary>
	static void BuildMain()
	{
		GameMGMT game = BuildMenuArea();
		BuildTableArea(game);
		BuildOnlineArea(game);
		WireMenuArea(game);
		WireTableArea(game);
		WireOnlineArea(game);
	}
}
