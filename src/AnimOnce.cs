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
		string clipname = anim.clip.name;
		anim[clipname].wrapMode = WrapMode.Once;
		anim[clipname].normalizedTime = 0;
		anim.Play(clipname);
	}
}
