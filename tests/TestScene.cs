// Builds a few objects the way a scene would (under Host.LoadScene, so OnValidate, Awake and Start
// run as in the game) and drives frames; the console lines are kept for asserts.
using System;
using System.IO;
using UnityEngine;

public class TestScene
{
	public readonly StringWriter Console = new StringWriter();

	/// <summary>Resets the engine and loads a scene made by build; Start runs with the first frame.</summary>
	public TestScene(Action build)
	{
		Host.Reset();
		Host.Console = Console;
		Host.RegisterScene("Test", build);
		Host.LoadScene("Test");
		Host.Frame(1f / 60f);
	}

	public void Run(float seconds) { Host.Run(seconds); }
	public string Output { get { return Console.ToString(); } }
}
