/*
 * Plays the cuckoo's animation and sound on Coucou and, if the stone given by CuckblockNewTgt
 * moved in z during the last frame, sends it Cuckblocked with its lane and drops it. LateUpdate
 * decides that movement by comparing z with the previous frame. RYouDone pushes each queued stone,
 * pushInterval apart, waits out the total delay, then tells the parent ImDone and the croc
 * RYouDone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Animation))]
[RequireComponent(typeof(AudioSource))]
[System.Serializable]
public class CoucouMGMT : MonoBehaviour
{
	public Transform crocoMNGR;
	public float blocksize = 0.35f;
	public float pushInterval = 0.1f;
	
	private Animation anim;
	private AudioSource source;
	private Transform cuckTarget;
	private float lastZ;
	private bool tgtMoving;
	private List<Transform> queuedStones = new List<Transform>();
	
	
	public virtual void Awake()
	{
		anim = GetComponent<Animation>();
		source = GetComponent<AudioSource>();
	}
	
	public virtual void ResetMNGR()
	{
		StopAllCoroutines();
		cuckTarget = null;
		tgtMoving = false;
		queuedStones.Clear();
	}
	
	public virtual void CuckblockNewTgt(Transform stone)
	{
		cuckTarget = stone;
		lastZ = stone.position.z;
		tgtMoving = false;
	}
	
	public virtual void QueueTarget(Transform stone)
	{
		if (!queuedStones.Contains(stone))
			queuedStones.Add(stone);
	}
	
	public virtual void Coucou()
	{
		anim.Stop();
		anim.Play();
		source.Play();
		
		//only a stone still sliding gets blocked
		if (cuckTarget != null && tgtMoving)
		{
			// With blocksize 0.35, x 1.6 gives floor(4.57) = lane 4.
			int laligne = Mathf.FloorToInt(cuckTarget.position.x / blocksize);
			cuckTarget.SendMessage("Cuckblocked", laligne);
			cuckTarget = null;
			tgtMoving = false;
		}
	}
	
	public virtual IEnumerator RYouDone()
	{
		cuckTarget = null;
		tgtMoving = false;
		
		float delay = 0;
		foreach (Transform stone in queuedStones)
		{
			if (stone != null)
			{
				stone.SendMessage("push", delay);
				delay += pushInterval;
			}
		}
		queuedStones.Clear();
		yield return new WaitForSeconds(delay);
		
		transform.parent.SendMessage("ImDone");
		crocoMNGR.SendMessage("RYouDone");
	}
	
	public virtual void LateUpdate()
	{
		if (cuckTarget != null)
		{
			// A new target counts as still until a later frame shows its z changed.
			tgtMoving = cuckTarget.position.z != lastZ;
			lastZ = cuckTarget.position.z;
		}
	}
}
