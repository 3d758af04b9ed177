using UnityEngine;
using System.Collections;
public class SoundOnMouseEnter : MonoBehaviour {
	public AudioClip MEsound;
	private AudioSource source;
	//--------------------------------------------------------------------------------      	
	/// <summary> {SoundOnMouseEnter}.Start[MonoBehaviour] - This function is called therefore it must exist </summary>
	public IEnumerator Start () {
		yield return null;
		yield return null;
		source = GetComponent<AudioSource>();
	}
	/// <summary> {SoundOnMouseEnter}.OnMouseEnter[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void OnMouseEnter () {
		if (!(source==null))
			source.PlayOneShot(MEsound, 1.0f);
	}
	/// <summary> {SoundOnMouseEnter}.Update[MonoBehaviour] - Occurs every frame </summary>
	public void Update () {
	}
}
