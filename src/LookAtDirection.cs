/*
 * Turns pivoteur toward a point built from a 2D input on the parent's right and up axes. The point
 * is pulled dampen units back along the parent's forward axis. rotatefix then adds an Euler turn,
 * and the point is drawn as a gizmo.
 */
using UnityEngine;

[System.Serializable]
public class LookAtDirection : MonoBehaviour {
	
	public Transform pivoteur;
	public float dampen = 0.5f;
	public Vector3 tgtfix = new Vector3(0,0,1);
	public Vector3 rotatefix = new Vector3(0,0,1);
	public bool showHideGizmos = true;
	
	private Vector3 tgtpos = new Vector3(0,0,0);
	
	public virtual void OnDrawGizmos () {
		if(showHideGizmos){
			Gizmos.color = new Color(0.8f,0.1f,0.4f,0.4f);
			Gizmos.DrawSphere(tgtpos,0.15f);
		}
	}
	
	public virtual void Start () {}
	
	public virtual void LookAt (Vector3 VecIn) {
		// For VecIn (1,0) and dampen 0.5 this is parent.right − 0.5 × parent.forward.
		Vector3 newdir = transform.parent.right* VecIn.x + transform.parent.up* VecIn.y + transform.parent.forward* -dampen;
		tgtpos = transform.parent.position + newdir;
		pivoteur.LookAt(tgtpos ,transform.parent.up  );
		pivoteur.Rotate(rotatefix.x,rotatefix.y,rotatefix.z);
	}
	
	public virtual void Update () {}
}
