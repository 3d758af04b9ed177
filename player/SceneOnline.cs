// The main scene's online area.
using UnityEngine;

public static partial class Scenes
{
	static void BuildOnlineArea(GameMGMT game)
	{
		
	}

	static void WireOnlineArea(GameMGMT game)
	{
	}
}
