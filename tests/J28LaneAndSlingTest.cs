// J28: the old lane and sling controls under the launch pad, driven by MouseMGMT's hover and clicks.
using System.Linq;
using UnityEngine;
using Xunit;

public class J28LaneAndSlingTest
{
	[Fact]
	public void J28()
	{
		Rig.Rec rec = null; GameObject lane = null, obj = null, sling = null;
		var scene = new TestScene(() =>
		{
			// The camera looks down from above and behind the pad at x 1.4, so pointer positions
			// on the pad's strips hit their box colliders.
			Rig.Cam(new Vector3(1.4f, 6, -9), new Vector3(1.4f, 0, -3)).AddComponent<MouseMGMT>().sono = Camera.main.transform;
			rec = new GameObject("GameMNGR").AddComponent<Rig.Rec>();
			GameArrayGizmo grid = Rig.Grid(rec.transform, rec);
			GameObject prefabs = Make.Obj("Prefabs", null, new Vector3(0, -20, 0));
			// The prefab holder is inactive, so the stone under it stays dormant until LoadStone
			// clones it.
			prefabs.SetActive(false);
			GameObject stone = new GameObject("Stone");
			stone.transform.SetParent(prefabs.transform, false);
			stone.AddComponent<SphereCollider>().radius = 0.15f;
			stone.AddComponent<AudioSource>();
			stone.AddComponent<Pierre2>();
			GameObject pad = Make.Obj("LaunchPad", rec.transform, Vector3.zero);
			pad.AddComponent<MeshRenderer>().sharedMaterial = Make.Mat("pad", Color.white);
			pad.AddComponent<AudioSource>();
			LpadMGMT lpad = pad.AddComponent<LpadMGMT>();
			lpad.LpadObj = pad; lpad.pierres = new[] { stone.transform }; lpad.grid = grid.transform;
			lpad.coucou = lpad.flipchartMNGR = lpad.launchButton = rec.transform;
			lpad.gridColors = grid.gridColors;
			lpad.defaultStonePos = new Vector3(1.575f, 0, -5);
			lpad.minPow = 2; lpad.throwPow = 2;
			lane = Make.Obj("Lane3", pad.transform, new Vector3(0.875f, 0, -3));
			lane.AddComponent<LaneClick>();
			obj = Make.Obj("Lane6", pad.transform, new Vector3(1.925f, 0, -3));
			obj.AddComponent<ObjClick>();
			foreach (GameObject l in new[] { lane, obj })
			{
				l.layer = 8;
				// Each strip gets a thin box 0.35 wide and 4 long along z, the area the pointer
				// can hover or click.
				l.AddComponent<BoxCollider>().size = new Vector3(0.35f, 0.1f, 4);
			}
			sling = Make.Obj("Sling", pad.transform, Vector3.zero);
			lane.GetComponent<LaneClick>().slingObject = obj.GetComponent<ObjClick>().slingObject = sling.transform;
			sling.AddComponent<SlingShot>();
		});
		GameObject pad = GameObject.Find("LaunchPad");
		pad.SendMessage("LoadStone", 2);
		// The loaded stone is found by the clone name the engine gives it.
		Transform stone = GameObject.Find("Stone(Clone)").transform;
		// over lane 3 outside the launch phase: nothing moves; the phase starts: sling and stone come to that lane
		Rig.Point(lane.transform.position);
		scene.Run(0.05f);
		// Outside the launch phase the stone is expected to stay at defaultStonePos, raised to y
		// 0.002.
		Rig.Near(new Vector3(1.575f, 0.002f, -5), stone.position);
		pad.BroadcastMessage("SwitchLaunchPhase", true);
		Rig.Near(new Vector3(0.875f, 0, -5.5f), stone.position);
		Rig.Near(new Vector3(0.875f, 0.05f, -4.52f), sling.transform.position);
		// the launch phase ending leaves the stone where it is
		pad.GetComponent<LpadMGMT>().PlacePlayStone(new Vector3(0.875f, 0, -5));
		pad.BroadcastMessage("SwitchLaunchPhase", false);
		Rig.Near(new Vector3(0.875f, 0, -5), stone.position);
		// over lane 6 (ObjClick): there at once; a click launches the stone with the sling's power
		Rig.Point(obj.transform.position);
		scene.Run(0.05f);
		Rig.Near(new Vector3(1.925f, 0, -5.5f), stone.position);
		Rig.Near(new Vector3(1.925f, 0, -5), sling.transform.position);
		Host.PressMouse();
		scene.Run(0.02f);
		float power = sling.transform.localScale.z / 4;
		scene.Run(0.5f);
		Assert.Equal(power, sling.transform.localScale.z / 4);
		scene.Run(2f);
		// The expected travel is power times 2 plus 2, floored to hundredths: for power 0.5 that
		// is 3.00, so the stone should stop at z -2.5.
		float length = Mathf.Floor((power * 2 + 2) * 100) * 0.01f;
		Rig.Near(new Vector3(1.925f, 0, -5.5f + length), stone.position);
		Assert.Equal(new[] { "LightOn 0", "StoneHasLaunched", "CuckblockNewTgt", "QueueTarget" }, rec.got.Take(4));
		// The messages after the first four are sorted before comparing, so only their counts
		// matter and not their order.
		Assert.Equal(new[] { "ImDone", "ImDone", "RYouDone" }, rec.got.Skip(4).OrderBy(m => m));
		Assert.DoesNotContain("Error", scene.Output);
	}
}
