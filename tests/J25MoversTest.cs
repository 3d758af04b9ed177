// J25: movers; each moves its transform or material as its fields say.
using UnityEngine;
using Xunit;

public class J25MoversTest
{
	/// <summary>
	/// Passing false to SetParent keeps the given position local to the parent rather than turning
	/// it into a world position.
	/// </summary>
	static GameObject Obj(string name, Vector3 pos, Transform parent = null)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = pos;
		return go;
	}

	[Fact]
	public void J25()
	{
		// These are filled in inside the scene's build callback so the test can read them once the
		// scene exists.
		GameObject sway = null, rail = null, rail2 = null, walker = null, line = null, pivot = null, head = null, spin = null, scroll = null;
		RailATC r2 = null;
		var scene = new TestScene(() =>
		{
			sway = Obj("Sway", new Vector3(5, 0, 0));
			wiggleSin w = sway.AddComponent<wiggleSin>();
			w.latMove = new Vector3(1, 0, 0); w.latSpeed = 2; w.rotMove = Vector3.zero;
			// turned a quarter about y: not local goes along the world's x, local along its own right
			rail = Obj("Rail", new Vector3(0, 1, 0));
			rail.transform.rotation = Quaternion.Euler(0, 90, 0);
			RailATC r = rail.AddComponent<RailATC>();
			// With go and reverse set from the start, the rail's expected world x is -2 times the
			// absolute time, while y stays 1.
			r.go = r.reverse = true; r.speed = 2;
			rail.AddComponent<MeshRenderer>().sharedMaterial = Make.Mat("rail", Color.white);
			rail.AddComponent<feedaxis>();
			rail2 = Obj("Rail2", Vector3.zero);
			rail2.transform.rotation = Quaternion.Euler(0, 90, 0);
			r2 = rail2.AddComponent<RailATC>();
			r2.local = true; r2.speed = 2;
			walker = Obj("Walker", Vector3.zero);
			Transform track = Obj("Track", Vector3.zero).transform;
			line = Obj("Line", Vector3.zero, track);
			CharacterMove cm = line.AddComponent<CharacterMove>();
			cm.cible = walker.transform;
			cm.passpoints = new[] { Obj("P0", Vector3.zero).transform, Obj("P1", new Vector3(0, 0, 4)).transform, Obj("P2", new Vector3(4, 0, 4)).transform };
			head = Obj("Head", Vector3.zero);
			pivot = Obj("Pivot", Vector3.zero);
			LookAtDirection look = Obj("Eyes", Vector3.zero, head.transform).AddComponent<LookAtDirection>();
			look.pivoteur = pivot.transform; look.rotatefix = Vector3.zero;
			spin = Obj("Confetti", Vector3.zero);
			confetitreTourne c = spin.AddComponent<confetitreTourne>();
			c.theRotation = new Vector3(0, 90, 0); c.speed = 2;
			scroll = Obj("Scroll", Vector3.zero);
			scroll.AddComponent<MeshRenderer>().sharedMaterial = Make.Mat("scroll", Color.white);
			scroll.AddComponent<ScrollUV>();
		});
		// Looking toward (1, 0, 0), the pivot's forward is expected to be the normalized direction
		// (1, 0, -0.5).
		head.transform.Find("Eyes").SendMessage("LookAt", new Vector3(1, 0, 0));
		Rig.Near(new Vector3(1, 0, -0.5f).normalized, pivot.transform.forward);
		r2.go = r2.reverse = true;
		float t0 = Time.time;
		scene.Run(3.5f);
		float t = Time.time;
		Rig.Near(new Vector3(5 + Mathf.Sin(t * 2), 0, 0), sway.transform.position);
		Rig.Near(new Vector3(-2 * t, 1, 0), rail.transform.position, 0.01f);
		Rig.Near(new Vector3(0, 0, 2 * (t - t0)), rail2.transform.position, 0.01f);
		// feedaxis is expected to copy the rail's world x into the material's "_Prof" float
		// exactly.
		Assert.Equal(rail.transform.position.x, rail.GetComponent<Renderer>().sharedMaterial.GetFloat("_Prof"));
		// two straights of 2 and a quarter circle of radius 1 at 2 units/s: the walker ends the last straight
		Rig.Near(new Vector3(3, 0, 4), walker.transform.position, 0.05f);
		Rig.Near(new Vector3(1, 0, 0), walker.transform.forward);
		// The line's x scale is expected to equal half of the path length, 4 + PI/2, which comes
		// to about 2.785.
		Assert.Equal((4 + Mathf.PI / 2) / 2, line.transform.localScale.x, 3);
		Assert.Contains("overtime from curve", scene.Output);
		// 90 degrees times speed 2 is 180 degrees, or PI radians, a second, so forward is (sin(PI
		// t), 0, cos(PI t)).
		Rig.Near(new Vector3(Mathf.Sin(t * Mathf.PI), 0, Mathf.Cos(t * Mathf.PI)), spin.transform.forward, 0.01f);
		// ScrollUV is expected to move the offset's y at 0.2 a second, checked to three decimals.
		Assert.Equal(0.2f * t, scroll.GetComponent<Renderer>().material.mainTextureOffset.y, 3);
		Assert.DoesNotContain("Error", scene.Output);
	}
}
