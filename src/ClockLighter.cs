/*
 * Controls four coloured sets of light, door panel, small bird and button, chosen by ids 2 to 5
 * (red, blue, yellow, green). Lights are switched by sending ScaleTexture, birds pop out in
 * PlayOnlineCoucou and panels bump in PanelBump. A four-digit counter in countvec is filled per
 * button through countedUp, packed into one number by SendCounterState, and unpacked and pushed to
 * the buttons by SyncUpCounter. Start must pass its first frame before any bird plays, since the
 * audio source is fetched there.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ClockLighter : MonoBehaviour {
	
	public Transform redlight;
	public Transform bluelight;
	public Transform yellowlight;
	public Transform greenlight;
	public Transform redpanel;
	public Transform bluepanel;
	public Transform yellowpanel;
	public Transform greenpanel;
	public Transform redsmlbrd;
	public Transform bluesmlbrd;
	public Transform yellowsmlbrd;
	public Transform greensmlbrd;
	public Transform redbutton;
	public Transform bluebutton;
	public Transform yellowbutton;
	public Transform greenbutton;
	public Transform spacebutton;
	
	public float birdSpeed = 0.5f;
	/// <summary>
	/// Sampled over 0..1 progress for the bird's local z; the default returns 0 throughout.
	/// </summary>
	public AnimationCurve smallBirdCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 0f));
	
	public float bumptime = 0.2f;
	/// <summary>
	/// Offset added to the panel's starting z during a bump.
	/// </summary>
	public AnimationCurve panelBumpCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 0f));

	public int mycol;
	
	/// <summary>
	/// One digit per button: x red, y blue, z yellow, w green.
	/// </summary>
	Vector4 countvec 	= Vector4.zero;
	
	AudioSource source; 
	
	public IEnumerator Start () {
		yield return null; //skip one frame to clock object to be initialized first and take parent clocklistener parameter
		source = this.GetComponent<AudioSource>();
	}
	
	
	/// <summary>
	/// Lights all four, then after 1 second starts the birds in id order 0.5 seconds apart. Each
	/// bird runs as its own coroutine, so they overlap when birdSpeed exceeds 0.5.
	/// </summary>
	public IEnumerator BeautyCou2 () {
		redlight.SendMessage("ScaleTexture", 1);
		bluelight.SendMessage("ScaleTexture", 3);
		yellowlight.SendMessage("ScaleTexture", 5);
		greenlight.SendMessage("ScaleTexture", 7);
		
		yield return new WaitForSeconds (1f);
		StartCoroutine(PlayOnlineCoucou(2));
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(PlayOnlineCoucou(3));
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(PlayOnlineCoucou(4));
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(PlayOnlineCoucou(5));
		
		}

		
		/// <summary>
		/// Stores the colour and forwards it to all five buttons.
		/// </summary>
		public void MyColIs(int thecol){
			mycol = thecol;
			
			redbutton.SendMessage("MyColorIs",thecol);
			bluebutton.SendMessage("MyColorIs",thecol);
			yellowbutton.SendMessage("MyColorIs",thecol);
			greenbutton.SendMessage("MyColorIs",thecol);
			spacebutton.SendMessage("MyColorIs",thecol);
		}


		/// <summary>
		/// Ids outside 2..5 change nothing.
		/// </summary>
		public void LightOn (int light){
			if(light == 2){redlight.SendMessage("ScaleTexture", 1);}
			if(light == 3){bluelight.SendMessage("ScaleTexture", 3);}
			if(light == 4){yellowlight.SendMessage("ScaleTexture", 5);}
			if(light == 5){greenlight.SendMessage("ScaleTexture", 7);}
		}
		public void LightOff (int light){
			// The cast matters: a literal 0 converts to SendMessageOptions and would pick that
			// overload instead of passing 0 as the argument.
			if(light == 2){redlight.SendMessage("ScaleTexture", (object)0);}
			if(light == 3){bluelight.SendMessage("ScaleTexture", (object)0);}
			if(light == 4){yellowlight.SendMessage("ScaleTexture", (object)0);}
			if(light == 5){greenlight.SendMessage("ScaleTexture", (object)0);}
		}
		public void AllLightsOff (){
			redlight.SendMessage("ScaleTexture", (object)0);
			bluelight.SendMessage("ScaleTexture", (object)0);
			yellowlight.SendMessage("ScaleTexture", (object)0);
			greenlight.SendMessage("ScaleTexture", (object)0);
		}
	
	/// <summary>
	/// Any id other than 3, 4 or 5 falls back to red. The door swings 90° (sign by side), the
	/// bird's z follows smallBirdCurve for birdSpeed seconds, then the curve's end value is set and
	/// the door swings back.
	/// </summary>
	public IEnumerator PlayOnlineCoucou (int thecol) {
		Transform theDoor = redpanel;
		Transform theCoucou = redsmlbrd;
		int thesign = 1;
		float elapsed = 0;
		float progress = 0;
		// source is assigned in Start after one frame, so this needs Start to have got that far.
		source.Play();
		
		if(thecol ==3){
			theDoor = bluepanel;
			theCoucou = bluesmlbrd;
			thesign = 1;
		} 
		if(thecol ==4){
			theDoor = yellowpanel;
			theCoucou = yellowsmlbrd;
			thesign = -1;
		}
		
		if(thecol == 5){
			theDoor = greenpanel;
			theCoucou = greensmlbrd;
			thesign = -1;
		}
		theDoor.Rotate(new Vector3(0,90*thesign,0));
		Vector3 birdPos;
		while (elapsed < birdSpeed)
		{
			elapsed += Time.deltaTime;
			// Progress is computed after adding the frame time, so the last frame can pass 1; the
			// end value is set separately below.
			progress = elapsed/birdSpeed;
			
			birdPos = theCoucou.localPosition;
			birdPos.z = smallBirdCurve.Evaluate(progress);
			theCoucou.localPosition = birdPos;
			
            yield return null;
		}
		birdPos = theCoucou.localPosition;
		birdPos.z = smallBirdCurve.Evaluate(1);
		theCoucou.localPosition = birdPos;
		theDoor.Rotate(new Vector3(0,-90*thesign,0));
	}
	
	/// <summary>
	/// Same id-to-panel fallback as PlayOnlineCoucou. Sampling happens before time is added, so the
	/// first frame uses progress 0, and the saved start z is restored at the end.
	/// </summary>
	public IEnumerator PanelBump(int thecol)
	{
		Transform theDoor = redpanel;
		if(thecol ==3){theDoor = bluepanel;}
		if(thecol ==4){theDoor = yellowpanel;}
		if(thecol == 5){theDoor = greenpanel;}
		
		float Zstart = theDoor.localPosition.z;
		
		float progress = 0;
		float elapsed = 0;
		Vector3 doorPos;
		while (elapsed < bumptime)
		{
			progress = elapsed/bumptime;
			
			doorPos = theDoor.localPosition;
			doorPos.z = Zstart + panelBumpCurve.Evaluate(progress);
			theDoor.localPosition = doorPos;
			
			elapsed+= Time.deltaTime;
			
            yield return null;
		}
		doorPos = theDoor.localPosition;
		doorPos.z = Zstart;
		theDoor.localPosition = doorPos;
	}
	
	/// <summary>
	/// Buttons here are numbered 1..4 (any other value gives red), one below the 2..5 ids used
	/// elsewhere.
	/// </summary>
	public void DeliverOnlineCountUp (int thebutton) {
		Transform thebut = redbutton;
		if(thebutton ==2){ thebut = bluebutton;}
		if(thebutton ==3){ thebut = yellowbutton;}
		if(thebutton ==4){ thebut = greenbutton;}
		
			thebut.SendMessage("CountUp",true);
		}
	/// <summary>
	/// The integer part picks the slot and the fraction times ten is the value, so 3.5 stores 5 in
	/// z. Fractions like 0.3 are inexact in float, so the stored value may sit slightly under the
	/// digit.
	/// </summary>
	public void countedUp (float numcount) {
		int thecount = Mathf.FloorToInt(numcount);
		float decount = (numcount-thecount)*10;
		if(thecount == 1){countvec.x = decount;}
		if(thecount == 2){countvec.y = decount;}
		if(thecount == 3){countvec.z = decount;}
		if(thecount == 4){countvec.w = decount;}
	}
	

	public void SendCounterState (Transform caller) {
		
		// Packs the digits in decimal order: 1, 2, 3, 4 give 1234.
		float thedelivery = (countvec.x * 1000) + (countvec.y * 100) + (countvec.z * 10) + (countvec.w);
		
		caller.SendMessage("NowClockCountIs",thedelivery);
		
		}
		
		
	/// <summary>
	/// Unpacks the server number into countvec and sends each digit, as an int, to its button.
	/// </summary>
	public void SyncUpCounter (int countserv) {
	
		UncompressVec(countserv);
		
		redbutton.SendMessage("OnlineSync",(int)countvec.x);
		bluebutton.SendMessage("OnlineSync",(int)countvec.y);
		yellowbutton.SendMessage("OnlineSync",(int)countvec.z);
		greenbutton.SendMessage("OnlineSync",(int)countvec.w);
		}
	/// <summary>
	/// Reverses the packing: 1234 gives 1, then (1234-1000)*0.01 floors to 2, then 34*0.1 floors to
	/// 3, leaving 4.
	/// </summary>
	public void UncompressVec (int compVec) {
		
		countvec.x = Mathf.FloorToInt(compVec * 0.001f);
		countvec.y = Mathf.FloorToInt((compVec - 1000*countvec.x) * 0.01f);
		countvec.z = Mathf.FloorToInt((compVec - 1000*countvec.x - 100*countvec.y) * 0.1f);
		countvec.w = Mathf.FloorToInt(compVec - 1000*countvec.x - 100*countvec.y - 10*countvec.z);
		
		}
		
		
		
			
	  public void Update () {} 
}
