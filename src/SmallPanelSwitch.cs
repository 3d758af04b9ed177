/*
 * Cycles a panel through the texture values listed in cycle. Each Click advances nowtex, wrapping
 * to 0 after the last entry, sends cycle[nowtex] to ScaleTexture on this object and reports
 * (thisplayer, nowtex) to the game manager. InitPlayerStates loads a saved index from the Vector4
 * component that matches player 1 to 4. PopIt and TwitchIt scale the panel by their curves over
 * poplength; they share the popping flag, so a twitch never starts while a pop or another twitch
 * is running.
 */
using UnityEngine;
using System.Collections;
public class SmallPanelSwitch : MonoBehaviour {
	public int thisplayer ;
	public int[] cycle; //assign which order of textures this thing will cycle through. 
	public int defaultindex = 0; //for i/o from saved game  //default value assigned inside
	//<----TRANSFORMS---->
	public Transform gameMNGR;
	//<----SCALE
	public float defaultscale = 5.0f;
	//<---pop!-->
	public float poplength = 0.5f;
	public AnimationCurve popCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
	public AnimationCurve twitchCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
	public AudioClip hoversound;
	public AudioClip clicksound;
	//PRIVATE
	private int nowtex =0;
	private bool popping = false;
	private Vector3 scaleOri = Vector3.one;
	private AudioSource source;
	//--------------------------------------------------------------------------------      	
	/// <summary> {SmallPanelSwitch}.Awake[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Awake () {
		// cycle must hold at least defaultindex + 1 entries here, because Awake runs before any
		// Start.
		transform.SendMessage("ScaleTexture", cycle[defaultindex]);
		nowtex = (defaultindex); //Time saver
		// The rest scale comes from defaultscale, not from the object's current localScale.
		scaleOri = new Vector3(defaultscale, defaultscale, defaultscale);
		source = GetComponent<AudioSource>();
	}
	/// <summary> {SmallPanelSwitch}.OnValidate[MonoBehaviour] - Editor script helper </summary>
	public void OnValidate () {
		// Keeps defaultindex inside the array bounds while cycle is edited.
		if (cycle != null)
			defaultindex = Mathf.Clamp(defaultindex, 0, cycle.Length-1);
	}
	/// <summary> {SmallPanelSwitch}.Start[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Start () {
	}
	public void Click () {
		if (cycle != null) {
			// Example with 3 entries: nowtex goes 0 → 1 → 2, then 2 > 1 wraps it to 0.
			if (nowtex>(cycle.Length-2)) nowtex=0; else nowtex++;
transform.SendMessage("ScaleTexture", cycle[nowtex]);
			// This reports the position in cycle, not the texture value cycle[nowtex].
			gameMNGR.SendMessage("ChangePlayerState", new Vector2(thisplayer, nowtex));
			source.PlayOneShot(clicksound, 1.0f);
		}
	}
	public void DisplayDefaultIndex () {
		transform.SendMessage("ScaleTexture", cycle[defaultindex]);
		gameMNGR.SendMessage("ChangePlayerState", new Vector2(thisplayer, defaultindex));
		nowtex = defaultindex;
		// Clearing popping lets a TwitchIt start after a reset even if a pop was interrupted.
		popping = false;
	}
	public void InitPlayerStates ( Vector4 inits) {
		if (thisplayer == 1) {
			// Player 1 reads x, 2 reads y, 3 reads z and 4 reads w; any other player number
			// ignores the call. The cast truncates the float.
			defaultindex = (int)inits.x;
			DisplayDefaultIndex();
		}
		if (thisplayer == 2) {
			defaultindex = (int)inits.y;
			DisplayDefaultIndex();
		}
		if (thisplayer == 3) {
			defaultindex = (int)inits.z;
			DisplayDefaultIndex();
		}
		if (thisplayer == 4) {
			defaultindex = (int)inits.w;
			DisplayDefaultIndex();
		}
	}
	public IEnumerator ShrinkIt () {
		// During a pop this waits one frame and then shrinks anyway; a running PopIt overwrites
		// the scale on its next frame.
		if (popping) yield return null;
transform.localScale = scaleOri *.1f;
	}

	public IEnumerator PopIt () {
		popping = true;
		float tick =0.0f;
		while (tick < poplength) {
			float progress = tick / poplength;
			float theval = popCurve.Evaluate(progress);
			transform.localScale = scaleOri * theval;
			tick += Time.deltaTime;
			yield return null;
		}
		// The scale is set exactly at the end, because the loop exits before progress reaches 1.
		transform.localScale = scaleOri;
		popping = false;
	}
	public IEnumerator TwitchIt () {
		if (popping) yield break;
		popping = true;
		float tick =0.0f;
		while (tick < poplength) {
			float progress = tick / poplength;
			float theval = twitchCurve.Evaluate(progress);
			transform.localScale = scaleOri * theval;
			tick += Time.deltaTime;
			yield return null;
		}
		transform.localScale = scaleOri;
		popping = false;
	}
	/// <summary> {SmallPanelSwitch}.Update[MonoBehaviour] - Occurs every frame </summary>
	public void Update () {
	}
}
