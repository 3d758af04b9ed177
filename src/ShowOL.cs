/*
 * Drives a popup overlay for a clickable poster. Click raises the overlay by sliding it along
 * local z on a curve, fades in a backdrop's alpha and starts a coroutine that sends the cursor's
 * normalized screen offset to the overlay. Unclick plays the reverse. Both running coroutines stop
 * once imactive turns false. ReleasePoster closes an open overlay and leaves a flag that swallows
 * the next Unclick. Nothing opens unless OLobj was assigned by Start.
 */
using UnityEngine;
using System.Collections;
public class ShowOL : MonoBehaviour {
	public Transform OLobj; // assign which transform to show/hide
	public Transform posterObj;
	public float distance = 1;
	public Transform gameMNGR; // for {actionType}==2. for communicating with the game manager object
	public Transform laneMNGR;// for {actionType}==2.
	public byte actionType = 0;
	public bool disappearOnClick = true;
	public float disappearDelay = 0;
	public AnimationCurve popAnim = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
	private bool resulting = false;
	private bool deactivclick = false;
	public Transform blackBackObj; //Assign which is the blackback
	[Range(0.0f, 1.0f)]
 	public float backobjOpac = 0.5f;
	public float fadespeed = 4;
	private bool OL = false;
	private float timeranim = 0;
	private bool imactive=false;
	public float MaxSqrRadius=0.5f;
	public AudioClip popsound;
	public AudioClip ripsound;
	public AudioClip quitsound;
	public bool soundOnDeactiv = true;
	private bool disappearedfromclick=false;
	private Renderer rendBack ;
	private AudioSource source;
	//================================================================================
	/// <summary> {ShowOL}.Awake[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Awake () {
		source = GetComponent<AudioSource>();
		// The animations write to the backdrop's sharedMaterial, so every renderer using that
		// material fades together.
		rendBack = blackBackObj.GetComponent<Renderer>();
	}
	/// <summary> {ShowOL}.Start[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void Start () {
		if (OLobj != null)
			OL = true;
	}
	/// <summary> {ShowOL}.OnMouseEnter[MonoBehaviour] - This function is called therefore it must exist </summary>
	public void OnMouseEnter () {
		if (posterObj!=null) {
			posterObj.SendMessage("WiggleRotate", new Vector4(3.007f, 10, 1, 1));
			source.PlayOneShot(popsound, 0.7f);
	}
	}
	
	//================================================================================
	public IEnumerator PlayActivAnim () {
		timeranim = 0;
		source.PlayOneShot(popsound , 1.0f) ;
		// The loop ends after one second of curve time, or on the next frame after Unclick clears
		// imactive, so it stops writing once the close animation takes over.
		while (imactive && timeranim < 1.0f) {
			timeranim += Time.deltaTime;
			float curvresult = popAnim.Evaluate(timeranim);
			Vector3 locpos = OLobj.localPosition;
			// With the default 0→1 curve, local z goes from distance down to distance − 1.
			locpos.z = distance - curvresult;
			OLobj.localPosition = locpos;
			// Alpha reaches backobjOpac after 1/fadespeed seconds. For example, fadespeed 4 and
			// opacity 0.5 give alpha 0.5 at 0.25 s.
			float opaccol = Mathf.Clamp01(timeranim * fadespeed) * backobjOpac;
			Color col = rendBack.sharedMaterial.color;
			col.a = opaccol;
			rendBack.sharedMaterial.color = col;
			yield return null;
		}

	}//end of coroutine
	public IEnumerator PlayDeactivAnim () {
		// Closing replays only the first 0.1 of curve time, counting down at 1.5× real time, so it
		// lasts about 0.067 s. Its alpha follows the curve, not fadespeed.
		timeranim = 0.1f;
		if (soundOnDeactiv)
			source.PlayOneShot(popsound , 1.0f) ;
		while (timeranim > 0) {
			float curvresult = popAnim.Evaluate(timeranim);
			Vector3 locpos = OLobj.localPosition;
			locpos.z = distance - curvresult;
			OLobj.localPosition = locpos;
			float opaccol = Mathf.Clamp01(curvresult) * backobjOpac;
			Color col = rendBack.sharedMaterial.color;
			col.a = opaccol;
			rendBack.sharedMaterial.color = col;
			yield return null;
			timeranim -= Time.deltaTime * 1.5f;
		}
		Vector3 retrievepos = OLobj.localPosition;
		// After the loop the overlay is parked at local z −1 and the alpha is forced to 0,
		// whatever the last loop frame left.
		retrievepos.z = -1;
		OLobj.localPosition = retrievepos;
		timeranim = 0;
		Color colnull = rendBack.sharedMaterial.color;
		colnull.a = 0;
		rendBack.sharedMaterial.color = colnull;
	}//end of coroutine
	//================================================================================
	public void Click () {
		if (OL) {
			imactive = true;
			// BroadcastMessage reaches OLobj and its children; objects without awakeanim are
			// skipped silently.
			OLobj.BroadcastMessage("awakeanim", SendMessageOptions.DontRequireReceiver);
			StartCoroutine(PlayActivAnim());
			StartCoroutine(startMouseTrack());
		}
	}
	public void Unclick () {
		// A flag set by ReleasePoster swallows exactly one Unclick.
		if (disappearedfromclick)
			disappearedfromclick = false;
		else if (OL) {
			imactive = false;
			StartCoroutine(PlayDeactivAnim());
			OLobj.BroadcastMessage("StopAllAnims", SendMessageOptions.DontRequireReceiver);
		}
	}
	public IEnumerator startMouseTrack () {
		while (imactive) {
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// When the ray hits no collider, nothing is sent and the overlay keeps its last
			// target.
			if (Physics.Raycast(ray, out hit)) {
				Vector3 hitscreenPos = Camera.main.WorldToScreenPoint(hit.point);
				Vector3 OLobjscreen = Camera.main.WorldToScreenPoint(OLobj.position);
				Vector3 diffvector = hitscreenPos-OLobjscreen;
				diffvector.x/=Camera.main.pixelWidth;
				// Both axes are scaled by width-like values. For example, a 100-pixel y offset on
				// a 1080-pixel-high view gives 100/(1080·1.778) ≈ 0.052.
				diffvector.y/=Camera.main.pixelHeight*1.778f;
				diffvector.z= 0;
						OLobj.SendMessage("LookAt", diffvector, SendMessageOptions.DontRequireReceiver);
			}
			yield return null;
		}
		print ("ended Mousetrack");
	}
	//--------------------------------------------------------------------------------      	
	public void ReleasePoster () {
		if (imactive) {
			// Unclick runs before the flag is set; in the reverse order it would only clear the
			// flag and never close the overlay.
			Unclick();
			disappearedfromclick = true;
		}
	}
	/// <summary> {ShowOL}.Update[MonoBehaviour] - Occurs every frame </summary>
	public void Update () {
	}
}
