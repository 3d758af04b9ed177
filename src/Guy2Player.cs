/*
 * Drives a second character's Animation clips: a sleep pose, a scratch, and single and double flag
 * waves that fall into ping-pong loops. A plane action plays the AudioSource's own clip half a
 * second in, then queues the sleep pose. With debugAnim on, Click runs switchanim as a coroutine,
 * stepping through six states from switchtick 2. The resulting flag lets only one click through
 * per half second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Guy2Player : MonoBehaviour {
	public  bool debugAnim = false;
	
	private Animation anim;
	
	private  int  switchtick  =  2 ;
	
	private bool  resulting = false;
	
	private AudioSource source;
	
	public virtual void Awake () {
		source = GetComponent<AudioSource>();
	}
	
	public virtual void Start () {
		anim = GetComponent<Animation>();
		anim["DodoPose"].wrapMode = WrapMode.ClampForever  ;
		anim["Avion"].wrapMode = WrapMode.ClampForever  ;
		anim["Gratte"].wrapMode = WrapMode.ClampForever  ;
		anim["Drapeau"].wrapMode = WrapMode.ClampForever ;
		anim["DrapeauLoop"].wrapMode = WrapMode.PingPong ;
		anim["Drapeaudouble"].wrapMode = WrapMode.ClampForever ;
		anim["DrapeaudoubleLoop"].wrapMode = WrapMode.PingPong ;
	}
	
	public virtual void PlayDrapeau () {
		// PlayQueued waits for the current clip to finish before the flag starts, whereas
		// PlayDrapeauDouble cuts in with Play.
		anim.PlayQueued("Drapeau");
		anim.PlayQueued("DrapeauLoop");
	}
	public virtual void PlayDrapeauDouble () {
		anim.Play("Drapeaudouble");
		anim.PlayQueued("DrapeaudoubleLoop");
	}
	
	
	public virtual void DefaultPose () {
		anim.Stop();
		
		// Playing DodoPose backwards from 0.01 reaches its first frame almost at once.
		anim["DodoPose"].normalizedTime = 0.01f;
		anim["DodoPose"].speed = -1;
		anim.Play("DodoPose");
	}
	
	public virtual void PlayGratte () {
		if(!anim.isPlaying && !debugAnim)anim.Play("Gratte");
	}
	
	public virtual void PlayAvion () {
		if(!debugAnim){
			anim.Play("Avion");
			// Plays the clip assigned to the AudioSource after 0.5 s, so the sound lags the start
			// of Avion.
			source.PlayDelayed(0.5f);
			anim.PlayQueued("DodoPose");
		}
	}
	
	
	//Required//////////////////////////
	public virtual void Activate () {
	}
	
	
	public virtual void Deactivate () {
	}
	
	public virtual IEnumerator Click () {
		if(resulting == true)yield break;
		resulting = true;
		
		if(debugAnim){
			// switchanim waits inside case 4, so it has to run as a coroutine. The first click
			// shows state 2 because switchtick starts at 2.
			StartCoroutine(switchanim(switchtick));
			switchtick  +=  1;
			
		}
		yield return  new  WaitForSeconds (0.5f);
		resulting = false;
	}
	
	public virtual IEnumerator switchanim ( int number ) {
		int animnum = Mathf.FloorToInt( number % 6 );
		switch (animnum) {
		case 5 : 
			anim.Stop();
			anim.Play("Drapeaudouble");
			anim.PlayQueued("DrapeaudoubleLoop");
			break;
		case 4 :
		  anim.Stop();
		  // Running Drapeau backwards from 40% for 0.7 s lowers the flag. Speed is then reset so
		  // later forward Drapeau plays are not reversed.
		  anim["Drapeau"].normalizedTime = 0.4f;
		  anim["Drapeau"].speed = -1;
		  anim.Play("Drapeau");
		  yield return  new  WaitForSeconds (0.7f);
		  anim["Drapeau"].speed = 1;
		  break;
		  case 3 :
		  anim.Stop();
		anim.Play("Drapeau");
		anim.PlayQueued("DrapeauLoop");
			break;
		case 2 :
		anim.Play("Gratte");
			break;
		case 1 :
		anim.Play("DodoPose");
			break;
		case 0 : 
		anim.Stop();
		anim.Play("DodoPose");
		break;
		default : 
		anim.Play("DodoPose");
			break;
   
		} 
		print("played anim " +  ( number %6 ) );
	}
	public virtual void Update () {
	}
	
	public virtual void Main () {
	}
}
