// Helpers that the scene builders share: objects with placeholder art (blank meshes, plain
// materials, silent clips) made through the engine's own API, as an editor would set them up.
using System;
using System.Linq;
using UnityEngine;

public static class Make
{
	public const int SceneLayer = 8;

	/// <summary>An empty object under parent (or at the root) at that local position.</summary>
	public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = localPosition;
		go.layer = SceneLayer;
		return go;
	}

	/// <summary>A visible, clickable object: a blank quad mesh, a plain material of that colour and a box collider of that size, on layer 8.</summary>
	public static GameObject Shape(string name, Transform parent, Vector3 localPosition, Vector3 size, Color color)
	{
		GameObject go = Obj(name, parent, localPosition);
		go.AddComponent<MeshFilter>().sharedMesh = Quad();
		go.AddComponent<MeshRenderer>().sharedMaterial = Mat(name, color);
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	public static Material Mat(string name, Color color)
	{
		return new Material(Shader.Find("Standard")) { name = name, color = color };
	}

	/// <summary>A blank mesh of n quads (four vertices each), white vertex colours.</summary>
	public static Mesh Quad(int quads = 1)
	{
		var v = new Vector3[quads * 4];
		var t = new int[quads * 6];
		for (int q = 0; q < quads; q++)
		{
			v[q * 4 + 1] = new Vector3(1, 0, 0); v[q * 4 + 2] = new Vector3(0, 0, 1); v[q * 4 + 3] = new Vector3(1, 0, 1);
			int[] tri = { 0, 2, 1, 2, 3, 1 };
			for (int i = 0; i < 6; i++) t[q * 6 + i] = q * 4 + tri[i];
		}
		return new Mesh { name = "blank", vertices = v, triangles = t, colors = Enumerable.Repeat(Color.white, v.Length).ToArray() };
	}

	/// <summary>A silent animation clip of that length.</summary>
	public static AnimationClip Clip(string name, float length)
	{
		var c = new AnimationClip { name = name, legacy = true };
		c.SetCurve("", typeof(Transform), "localPosition.x", AnimationCurve.Linear(0, 0, length, 0));
		return c;
	}

	/// <summary>An Animation holding clips of those names (each of that length); the first is its default clip.</summary>
	public static Animation Anim(GameObject go, float length, params string[] clips)
	{
		Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (string n in clips)
		{
			AnimationClip c = Clip(n, length);
			a.AddClip(c, n);
			if (a.clip == null) a.clip = c;
		}
		return a;
	}

	/// <summary>A silent audio clip of that many seconds at 44.1 kHz.</summary>
	public static AudioClip Sound(string name, float seconds)
	{
		return AudioClip.Create(name, (int)(44100 * seconds), 2, 44100, false);
	}

	public static Sprite Sprite()
	{
		return UnityEngine.Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
	}

	/// <summary>An object of the scene by name (built so far), or its component T.</summary>
	public static GameObject Find(string name)
	{
		return Host.Find(name) ?? throw new InvalidOperationException("scene has no object " + name);
	}

	public static T Find<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}

	/// <summary>A preset transform at pos looking at target (camera positions, light directions).</summary>
	public static Transform Look(string name, Transform parent, Vector3 pos, Vector3 target)
	{
		Transform t = Obj(name, parent, Vector3.zero).transform;
		t.position = pos;
		t.LookAt(target);
		return t;
	}
}
