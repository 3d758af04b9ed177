using UnityEngine;
public class SoundOnClick : MonoBehaviour {
	private AudioSource source;
	//--------------------------------------------------------------------------------      	
	/// <summary> {SoundOnClick}.Start[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Start () {
		source = GetComponent<AudioSource>();
	}
	public void Click () {
		source.Play();
	}
	/// <summary> {SoundOnClick}.Update[MonoBehaviour] - Occurs every frame </summary>
	public void Update () {
	}
}
