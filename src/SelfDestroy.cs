using UnityEngine;
public class SelfDestroy : MonoBehaviour {
	public float sfDelay=1.5f;
	//--------------------------------------------------------------------------------      	
	/// <summary> {SelfDestroy}.Start[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Start () {
		Destroy(gameObject, sfDelay);
	}
	/// <summary> {SelfDestroy}.Update[MonoBehaviour] - Occurs every frame </summary>
	public void Update () {
	}
}
