/*
 * Blinks this object's shared material in a chosen colour while armed. Start needs thecolors to
 * hold at least one entry. A click while armed sends bypassLaunchPow to monLauncher once, then
 * disarms and fades the alpha to zero.
 */
using UnityEngine;

[System.Serializable]
public class LauncherButton : MonoBehaviour {
	
	public Transform monLauncher;
	public Color32[] thecolors;
	public float blinkSpeed = 1;
	public float bypassLaunchPow;
	private Renderer aRend;
	private Color usecolor;
	private bool alive;
	
	public virtual void OnValidate () {
		Renderer myRend = GetComponent<Renderer>();
		if(myRend!=null){aRend=myRend;}
	}

	public virtual void LightOn (int thecolor) {
		alive = true;
		// thecolor must be a valid index into thecolors.
		usecolor = thecolors[thecolor];
	}
	
	public virtual void LightOff () {
		alive = false;
		aRend.sharedMaterial.color = new Color(usecolor.r,usecolor.g,usecolor.b,0);
	}
	
	public virtual void Click () {
		// DontRequireReceiver lets the message go out even when monLauncher has no
		// ClickFromOutside handler.
		if(alive)monLauncher.SendMessage("ClickFromOutside", bypassLaunchPow,SendMessageOptions.DontRequireReceiver);
		alive = false;
		aRend.sharedMaterial.color = new Color(usecolor.r,usecolor.g,usecolor.b,0);
	}

	public virtual void Start () {
		if(aRend==null){aRend = GetComponent<Renderer>();}
		usecolor = thecolors[0];
		LightOff();
	}
	
	public virtual void Update () {
		if(alive){
			// Alpha moves 0→1→0; at blinkSpeed 1 a full cycle takes two seconds.
			float cc = Mathf.PingPong(Time.time*blinkSpeed, 1);
			aRend.sharedMaterial.color = new Color(usecolor.r,usecolor.g,usecolor.b,cc);
		}
	}
}
