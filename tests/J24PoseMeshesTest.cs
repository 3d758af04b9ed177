// J24: pose meshes, one mesh holding three poses back to back (vertices 0-1, 2-3, 4-5).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class J24PoseMeshesTest
{
	/// <summary>Six vertices, all off the origin; z and red rise at each pose's first vertex (the separators).</summary>
	public static T Poser<T>(string name, Action<T> set) where T : Component
	{
		var go = new GameObject(name);
		var m = new Mesh();
		m.vertices = Enumerable.Range(0, 6).Select(i => new Vector3(1, i + 1, i / 2)).ToArray();
		m.colors = Enumerable.Range(0, 6).Select(i => new Color(i / 2 * 0.5f, 0, 0)).ToArray();
		go.AddComponent<MeshFilter>().sharedMesh = m;
		T t = go.AddComponent<T>();
		set(t);
		return t;
	}

	/// <summary>Which vertices show (1) or sit at the origin (0).</summary>
	public static string Shown(Component c)
	{
		return string.Concat(c.GetComponent<MeshFilter>().sharedMesh.vertices.Select(v => v.x != 0 ? '1' : '0'));
	}

	/// <summary>Whether the call returns within five seconds.</summary>
	static bool Ends(Action call)
	{
		var t = new System.Threading.Thread(() => call()) { IsBackground = true };
		t.Start();
		return t.Join(5000);
	}

	[Fact]
	public void J24()
	{
		MeshPoserNew pn = null; MeshPoser po = null; MeshPoserold old = null; MeshAnim an = null; MeshM2E m2e = null;
		var scene = new TestScene(() =>
		{
			pn = Poser<MeshPoserNew>("New", p => { p.poses = new[] { "0", "1,2", "x", "2,1,0,2,1,0" }; p.anims = new[] { "0,1,1,95,3,1", "0,1,1,1", "1" }; p.submeshes = new int[3]; p.maxSubmeshes = 5; p.findSubMeshesBySep = true; });
			po = Poser<MeshPoser>("Poser", p => { p.poses = new[] { "0", "2" }; p.anims = new[] { "0,1,1,1", "1,1" }; p.submeshes = new[] { 0, 2, 4 }; p.startAtPose0 = true; });
			old = Poser<MeshPoserold>("Old", p => { p.poses = new[] { "1,12,0,x" }; p.check = p.refresh = true; });
			an = Poser<MeshAnim>("Anim", p => { p.submeshes = new[] { 0, 2, 4 }; p.checkAnim = true; });
			m2e = Poser<MeshM2E>("M2E", p => { p.submeshes = new int[3]; p.detectSubMeshes = p.looping = true; p.speed = 10; });
		});
		// pose strings to codes (two digits a part, plus ten), separators found by z and by red
		Assert.Equal(new[] { "0", "1,2", "0", "2,1,0,2,1,0" }, pn.poses);
		Assert.Equal(new long[] { 10, 1112, 10, 121110121110 }, pn.posesToInt);
		Assert.Equal(new[] { 0, 2, 4 }, pn.submeshes);
		Assert.Equal(new[] { 0, 2, 4 }, m2e.submeshes);
		pn.ShowPose(1); Assert.Equal("001111", Shown(pn));
		pn.ShowPoseInvert(1); Assert.Equal("110000", Shown(pn));
		pn.AddPose(1); pn.ClearPose(0); Assert.Equal("000111", Shown(pn));
		pn.SendMessage("SwitchPose"); pn.SendMessage("SwitchPose"); Assert.Equal("111000", Shown(pn));
		pn.ShowPose(3); Assert.Equal("111111", Shown(pn));
		// the old poser: numbers in two digits, logged on check, kept as they are by the next pass; refresh zeroes the mesh
		Assert.Equal("01,12", old.poses[0]);
		Assert.Contains("] 12", scene.Output);
		old.OnValidate(); Assert.Equal("01,12", old.poses[0]);
		Assert.Equal("000000", Shown(old));
		// MeshPoser starts at pose 0; SwitchAnim loops the next anim, back to the first after the last
		Assert.Equal("111000", Shown(po));
		po.SendMessage("SwitchAnim"); Assert.Equal("000011", Shown(po));
		po.SendMessage("SwitchAnim"); scene.Run(0.05f); Assert.Equal("111000", Shown(po));
		scene.Run(0.1f); Assert.Equal("000011", Shown(po));
		scene.Run(0.1f); Assert.Equal("111000", Shown(po));
		// MeshAnim steps through every pose each frameTime; M2E picks the pose from the clock
		Assert.Equal("000011", Shown(an));
		scene.Run(0.1f); Assert.Equal("111000", Shown(an));
		int pose = Mathf.FloorToInt(Mathf.Repeat(Time.time * 10, 3));
		Assert.Equal(new[] { "111000", "001110", "000011" }[pose], Shown(m2e));
		// three pairs with a long wait play through; ping-pong comes back inverted; a lone number ends at once
		pn.PlayAnim(0, 3); scene.Run(0.15f); Assert.Equal("001111", Shown(pn));
		scene.Run(9.5f); Assert.Equal("111111", Shown(pn));
		pn.invert = true; pn.PlayAnim(1, 2); scene.Run(0.25f); Assert.Equal("110000", Shown(pn));
		Assert.True(Ends(() => pn.PlayAnim(2, 1)));
		po.anims = new[] { "0,95,1,1,0,1", "1" }; po.OnValidate(); po.PlayAnim(0, 3); scene.Run(9.55f); Assert.Equal("000011", Shown(po));
		Assert.True(Ends(() => po.PlayAnim(1, 0)));
		Assert.DoesNotContain("Error", scene.Output);
	}
}
