// J26: small helpers, each wired as a scene would hold it; the mouse goes through the main camera.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J26SmallHelpersTest
{
	static GameObject Obj(string name, Vector3 pos, params System.Type[] types)
	{
		var go = new GameObject(name, types);
		go.transform.position = pos;
		// Each renderer gets its own white material, so later colour asserts start from white and
		// no two objects share one.
		if (go.GetComponent<Renderer>() != null) go.GetComponent<Renderer>().sharedMaterial = Make.Mat(name, Color.white);
		return go;
	}

	[Fact]
	public void J26()
	{
		// These are declared outside the build lambda so the asserts after the scene loads can
		// reach objects created inside it.
		GameObject ticker = null, zpos = null, spline = null, bird = null, speaker = null, hover = null, switcher = null, fade = null, mask = null, shield = null;
		GameObject[] lines = null; BalloonMGMT balloons = null;
		var scene = new TestScene(() =>
		{
			// The camera sits at z -10 looking at the origin, and MouseMGMT takes its transform,
			// so Rig.Point positions on the z = 0 plane reach the colliders below.
			Rig.Cam(new Vector3(0, 0, -10), Vector3.zero).AddComponent<MouseMGMT>().sono = Camera.main.transform;
			ticker = Obj("Ticker", new Vector3(0, 5, 0), typeof(Text));
			ticker.AddComponent<textanim>().texts = new[] { "a", "b", "c" };
			ticker.GetComponent<textanim>().refreshtime = 0.26f;
			zpos = Obj("Zpos", new Vector3(0, 5, 0), typeof(TextMesh), typeof(texthelper));
			lines = Enumerable.Range(0, 3).Select(i => Obj("Line" + i, Vector3.zero, typeof(Text))).ToArray();
			Obj("Console", Vector3.zero).AddComponent<consoleMGMT>().textObjs = lines;
			spline = Obj("Spline", Vector3.zero, typeof(LineRenderer));
			SplineRenderer sr = spline.AddComponent<SplineRenderer>();
			sr.lineRenderer = spline.GetComponent<LineRenderer>();
			sr.points = new[] { Vector3.zero, new Vector3(1, 1, 0), new Vector3(2, 0, 0) };
			sr.segs = 4;
			bird = Obj("Bird", Vector3.zero);
			Make.Anim(bird, 0.5f, "BirdsmallRetard");
			bird.AddComponent<BirdSwinger>();
			Obj("Shortlived", Vector3.zero).AddComponent<SelfDestroy>().sfDelay = 0.5f;
			speaker = Obj("Speaker", new Vector3(-2, 0, 0), typeof(BoxCollider), typeof(AudioSource), typeof(SoundOnClick));
			speaker.GetComponent<AudioSource>().clip = Make.Sound("click", 1);
			hover = Obj("Hover", new Vector3(2, 0, 0), typeof(BoxCollider), typeof(AudioSource), typeof(ScaleOnMouseEnter));
			hover.AddComponent<SoundOnMouseEnter>().MEsound = Make.Sound("hover", 1);
			switcher = Obj("Switcher", Vector3.zero, typeof(MeshRenderer));
			switcher.AddComponent<MatSwitcher>().OnSharedMat = false;
			balloons = Obj("Balloons", Vector3.zero).AddComponent<BalloonMGMT>();
			balloons.ballonsbleus = Obj("Blue", Vector3.zero).transform;
			balloons.ballonsrouges = Obj("Red", Vector3.zero).transform;
			balloons.ballonsbleus.gameObject.SetActive(false);
			balloons.ballonsrouges.gameObject.SetActive(false);
			fade = Obj("Fade", Vector3.zero, typeof(MeshRenderer));
			mask = Obj("Mask", Vector3.zero, typeof(MeshRenderer));
			shield = Obj("Shield", Vector3.zero);
			CardsMGMT cards = Obj("Cards", Vector3.zero).AddComponent<CardsMGMT>();
			cards.blackFadeObj = fade.transform; cards.circlMskObj = mask.transform; cards.camshield = shield.transform;
		});
		Material shared = switcher.GetComponent<Renderer>().sharedMaterial;
		switcher.SendMessage("ChangeMatCol", Color.red);
		Assert.Equal(Color.red, switcher.GetComponent<Renderer>().material.color);
		Assert.Equal(Color.white, shared.color);
		zpos.SendMessage("ShowZpos", 3f);
		Assert.Equal("3", zpos.GetComponent<TextMesh>().text);
		GameObject.Find("Console").SendMessage("PushMessage", "x");
		GameObject.Find("Console").SendMessage("PushMessage", "y");
		// Only the last two of the three lines are checked: after two pushes they are expected to
		// hold the messages in push order.
		Assert.Equal(new[] { "x", "y" }, lines.Skip(1).Select(l => l.GetComponent<Text>().text));
		balloons.SendMessage("BBalloons");
		Assert.True(balloons.ballonsbleus.gameObject.activeSelf && !balloons.ballonsrouges.gameObject.activeSelf);
		LineRenderer lr = spline.GetComponent<LineRenderer>();
		Assert.Equal(9, lr.numPositions);
		// Index 4 is the end of the first four-segment span and index 8 the end of the second, so
		// they are expected on the middle and last control points.
		Rig.Near(new Vector3(1, 1, 0), lr.GetPosition(4));
		Rig.Near(new Vector3(2, 0, 0), lr.GetPosition(8));
		bird.SendMessage("Swing");
		GameObject.Find("Cards").SendMessage("Fade2Black", 0.4f);
		// The bird animation is still playing here because no frame has run since Swing.
		Assert.True(bird.GetComponent<Animation>().isPlaying);
		Assert.NotNull(Host.Find("Shortlived"));

		// Running 0.6 s passes the 0.5 s animation length, the 0.5 s self-destroy delay and the
		// 0.4 s black fade.
		scene.Run(0.6f);
		Assert.False(bird.GetComponent<Animation>().isPlaying);
		Assert.Null(Host.Find("Shortlived"));
		Assert.Equal(1, fade.GetComponent<Renderer>().material.color.a);
		Assert.Equal(1, shield.transform.localPosition.z);
		GameObject.Find("Cards").SendMessage("Msk2Transp", 0.5f);
		Rig.Point(hover.transform.position);
		scene.Run(0.1f);
		Assert.True(hover.GetComponent<AudioSource>().isPlaying);
		Assert.NotEqual(1, hover.transform.localScale.x);
		scene.Run(1f);
		Assert.Equal(1, hover.transform.localScale.x);
		Assert.Equal(1.2f, mask.GetComponent<Renderer>().material.GetFloat("_Fade"));
		Assert.Equal(-2, shield.transform.localPosition.z);
		Assert.False(speaker.GetComponent<AudioSource>().isPlaying);
		Rig.Point(speaker.transform.position);
		Host.PressMouse();
		scene.Run(0.02f);
		Assert.True(speaker.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(new[] { "a", "b", "c" }[(Time.frameCount / 16 - 1) % 3], ticker.GetComponent<Text>().text);
		Assert.True(Time.frameCount >= 64);
		Assert.DoesNotContain("Error", scene.Output);
	}
}
