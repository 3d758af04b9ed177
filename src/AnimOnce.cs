/*
 * Restarts the object's legacy animation from its start and sets its default clip to play once.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
[System.Serializable]
public class AnimOnce : MonoBehaviour
{
	private Animation anim;
	
	public virtual void Awake()
	{
		anim = GetComponent<Animation>();
	}
	
	public virtual void PlayOnce()
	{
		anim.Stop();
		anim.Play();
		anim[anim.clip.name].wrapMode = WrapMode.Once;
	}
}
