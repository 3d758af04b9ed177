/*
 * Drives a third character's Animation clips: a large sign and a small sign, each raised with a
 * sound after a delay, and a drink action whose can sound follows 1.1 s later. isshowing is set
 * when either sign is raised and cleared by HideSign or DefaultPose, and while it is set Drink
 * does nothing. With debugAnim on, Click steps switchanim through five states. The resulting flag
 * limits clicks to one per half second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Guy3Player : MonoBehaviour {
	public  bool debugAnim = false;
	//SFX
	public AudioClip smllsignsound;
	public AudioClip lrgsignsound;
	public AudioClip cansound;
	
	private Animation anim;
	
	private bool  isshowing = false;
	
	private AudioSource source;
	
	private int switchtick;
	private bool resulting;
	
	public virtual void Awake () {
		source = GetComponent<AudioSource>();
	}
	
	public virtual void Start () {
		anim = GetComponent<Animation>();
		anim["drink"].wrapMode = WrapMode.ClampForever  ;
		anim["showsign"].wrapMode = WrapMode.ClampForever  ;
		anim["showsignsmll"].wrapMode = WrapMode.ClampForever  ;
	}
	
	public virtual IEnumerator  ShowSign () {
		isshowing = true;
		anim.Stop();
		anim["showsign"].normalizedTime = 0;
		anim["showsign"].speed = 1;
		anim.Play("showsign");
		// The 0.3 s wait times the large-sign sound to land partway through the raise.
		yield return  new  WaitForSeconds (0.3f);
		source.PlayOneShot(lrgsignsound );
	}
	
	public virtual IEnumerator  HideSign () {
		// Reverses from 0.95 so the sign lowers from near its raised pose. The 1 s wait keeps
		// isshowing set, which blocks Drink until the sign is down.
		anim["showsign"].normalizedTime = 0.95f;
		anim["showsign"].speed = -1;
		anim.Play("showsign");
		yield return  new  WaitForSeconds (1);
		isshowing = false;
	}
	
	
	public virtual IEnumerator  ShowSignSmll () {
		isshowing = true;
		anim["showsignsmll"].normalizedTime = 0;
		anim["showsignsmll"].speed = 1;
		anim.Play("showsignsmll");
		yield return  new  WaitForSeconds (0.6f);
		source.PlayOneShot(smllsignsound );
	}
	
	public virtual void  HideSignSmll () {
		anim["showsignsmll"].normalizedTime = 0.95f;
		anim["showsignsmll"].speed = -1;
		anim.Play("showsignsmll");
	}
	
	public virtual IEnumerator Drink () {
		
		// Skipped while a sign is up or in debug mode. The can sound is timed 1.1 s into the clip.
		if(!isshowing && !debugAnim){
			anim.Play("drink");
			yield return  new  WaitForSeconds (1.1f);
			source.PlayOneShot(cansound );
		}
	}
	
	public virtual void DefaultPose () {
		anim.Stop();
		
		anim["showsign"].normalizedTime = 0.01f;
		anim["showsign"].speed = -1;
		anim.Play("showsign");
		// Clearing isshowing here lets Drink run again after a reset.
		isshowing = false;
	}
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
	// Steps through a cycle of five. For example, switchtick 8 gives 8 % 5 = 3, which lowers the
	// small sign. Because switchtick starts at 0, the first click plays the large sign.
	int animnum = Mathf.FloorToInt( number % 5 );
		switch (animnum) {
		case 4 : 
			anim.Play("drink");
			break;
		case 3 :
		  HideSignSmll();
		  break;
		  case 2 :
		anim.Play("showsignsmll");
		
			break;
		case 1 :
		StartCoroutine(HideSign());
		
			break;
		case 0 : 
		anim.Play("showsign");
		break;
		default :
		 anim.Play("showsign");
			break;
   
		}
	 
	print("played anim " +  (number %5) );
	}
	public virtual void Update () {
	}
	
	public virtual void Main () {
	}
}
