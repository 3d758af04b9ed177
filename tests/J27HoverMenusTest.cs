// J27: hover menus; MouseMGMT on the main camera activates what the mouse moves over.
using UnityEngine;
using Xunit;

public class J27HoverMenusTest
{
	static GameObject Button(string name, Transform parent, Vector3 pos)
	{
		GameObject go = Make.Obj(name, parent, pos);
		go.AddComponent<BoxCollider>();
		return go;
	}

	static float V(GameObject go) { return go.GetComponent<Renderer>().material.mainTextureOffset.y; }

	[Fact]
	public void J27()
	{
		Rig.Rec rec = null; GameObject b0 = null, b1 = null, sel = null, b2 = null; MeshPoserNew poser = null;
		var scene = new TestScene(() =>
		{
			Rig.Cam(new Vector3(0, 0, -10), Vector3.zero).AddComponent<MouseMGMT>().sono = Camera.main.transform;
			rec = new GameObject("GameMNGR").AddComponent<Rig.Rec>();
			MenuParent menu = new GameObject("Menu").AddComponent<MenuParent>();
			sel = new GameObject("Selector");
			sel.transform.SetParent(menu.transform, false);
			menu.selector = sel.transform;
			b0 = Button("Play", menu.transform, new Vector3(-2, 0, 0));
			b1 = Button("Credits", menu.transform, new Vector3(-2, -2, 0));
			menu.childrenItem = new[] { b0.transform, b1.transform };
			foreach (GameObject b in new[] { b0, b1 })
			{
				b.AddComponent<MeshRenderer>().sharedMaterial = Make.Mat(b.name, Color.white);
				b.AddComponent<OffsettextureOnce>();
				MenuButton mb = b.AddComponent<MenuButton>();
				mb.gameMGMT = rec.transform;
				mb.monNum = b == b0 ? 0 : 1;
				mb.actionType = (byte)(b == b0 ? 1 : 0);
			}
			poser = J24PoseMeshesTest.Poser<MeshPoserNew>("Sign", p => { p.poses = new[] { "0", "1" }; p.anims = new string[0]; p.submeshes = new[] { 0, 2, 4 }; });
			b2 = Button("Social", poser.transform, new Vector3(2, 0, 0));
			b2.AddComponent<AudioSource>();
			MenuButton2 m2 = b2.AddComponent<MenuButton2>();
			m2.showPoseNum = 1; m2.withdefaultpose = true; m2.actionType = 3;
			m2.hoversound = Make.Sound("hover", 1);
		});
		scene.Run(0.15f);
		Assert.Equal(0.1f, V(b0), 3);
		// over Credits: it scrolls up, the selector moves one line, the default item scrolls down
		Rig.Point(b1.transform.position);
		scene.Run(0.05f);
		Assert.Equal(0.1f, V(b1), 3);
		Assert.Equal(-0.1f, V(b0), 3);
		Assert.Equal(0.5f, sel.transform.localPosition.y, 3);
		// off every button: Credits stays up as the new default
		Rig.Point(new Vector3(0, 4, 0));
		scene.Run(0.05f);
		Assert.Contains("defaulted on 1", scene.Output);
		Assert.Equal(0.1f, V(b1), 3);
		// a click on Play starts the game
		Rig.Point(b0.transform.position);
		Host.PressMouse();
		scene.Run(0.05f);
		Assert.Equal(-0.1f, V(b1), 3);
		Assert.Equal(new[] { "GoToGame" }, rec.got);
		// MenuButton2: the hover sound and its pose on the parent; leaving shows the default pose; a click opens its link
		Rig.Point(b2.transform.position);
		scene.Run(0.05f);
		Assert.True(b2.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("001110", J24PoseMeshesTest.Shown(poser));
		Rig.Point(new Vector3(0, 4, 0));
		scene.Run(0.05f);
		Assert.Equal("111000", J24PoseMeshesTest.Shown(poser));
		Rig.Point(b2.transform.position);
		Host.PressMouse();
		scene.Run(0.05f);
		Assert.Contains("OpenURL https://social.example/", scene.Output);
		Assert.DoesNotContain("Error", scene.Output);
	}
}
