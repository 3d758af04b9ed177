/*
 * Coordinates three character scripts, their sign boards, flags and a croco object through idle
 * animation coroutines and timed sign displays. StartIdleRoutines sets cycleidle and launches the
 * drink, gratte, eat and delayed avion loops, which read mute and busy flags that the sign methods
 * also set. Guy3ShowSign steps through miss and close pose indices, while QueueSign hands out
 * tickets so that Guy1SayNice shows signs one at a time. Start must run first because every other
 * method uses the player components it caches.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GuysMGMT : MonoBehaviour
{
	public GameObject guy1;
	public GameObject guy2;
	public GameObject guy3;
	
	public Transform flipchartMNGR;
	
	public Transform panneauGuy1;
	/// <summary>
	/// Highest pose index for default nice signs; countNices wraps to 0 after reaching it.
	/// </summary>
	public int cycleNiceMaxIndx = 8;
	public Transform panneauGuy3;
	/// <summary>
	/// Miss poses use indices 0..cycleMissMaxIndx, and close poses start right after it, so with
	/// the defaults misses are 0..15 and closes are 16..23.
	/// </summary>
	public int cycleMissMaxIndx = 15;
	public int cycleCloseMaxIndx = 23;
	
	public Transform guy2Drapeau;
	public Transform guy2Drapeau2;
	public Transform croco;
	
	public float drinkfreq=10f;
	public float drinkvar=8f;
	
	public float grattefreq=10f;
	public float grattevar=8f;
	
	public float avionfreq=90f;
	public float avionvar=30f;
	
	public float eatfreq=90f;
	public float eatvar=30f;
	[Range(0f, 1f)]
	public float eathonkratio=0.6f;
	
	public bool cycleidle;
	
	private Guy1Player guy1script;
	private Guy2Player guy2script;
	private Guy3Player guy3script;
	private bool showing;
	private bool signShowing1;
	private bool muted1;
	private bool muted2;
	private bool muted3;
	private bool mutedavion;
	private bool avioning;
	private bool crocorepos=true;
	private bool redTurn=true;
	private int countMisses=0;
	private int countCloses;
	private int countNices=0;
	private int signQueue=0;
	private int signQueue1=0;
	
	/// <summary>
	/// Ticket currently allowed to show on panneauGuy1; each Guy1SayNice waits until this reaches
	/// its placeInQueue.
	/// </summary>
	private int NowQueueTurn1=0;
	
	
	public virtual void Start(){
		guy1script=guy1.GetComponent<Guy1Player>();
		guy2script=guy2.GetComponent<Guy2Player>();
		guy3script=guy3.GetComponent<Guy3Player>();
		
		redTurn=true;
		// Close poses begin just past the miss range, at 16 with the defaults.
		countCloses=cycleMissMaxIndx+1;
		
	}
	
	
	
	public virtual void StartIdleRoutines(){
		cycleidle=true;
		
		StartCoroutine(RoutineDrink());
		StartCoroutine(RoutineGratte());
		StartCoroutine(RoutineEat());
		
		StartCoroutine(startAvRoutine());
		
	}
	
	public virtual void StopIdleRoutines(){
		StopAllCoroutines();
		cycleidle=false;
	}
	
	/// <summary>
	/// The restarted loops run only if cycleidle is already true, because this method does not set
	/// it.
	/// </summary>
	public virtual void ResetMNGR(){
		StopAllCoroutines();
		ResetMe();
		StartCoroutine(RoutineDrink());
		StartCoroutine(RoutineGratte());
		StartCoroutine(RoutineEat());
		
		StartCoroutine(startAvRoutine());
	}
	
	
	
	
	public virtual void ResetGuy1(){
		guy1script.DefaultPose();
	}
	
	public virtual void ResetMe()
	{
		showing=false;
		signShowing1=false;
		muted1=false;
		muted3=false;
		muted2=false;
		mutedavion=false;
		avioning=false;
		redTurn=true;
		guy3script.DefaultPose();
		guy2script.DefaultPose();
		guy1script.DefaultPose();
		countMisses=0;
		countCloses=cycleMissMaxIndx+1;
		countNices=0;
		signQueue=0;
		signQueue1=0;
		NowQueueTurn1=0;
	}
	
	
	
	
	
	
	
	
	
	public virtual IEnumerator RoutineDrink()
	{
		while(cycleidle)
			{
			if(!muted3 && !showing)
				{
					// With the defaults the wait is between 10 and 18 seconds; while guy3 is muted
					// or showing a sign, the loop instead rechecks every 0.1 seconds.
					float delay=drinkfreq + UnityEngine.Random.Range(0f, drinkvar);
					yield return new WaitForSeconds(delay);
					// The flags are checked before the wait, so a sign that starts during the wait
					// does not cancel this drink.
					StartCoroutine(guy3script.Drink());
					
				}
				else
				{
					yield return new WaitForSeconds(0.1f);
				}
			
			}
			
			
	}
	
	public virtual IEnumerator startAvRoutine()
	{
		
		// The first avion plays after avionfreq plus or minus avionvar, which is 60 to 120 seconds
		// with the defaults.
		float delay1=avionfreq + UnityEngine.Random.Range(- avionvar, avionvar);
		
		yield return new WaitForSeconds(delay1);
		StartCoroutine(RoutineAvion());
	}
	
	
	public virtual IEnumerator RoutineAvion()
	{
		
		
		while(cycleidle)
		{
			// crocorepos is set by CrocoDort and cleared by CrocoWalk, so the avion only plays
			// while the croco rests.
			if(!mutedavion && crocorepos)
			{
			avioning=true;
					
					// The croco is held still for 5.5 seconds, which covers the 4.5 second window
					// during which avioning blocks gratte.
					croco.SendMessage("KeepStill", 5.5f);
					guy2script.PlayAvion();
					croco.SendMessage("chompYellow", 4.09f);
					
					yield return new WaitForSeconds(4.5f);
					
					
					avioning=false;
					float delay=avionfreq + UnityEngine.Random.Range(- avionvar, avionvar);
					yield return new WaitForSeconds(delay);
			}
			else
			{
					yield return new WaitForSeconds(avionfreq);
			}
		}
	
	}
	
	
	
	public virtual IEnumerator RoutineGratte()
	{
		while(cycleidle){
		
		float delay=grattefreq + UnityEngine.Random.Range(0f, grattevar);
		yield return new WaitForSeconds(delay);
		// Flags are read after the wait; while muted2 is set, the loop waits an extra grattefreq
		// on each pass.
		if(!muted2)
			{
				if(!avioning)
					{
						guy2script.PlayGratte();
					}
			}
			else
			{
				yield return new WaitForSeconds(grattefreq);
			}
		}
	
	}
	
	public virtual IEnumerator RoutineEat()
	{
		while(cycleidle){
		float delay=eatfreq + UnityEngine.Random.Range(-eatvar, eatvar);
		// Drawn before the wait, so the eat or honk choice is fixed even if the ratio changes
		// meanwhile.
		float eatorhonk=UnityEngine.Random.value;
		
		
		yield return new WaitForSeconds(delay);
		if(!muted1 && !signShowing1)
		{
			// A draw at or below 0.6 eats, so with the default ratio about 60 percent of actions
			// are eats.
			if((eatorhonk) <= eathonkratio)
			{
				StartCoroutine(guy1script.PlayEat());
			}
			else
			{
			StartCoroutine(guy1script.PlayHonk());
			}
		}
		else
		{
			yield return new WaitForSeconds(eatfreq);
		}
	}
	
	}
	
	public virtual void MuteGuy3()
	{
		guy3script.DefaultPose();
		muted3=true;
	}
	
	public virtual void MuteAvion()
	{
		mutedavion=true;
	}
	public virtual void UnmuteAvion()
	{
		mutedavion=false;
	}
	

	
	public virtual IEnumerator Guy3WinSign(float delay)
	{
		// muted3 stays set until ResetMe, which stops the drink loop and turns later Guy3ShowSign
		// calls into no-ops.
		muted3=true;
		
		yield return new WaitForSeconds(delay);
		StartCoroutine(guy3script.ShowSignSmll());
	}
	
	
	public virtual IEnumerator Guy3ShowSign(bool missed)
	{
		if(!muted3){
		
		showing=true;
		signQueue=signQueue+1;
		yield return new WaitForSeconds(0.2f);
		if (missed)
			{
				// Index 8 depends on the turn. On a red turn at 8, pose 8 is shown and the counter
				// goes to 9, then to 10. Otherwise it goes to 9 first, pose 9 is shown, and the
				// counter goes to 10. Either way exactly one of poses 8 and 9 is shown.
				if(countMisses==8 && !redTurn)
				{
					countMisses=countMisses+1;
				}
				panneauGuy3.SendMessage("ShowPose", countMisses);
				
				if(countMisses==8)
				{
					countMisses=countMisses+1;
				}
				
				// After pose 15 is shown with the defaults, the counter wraps to 0.
				if(countMisses+1>cycleMissMaxIndx)
				{
					countMisses=0;
				}
				else
				{
					countMisses=countMisses+1;
				}
				
			}
			else
			{
					panneauGuy3.SendMessage("ShowPose", countCloses);
				
				// Close poses cycle 16..23 with the defaults, and after 23 they return to 16.
				if(countCloses+1>cycleCloseMaxIndx)
				{
					countCloses=cycleMissMaxIndx+1;
				}
				else
				{
				countCloses=countCloses+1;
				}
			}
		
		
		
		StartCoroutine(guy3script.ShowSign());
		
		
		
		yield return new WaitForSeconds(1.5f);
		
		StartCoroutine(guy3script.HideSign());
		showing=false;
		signQueue=signQueue-1;
		
		}
		
		
		
		
	}
	
	/// <summary>
	/// Each component picks a texture offset of 0, 2, 4 or 6 for values 1 to 4, and any other value
	/// skips that flag. Both flags can play in one call.
	/// </summary>
	public virtual void Guy2PlayFlag(Vector2 flagscol)
	{
		//FLAG1
		if (flagscol.x == 1)
			{
				// The literal 0 is cast to object so that it binds to the value overload rather
				// than converting to SendMessageOptions.
				guy2Drapeau.SendMessage("ScaleTextureShared",(object)0);
				guy2script.PlayDrapeau();
			}
		if (flagscol.x == 2)
			{
				guy2Drapeau.SendMessage("ScaleTextureShared",2);
				guy2script.PlayDrapeau();
			}
		if (flagscol.x == 3)
			{
				guy2Drapeau.SendMessage("ScaleTextureShared",4);
				guy2script.PlayDrapeau();
			}
		if (flagscol.x == 4)
			{
				guy2Drapeau.SendMessage("ScaleTextureShared",6);
				guy2script.PlayDrapeau();
			}
		
		//FLAG 2
		
		if (flagscol.y == 1)
			{
				guy2Drapeau2.SendMessage("ScaleTextureShared",(object)0);
				guy2script.PlayDrapeauDouble();
			}
		if (flagscol.y == 2)
			{
				guy2Drapeau2.SendMessage("ScaleTextureShared",2);
				guy2script.PlayDrapeauDouble();
			}
		if (flagscol.y == 3)
			{
				guy2Drapeau2.SendMessage("ScaleTextureShared",4);
				guy2script.PlayDrapeauDouble();
			}
		if (flagscol.y == 4)
			{
				guy2Drapeau2.SendMessage("ScaleTextureShared",6);
				guy2script.PlayDrapeauDouble();
			}
	}

	
	public virtual void QueueSign(int what2say)
	{
		// Tickets are handed out as 0, 1, 2 and so on, and are shown in that order.
		StartCoroutine(Guy1SayNice(what2say, signQueue1));
		signQueue1=signQueue1+1;
	}
	
	
	public virtual IEnumerator Guy1SayNice(int signtype, int placeInQueue)
	{
		if(muted1)
		{	yield break;}
		// Set while still waiting in the queue, so the eat loop stays paused for the whole queue.
		signShowing1=true;
		
		while(NowQueueTurn1<placeInQueue)
		{
			yield return new WaitForSeconds(0.2f);
		}
		
		// For types 1 to 8, odd types show pose 9 and even types show pose 10, with a scale of
		// (signtype-1)/2; for example, 5 gives pose 9 at scale 2. Type 0 and any other value use
		// the cycling nice pose at scale 2.
		switch(signtype)
		{
			case 8:
				panneauGuy1.SendMessage("ShowPose", 10);
				panneauGuy1.SendMessage("ScaleTexture", 3);
			break;
			case 7:
				panneauGuy1.SendMessage("ShowPose", 9);
				panneauGuy1.SendMessage("ScaleTexture", 3);
			break;
			case 6:
				panneauGuy1.SendMessage("ShowPose", 10);
				panneauGuy1.SendMessage("ScaleTexture", 2);
			break;
			case 5:
				panneauGuy1.SendMessage("ShowPose", 9);
				panneauGuy1.SendMessage("ScaleTexture", 2);
			break;
			case 4:
				panneauGuy1.SendMessage("ShowPose", 10);
				panneauGuy1.SendMessage("ScaleTexture", 1);
			break;
			case 3:
				panneauGuy1.SendMessage("ShowPose", 9);
				panneauGuy1.SendMessage("ScaleTexture", 1);
			break;
			case 2:
				panneauGuy1.SendMessage("ShowPose", 10);
				panneauGuy1.SendMessage("ScaleTexture", (object)0);
			break;
			case 1:
				panneauGuy1.SendMessage("ShowPose", 9);
				panneauGuy1.SendMessage("ScaleTexture", (object)0);
			break;
			case 0:
			default:
				panneauGuy1.SendMessage("ShowPose", countNices);
				panneauGuy1.SendMessage("ScaleTexture", 2);
				
				if(countNices+1>cycleNiceMaxIndx)
				{
					countNices=0;
				}
				else
				{
					countNices=countNices+1;
				}
			break;
				
			
				
		}
		
		guy1script.ShowSmllSign();
		
		yield return new WaitForSeconds(1.5f);
		
		StartCoroutine(guy1script.HideSign());
		
		// The extra second spaces queued signs at least 2.5 seconds apart.
		yield return new WaitForSeconds(1f);
		NowQueueTurn1=NowQueueTurn1+1;
		signShowing1=false;
		
	}
	
	public virtual void CrocoDort()
	{
		crocorepos=true;
	}
	public virtual void CrocoWalk()
	{
		crocorepos=false;
	}
	
	/// <summary>
	/// Waits for any guy3 sign to finish, then notifies the parent and flips redTurn, which changes
	/// how miss index 8 is handled before the flipchart is told.
	/// </summary>
	public virtual IEnumerator RYouDone()
	{
		while(showing)
		{
			yield return new WaitForSeconds(0.05f);
		}
		
		transform.parent.SendMessage("ImDone");
		redTurn=!redTurn;
		
		flipchartMNGR.SendMessage("RYouDone");
	}
	
	
	
	
	
	public virtual void Update()
	{
		
		
	}
	
	public virtual void Main()
	{
		
		
	}
}
