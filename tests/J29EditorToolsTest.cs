// J29: editor tools; their OnValidate passes run as the scene loads, GridEditor's click acts in play.
using System.Linq;
using UnityEngine;
using Xunit;

public class J29EditorToolsTest
{
	/// <summary>
	/// The preset transform is turned to face the target, so its forward axis carries the direction
	/// that the camera or light should copy.
	/// </summary>
	static Transform Preset(string name, Vector3 pos, Vector3 target)
	{
		Transform t = new GameObject(name).transform;
		t.position = pos;
		t.LookAt(target);
		return t;
	}

	[Fact]
	public void J29()
	{
		Transform cam = null, light = null, view = null, sun = null; GameObject support = null, panel = null; GameArrayGizmo grid = null; MeshM2E m2e = null;
		var scene = new TestScene(() =>
		{
			cam = Rig.Cam(Vector3.zero, Vector3.forward).transform;
			light = new GameObject("Light").transform;
			view = Preset("GridView", new Vector3(1.5f, 6, -3), new Vector3(1.5f, 0, 1.5f));
			sun = Preset("GridSun", Vector3.zero, new Vector3(1, -2, 1));
			mn presets = new GameObject("Presets").AddComponent<mn>();
			presets.thecam = cam; presets.thelight = light; presets.syncLight = true; presets.aligntopoint = 1;
			presets.aligntransforms = new[] { Preset("MenuView", new Vector3(0, 1, -5), Vector3.zero), view };
			presets.lightdirs = new[] { light, sun };
			// MeshAttach merges the mesh of meshFromObj, placed where that object is
			support = new GameObject("Support");
			MeshAttach attach = support.AddComponent<MeshAttach>();
			support.GetComponent<MeshFilter>().sharedMesh = Make.Quad();
			GameObject extra = new GameObject("Extra", typeof(MeshFilter));
			extra.GetComponent<MeshFilter>().sharedMesh = Make.Quad();
			// Extra is moved 3 along z, so its vertices in the merged mesh are expected shifted by
			// that much.
			extra.transform.position = new Vector3(0, 0, 3);
			attach.meshFromObj = extra.transform;
			attach.attachIt = true;
			Rig.Rec rec = new GameObject("GameMNGR").AddComponent<Rig.Rec>();
			grid = Rig.Grid(rec.transform, rec);
			GameObject editor = new GameObject("GridEditor");
			editor.transform.SetParent(grid.transform, false);
			editor.transform.localPosition = new Vector3(1.575f, 0, 1.575f);
			// The collider is 3.15 square, nine blocks of 0.35, centred at 1.575, so it covers the
			// grid from 0 to 3.15 on x and z.
			editor.AddComponent<BoxCollider>().size = new Vector3(3.15f, 0.02f, 3.15f);
			editor.AddComponent<GridEditor>().blocksize = 0.35f;
			// clamps: defaultindex into cycle, checkpose into the poses
			panel = new GameObject("Panel", typeof(MeshRenderer), typeof(AudioSource));
			panel.GetComponent<Renderer>().sharedMaterial = Make.Mat("panel", Color.white);
			panel.AddComponent<OffsetOnClick>();
			SmallPanelSwitch sw = panel.AddComponent<SmallPanelSwitch>();
			sw.cycle = new[] { 3, 1, 2 }; sw.defaultindex = 7;
			m2e = J24PoseMeshesTest.Poser<MeshM2E>("M2E", p => { p.submeshes = new[] { 0, 2, 4 }; p.checkpose = 9; });
		});
		Rig.Near(view.position, cam.position);
		Rig.Near(view.forward, cam.forward);
		Rig.Near(sun.forward, light.forward);
		Mesh merged = support.GetComponent<MeshFilter>().sharedMesh;
		// Eight vertices are two four-vertex quads: the support's own and the one merged from
		// Extra.
		Assert.Equal(8, merged.vertexCount);
		Rig.Near(new Vector3(1, 0, 4), merged.vertices[7]);
		// attachIt is expected to be cleared once the merge has run, so the merge is not repeated
		// on the next validation.
		Assert.False(support.GetComponent<MeshAttach>().attachIt);
		Assert.Contains("cloned", scene.Output);
		// defaultindex 7 is past the three-entry cycle and is expected clamped to 2, its last
		// index.
		Assert.Equal(2, panel.GetComponent<SmallPanelSwitch>().defaultindex);
		Assert.Equal(2, m2e.checkpose);
		// lane 2, column 3 is cell 21: a click paints it in the turn's colour, a second click clears it
		Color[] Tile() { return grid.tiles.GetComponent<MeshFilter>().sharedMesh.colors.Skip(21 * 4).Take(4).ToArray(); }
		// The point lies at 2.5 and 3.5 blocks of 0.35, the centre of lane 2 and column 3; with
		// nine cells per lane that is 2 × 9 + 3 = 21.
		Rig.Point(new Vector3(2.5f * 0.35f, 0.01f, 3.5f * 0.35f));
		Host.PressMouse();
		scene.Run(0.02f);
		Assert.All(Tile(), c => Assert.True(c.r == 1 && c.g == 0 && c.b == 0));
		Host.PressMouse();
		scene.Run(0.02f);
		Assert.All(Tile(), c => Assert.Equal(Color.white, c));
		Assert.DoesNotContain("Error", scene.Output);
	}
}
