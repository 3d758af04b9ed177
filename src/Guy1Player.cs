/*
 * Drives one character's legacy Animation clips and sounds: a sign raise and lower, plus honk and
 * eat actions whose sounds are timed by coroutines. muteroutine is set while the sign is up and
 * cleared by HideSign or DefaultPose, and it blocks honk, eat and their delayed sounds. With
 * debugAnim on, each Click steps switchanim through six states. The resulting flag lets only one
 * click through per half second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Guy1Player : MonoBehaviour {
	public  bool debugAnim = false;
	//SFX
	public AudioClip smllsignsound;
	public AudioClip pouicsound;
	public AudioClip crispsound;

	private Animation anim;
	
	private AudioSource source;
	
	private int  switchtick ;
	
	private bool  resulting = false;
	
	private bool muteroutine = false;
	
	public virtual void Awake () {
		source = GetComponent<AudioSource>();
	}
	
	public virtual void Start () {
		anim = GetComponent<Animation>();
		// ClampForever holds the last frame when a clip ends, so a held pose stays until reversed
		// playback lowers it. The loop clip ping-pongs instead.
		anim["ShowSign"].wrapMode = WrapMode.ClampForever ;
		anim["eat"].wrapMode = WrapMode.ClampForever ;
		anim["klaxonne"].wrapMode = WrapMode.ClampForever ;
		anim["klaxonneshort"].wrapMode = WrapMode.ClampForever ;
		anim["klaxonneloop"].wrapMode = WrapMode.PingPong ;
	}
	
	public virtual void DefaultPose () {
		anim.Stop();
		// Playing ShowSign backwards from 0.01 reaches the lowered-sign pose almost at once.
		anim["ShowSign"].normalizedTime = 0.01f;
		anim["ShowSign"].speed = -1;
		anim.Play("ShowSign");
		muteroutine = false;
	}

	public virtual void ShowSmllSign(){
		// Cancels a pending HideSign so it cannot clear muteroutine while this new sign is up.
		StopAllCoroutines();
		resulting = false;
		muteroutine = true;
		anim["ShowSign"].normalizedTime = 0;
		anim["ShowSign"].speed = 1;
		source.PlayOneShot(smllsignsound );
		anim.Play("ShowSign");
	}
	
	public virtual  IEnumerator  HideSign () {
		anim["ShowSign"].normalizedTime = 0.95f;
		anim["ShowSign"].speed = -1;
		anim.Play("ShowSign");
		yield return  new  WaitForSeconds (1);
		anim["ShowSign"].speed = 1;
		muteroutine = false;
	}
	
	public virtual IEnumerator PlayHonk () {
		// Starts only when no clip is playing, so it never cuts into another action. The 0.7 s
		// wait lines the sound up with the clip.
		if(!anim.isPlaying && !debugAnim && !muteroutine){
			anim.Play("klaxonne");
			yield return  new  WaitForSeconds (0.7f);
			// Checked again after the wait, so a sign raised in the meantime silences the honk.
			if(!muteroutine)source.PlayOneShot(pouicsound );
		}

	}
	
	public virtual IEnumerator  PlayEat () {
		
		if(!anim.isPlaying && !debugAnim && !muteroutine){
			anim.Play("eat");
			yield return  new  WaitForSeconds (0.7f);
			if(!muteroutine)source.PlayOneShot(crispsound );
		}
	}
	
	
	//Required//////////////////////////
	public virtual void Activate () {
	}

	
	public virtual void Deactivate () {
	}
	
	public virtual IEnumerator Click () {
		// Acts as a reentry guard: a Click started within 0.5 s of the previous one exits at once.
		if(resulting == true)yield break;
		resulting = true;
		
		if(debugAnim){
			switchanim(switchtick);
			switchtick  +=  1;
			
		}
		yield return  new  WaitForSeconds (0.5f);
		resulting = false;
	}
	
	public virtual void switchanim ( int  number  )   {
	// For example, switchtick 7 gives 7 % 6 = 1, which is the small sign. Because switchtick
	// starts at 0, the first click plays eat.
	int animnum = Mathf.FloorToInt( number % 6);
		switch (animnum) {
		case  5 : 
			anim.Play("klaxonneloop");
			break;
		case  4 :
		  anim.Play("Defaultpose");
		  break;
		  case  3 :
		anim.Play("klaxonne");
		
			break;
		case  2 :
		StartCoroutine(HideSign());
			break;
		case  1 :
		ShowSmllSign();
		
			break;
		case  0 : 
		anim.Play("eat");
		break;
		default :
		 anim.Play("eat");
			break;

		}

	print("played anim " + ( number %6) );
	
	}




	public virtual void Update () {
	}
	
	public virtual void Main () {
	}
}
