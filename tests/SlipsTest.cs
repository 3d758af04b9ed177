// The six slips mended in src/, each through the path that showed it.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SlipsTest
{
	/// <summary>
	/// Each object gets its own white material, so texture offsets checked later belong to that
	/// object alone.
	/// </summary>
	static GameObject Shown(string name)
	{
		var go = new GameObject(name, typeof(MeshRenderer));
		go.GetComponent<Renderer>().sharedMaterial = Make.Mat(name, Color.white);
		return go;
	}

	[Fact]
	public void OffsetOnClickSlideWrapsBackOnOwnMaterial()
	{
		GameObject note = null;
		new TestScene(() =>
		{
			note = Shown("Note");
			OffsetOnClick o = note.AddComponent<OffsetOnClick>();
			// Offset, sound and shared-material modes are switched off, so each click only slides
			// the texture on the renderer's own material.
			o.offsetOnClick = o.soundOnClick = o.sharedMaterial = false;
			o.slideOnClick = true;
			o.fixedSlide = new Vector2(0.25f, 0);
		});
		for (int i = 0; i < 4; i++) note.SendMessage("Click");
		Assert.Equal(0, note.GetComponent<Renderer>().material.mainTextureOffset.x, 3);
	}

	[Fact]
	public void MeshPoserNewOnceStepsPoseAndDuration()
	{
		MeshPoserNew p = null;
		var scene = new TestScene(() => p = J24PoseMeshesTest.Poser<MeshPoserNew>("Poser", m => { m.poses = new[] { "0", "1" }; m.anims = new[] { "0,2,1,2" }; m.submeshes = new[] { 0, 2, 4 }; }));
		p.PlayAnim(0, 3);
		scene.Run(0.25f);
		Assert.Equal("001110", J24PoseMeshesTest.Shown(p));
		Assert.DoesNotContain("Error", scene.Output);
	}

	[Fact]
	public void NoticeDecoWinShowsTheDecoPin()
	{
		NoticeMNGR n = null;
		new TestScene(() =>
		{
			n = new GameObject("Notice").AddComponent<NoticeMNGR>();
			// Every public GameObject field of the notice manager gets a fresh object carrying a
			// Text, so the broadcast finds a target for each.
			foreach (var f in typeof(NoticeMNGR).GetFields().Where(f => f.FieldType == typeof(GameObject)))
				f.SetValue(n, Shown(f.Name).AddComponent<Text>().gameObject);
		});
		n.BroadcastMessage("ReadyDecoWinNotice");
		Assert.True(n.pinDeco.activeSelf);
		Assert.False(n.pinOk.activeSelf);
	}

	[Fact]
	public void PBoardOffsetTakesScaleXForColumnsAndScaleYForRows()
	{
		GameObject hold = null;
		new TestScene(() =>
		{
			hold = Shown("PageHold");
			PBoardMGMT b = new GameObject("Flipchart").AddComponent<PBoardMGMT>();
			b.pagehold = hold.transform;
			b.URows = 2; b.VColumns = 3;
		});
		Vector2 offset = hold.GetComponent<Renderer>().sharedMaterial.mainTextureOffset;
		Rig.Near(new Vector3(2 / 3f, 1, 0), new Vector3(offset.x, offset.y, 0));
	}

	[Fact]
	public void MeshAttachPlacesMesh2AttachWithItsOwnMatrix()
	{
		GameObject support = null;
		new TestScene(() =>
		{
			support = new GameObject("Support");
			// The support sits at x 1 and the part at x 5; the merged mesh is in the support's own
			// space, so the part's vertices are expected 4 along x.
			support.transform.position = new Vector3(1, 0, 0);
			MeshAttach a = support.AddComponent<MeshAttach>();
			support.GetComponent<MeshFilter>().sharedMesh = Make.Quad();
			GameObject part = new GameObject("Part", typeof(MeshFilter));
			part.GetComponent<MeshFilter>().sharedMesh = Make.Quad();
			part.transform.position = new Vector3(5, 0, 0);
			a.mesh2Attach = part.GetComponent<MeshFilter>();
			a.attachIt = true;
		});
		// the merged mesh is in the support's own space: its quad stays, the part sits 4 along from it
		Rig.Near(new Vector3(1, 0, 0), support.GetComponent<MeshFilter>().sharedMesh.vertices[1]);
		// Vertex 4 is the first vertex of the attached part's quad, which follows the support's
		// four.
		Rig.Near(new Vector3(4, 0, 0), support.GetComponent<MeshFilter>().sharedMesh.vertices[4]);
	}

	[Fact]
	public void WiggleLeavesTheSwayAmplitudeAlone()
	{
		wiggleSin w = null;
		var scene = new TestScene(() =>
		{
			w = new GameObject("Poster").AddComponent<wiggleSin>();
			// Automatic animation is off and the test wiggle is on, so the run of 1.2 s drives the
			// wiggle path alone.
			w.autoAnim = false; w.testwiggle = true;
			w.rotMove = new Vector3(0, 0.1f, 0);
		});
		scene.Run(1.2f);
		// After the run, rotMove is expected still at its set sway of 0.1 on y, within 1e-5.
		Rig.Near(new Vector3(0, 0.1f, 0), w.rotMove, 1e-5f);
	}
}
