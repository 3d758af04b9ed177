// The main scene's table area.
using UnityEngine;

public static partial class Scenes
{
	static void BuildTableArea(GameMGMT game)
	{
		
	}

	static void WireTableArea(GameMGMT game)
	{
	}
}
