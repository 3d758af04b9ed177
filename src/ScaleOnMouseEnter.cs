using UnityEngine;
using System.Collections;
public class ScaleOnMouseEnter : MonoBehaviour {
	public float scaleAmount = 0.1f;
	public float speed = 10.0f;
	public float end = 1.0f;
	private Vector3 oriscale = Vector3.one;
	private bool bouncing=false;
	//--------------------------------------------------------------------------------      	
	/// <summary> {ScaleOnMouseEnter}.Start[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Start () {
		oriscale = transform.localScale;
	}
	/// <summary> {ScaleOnMouseEnter}.OnMouseEnter[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void OnMouseEnter () {
		StartCoroutine(bounceScale());
	}
	public IEnumerator bounceScale () {
		if (bouncing) {
			bouncing = false; // stops the current instance.
			yield return null;
			yield return null;
		}
		bouncing = true;
		float tick = 0.0f;
		float dampen = 1.0f;
		while(tick < end) {
			if (!bouncing) yield break;
			float progress = tick/end;
			dampen = 1-progress;
			float anim = Mathf.Sin(tick*speed);
			transform.localScale = oriscale * (1 + scaleAmount * anim * dampen);
			tick += Time.deltaTime;
			yield return null;
		}

		transform.localScale = oriscale;
		bouncing = false;
	}
	/// <summary> {ScaleOnMouseEnter}.Update[MonoBehaviour] - Occurs every frame </summary>
	public void Update () {
	}
}
