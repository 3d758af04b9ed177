using UnityEngine;
public class RailATC : MonoBehaviour {
	public float speed = 1.0f;
	public bool local = false;
	public Vector3 direction = Vector3.right; // Direction, in local axes when local is set
	public bool go = false;
	public bool reverse = false;
	public bool resetOriPos = false;
	private float sens = 1;
	private Vector3 oriPos = Vector3.zero;
	//--------------------------------------------------------------------------------      	
	/// <summary> {RailATC}.OnValidate[MonoBehaviour] - Editor script helper </summary>
	public void OnValidate () {
		if (reverse)
			sens = -1;
		else
			sens = 1;
	}
	/// <summary> {RailATC}.Start[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Start () {
		 oriPos = transform.position;
	}
	/// <summary> {RailATC}.Update[MonoBehaviour] - Occurs every frame </summary>
	public void Update () {
		if (resetOriPos) {
			transform.position = oriPos;
			resetOriPos = false;
		}
		sens = reverse ? -1 : 1;
		if (go)
			if (!local)
				transform.Translate(direction * Time.deltaTime * speed * sens, Space.World);
			else
				transform.Translate((direction.x * transform.right + direction.y * transform.up + direction.z * transform.forward) * Time.deltaTime * speed * sens, Space.World);
	}
}
