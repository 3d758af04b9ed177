/*
 * Marks this lane as the selected one and, during the launch phase, sets up the shot on it. Setup
 * moves the sling object near the lane, turns it on and asks the parent to place a stone at the
 * lane position plus stonePos. Both Activate and SwitchLaunchPhase run this setup, so it happens
 * whichever flag becomes true last.
 */
using UnityEngine;

[System.Serializable]
public class LaneClick : MonoBehaviour {
	
	public Color gizmoColor = Color.grey;
	public float longueur = 4;
	public Vector3 stonePos = new Vector3(0,0,-2.5f);
	public Transform slingObject;
	bool launchphase;
	bool imactive;
	
	public virtual void Deactivate () {
		imactive = false;
		gizmoColor = Color.grey;
	}
	
	public virtual void Activate () {
		gizmoColor = new Color(0.8f,0,0.3f,0.5f);
		if(launchphase){
			// The sling sits 0.38 × longueur back along world -z and 0.05 up; with longueur 4 that
			// is 1.52 behind the lane centre.
			slingObject.position = transform.position + Vector3.forward*longueur*-0.38f + Vector3.up*0.05f;
			slingObject.SendMessage("SwitchSling",true);
			transform.parent.SendMessage("PlacePlayStone",transform.position+stonePos);
		}
		imactive = true;
	}
	
	public virtual void SwitchLaunchPhase (bool on) {
		launchphase = on;
		if(imactive&&on){
		transform.parent.SendMessage("PlacePlayStone",transform.position+stonePos);
		slingObject.SendMessage("SwitchSling",true);
		slingObject.position = transform.position + Vector3.forward*longueur*-0.38f + Vector3.up*0.05f;
		}
	}
	
	public virtual void Start () {}
	
	public virtual void Update () {
		// The sling only hears left clicks while this lane is active and the launch phase is on.
		if(imactive&&launchphase&&Input.GetMouseButtonDown(0)){
			slingObject.SendMessage("Clicked");
		}
	}
}
