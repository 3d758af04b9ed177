// The main scene's menu area.
using UnityEngine;

public static partial class Scenes
{
	static GameMGMT BuildMenuArea()
	{
		return null;
	}

	static void WireMenuArea(GameMGMT game)
	{
	}
}
