using UnityEngine;
public class SlingShot : MonoBehaviour {
	public AnimationCurve SlingCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
	public Color gizmoColor = Color.green;
	public float longueur = 4 ;
	public float speed = 1.5f;
float monscale=1;
	private bool slingpaused=false;
	//--------------------------------------------------------------------------------      	
	/// <summary> {SlingShot}.OnDrawGizmos[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void OnDrawGizmos () {
		}
	/// <summary> {SlingShot}.Start[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Start () {
		SlingCurve.postWrapMode = WrapMode.PingPong;
	}
	public void Clicked () {
		transform.parent.SendMessage("Launch", monscale);
		slingpaused = true;
	}
	public void SwitchSling ( bool mabool) {
		if (!mabool)
			transform.position = Vector3.zero - Vector3.up;
		else
			slingpaused = false;
	}
	/// <summary> {SlingShot}.Update[MonoBehaviour] - Occurs every frame </summary>
	public void Update () {
		if (!slingpaused)
			monscale = SlingCurve.Evaluate(Time.time * speed);
		Vector3 scl = transform.localScale;
		scl.z = longueur * monscale;
		transform.localScale = scl;
}
}
