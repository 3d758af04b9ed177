// The start: does Unity's part for the game's scripts. It registers the scenes, loads "Loading",
// runs frames of 1/60 s and takes one command a line on standard input (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	public const float FrameLength = 1f / 60f;

	public static void Main()
	{
		Start(Console.Out);
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
			Execute(line);
	}

	/// <summary>Registers the scenes, loads the loading scene and runs its first frame.</summary>
	public static void Start(TextWriter output)
	{
		Host.Reset();
		Host.Console = output;
		Scenes.Register();
		Host.LoadScene("Loading");
		Host.Frame(FrameLength);
	}

	/// <summary>Runs one command line: wait, point, click, key, show, quit.</summary>
	public static void Execute(string line)
	{
		// Everything from the first '#' on is dropped as a comment, then the line splits into at
		// most two parts, the command word and the rest. For example "point Flipchart 0 0.5 0 #
		// top" gives ["point", "Flipchart 0 0.5 0"].
		int hash = line.IndexOf('#');
		string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		// A blank line or a comment-only line does nothing and runs no frame.
		if (words.Length == 0) return;
		// The rest is trimmed again, so extra spaces after the command word never reach the
		// argument.
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			// The seconds are parsed with the invariant culture, so "0.5" works whatever the
			// system locale. A non-number throws out of Execute.
			case "wait": Host.Run(float.Parse(arg, CultureInfo.InvariantCulture), FrameLength); break;
			// The frame after moving the mouse lets the scripts see the new position before the
			// next command.
			case "point": Point(arg); Host.Frame(FrameLength); break;
			case "click": Click(arg); break;
			case "key": Host.PressKey(arg); Host.Frame(FrameLength); break;
			case "show": Show(arg); break;
			case "quit": Application.Quit(); break;
			// An unknown command is reported on the output and does not stop the loop.
			default: Host.Console.WriteLine("unknown command: " + words[0]); break;
		}
	}

	static GameObject Named(string name)
	{
		// An active object in Host.Objects with exactly that name is preferred, with Host.Find as
		// the fallback. When both fail, the name is reported and null is returned, so each caller
		// must stop on null.
		GameObject go = Host.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? Host.Find(name);
		if (go == null) Host.Console.WriteLine("no object named " + name);
		return go;
	}

	// "NAME" or "NAME DX DY DZ": the object's centre, moved by that offset in world units.
	static bool Point(string arg)
	{
		string[] parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Exactly four words means a name plus three offsets, so "Flipchart 0 0.5 0" points half a
		// unit above the box centre. Any other count takes the whole argument as the name, with a
		// zero offset.
		float[] offset = parts.Length == 4 ? parts.Skip(1).Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray() : new float[3];
		GameObject go = Named(parts.Length == 4 ? parts[0] : arg);
		if (go == null) return false;
		Collider col = go.GetComponent<Collider>();
		// The collider centre is turned into world space so the point lands on the clickable box.
		// The Flipchart's box centre (0, 1.2, 0) puts the point at world y 1.2 rather than at the
		// object's origin at y 0.
		Vector3 centre = col != null ? go.transform.TransformPoint(col.center) : go.transform.position;
		// Camera.main needs a camera tagged "MainCamera", which BuildMenuArea sets on its camera.
		Host.SetMouse(Camera.main.WorldToScreenPoint(centre + new Vector3(offset[0], offset[1], offset[2])));
		return true;
	}

	static void Click(string name)
	{
		GameObject go = Named(name);
		if (go == null) return;
		Button button = go.GetComponent<Button>();
		// UI buttons have their onClick run directly, with no mouse movement, followed by one
		// frame.
		if (button != null) { button.onClick.Invoke(); Host.Frame(FrameLength); return; }
		Point(name);
		// One frame between pointing and pressing lets hover logic see the mouse before the press.
		Host.Frame(FrameLength);
		Host.PressMouse();
		Host.Frame(FrameLength);
	}

	static void Show(string name)
	{
		GameObject go = Named(name);
		if (go == null) return;
		Vector3 p = go.transform.position;
		string text = name + ": active " + go.activeInHierarchy + ", position " + p;
		Renderer r = go.GetComponent<Renderer>();
		if (r != null && r.sharedMaterial != null)
			text += ", colour " + r.sharedMaterial.color + ", offset " + r.sharedMaterial.mainTextureOffset;
		// A TextMesh's text wins over a UI Text when both are present.
		string said = go.GetComponent<TextMesh>()?.text ?? go.GetComponent<Text>()?.text;
		if (said != null) text += ", text \"" + said + "\"";
		Animation anim = go.GetComponent<Animation>();
		// Every enabled animation state counts as playing and is listed by name.
		string[] playing = anim == null ? new string[0] : anim.Cast<AnimationState>().Where(s => s.enabled).Select(s => s.name).ToArray();
		if (playing.Length > 0) text += ", animation " + string.Join(" ", playing);
		AudioSource source = go.GetComponent<AudioSource>();
		if (source != null) text += ", sound " + (source.isPlaying ? "playing" : "stopped");
		Host.Console.WriteLine(text);
	}
}
