/*
 * Shows and hides an overlay object with a pop animation and a fading dark backdrop, and steers it
 * toward the mouse while shown. Click, ShowKickedNotice and ShowWinKickedNotice lead into
 * ClickActivate. ClickActivate sets imactive, which keeps the show animation and mouse-tracking
 * coroutines running. ReleasePoster calls ClickDeactivate, which clears imactive to end them. Both
 * activate and deactivate do nothing to the overlay unless OLobj was assigned by Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ExitDoor : MonoBehaviour
{

	public Transform OLobj;
	public float distance = 1.0f;
	public Transform gameMNGR;
	public bool disappearOnClick = true;
	public float disappearDelay = 0f;
	public AnimationCurve popAnim = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
	public Transform blackBackObj;
	[Range(0, 1)]
	public float backobjOpac = 0.5f;
	public float fadespeed = 4f;
	public float MaxSqrRadius = 0.5f;
	public AudioClip popsound;
	public AudioClip ripsound;
	public AudioClip quitsound;

	private bool resulting = false;
	private bool deactivclick = false;
	private bool OL = false;
	private float timeranim;
	private bool imactive;
	private Renderer rendBack;
	private AudioSource source;

	// Use this for initialization
	public virtual void Awake()
	{
		source = GetComponent<AudioSource>();
		if (blackBackObj != null)
			rendBack = blackBackObj.GetComponent<Renderer>();
	}

	public virtual void Start()
	{
		if (OLobj != null)
			OL = true;

	}

	public virtual IEnumerator PlayActivAnim()
	{
		timeranim = 0;
		source.PlayOneShot(popsound);
		// Stops early if ClickDeactivate clears imactive mid-animation, so the two animations
		// don't fight over the position.
		while (imactive && timeranim < 1)
		{
			timeranim += Time.deltaTime;
			float curvresult = popAnim.Evaluate(timeranim);
			Vector3 pos = OLobj.localPosition;
			pos.z = distance - curvresult;
			OLobj.localPosition = pos;
			Color col = rendBack.sharedMaterial.color;
			// Alpha reaches full backobjOpac after 1/fadespeed seconds: with fadespeed 4 and
			// timeranim 0.125, alpha is 0.5 × 0.5 = 0.25.
			col.a = Mathf.Clamp01(timeranim * fadespeed) * backobjOpac;
			// Writing sharedMaterial changes every renderer using that material, not just this
			// backdrop.
			rendBack.sharedMaterial.color = col;
			yield return null;
		}
	}

	public virtual IEnumerator PlayDeactivAnim()
	{
		// Starting at 0.1 and falling at 1.5× deltaTime, the hide animation lasts about 0.067
		// seconds.
		timeranim = 0.1f;
		source.PlayOneShot(popsound);
		while (timeranim > 0)
		{
			float curvresult = popAnim.Evaluate(timeranim);
			Vector3 pos = OLobj.localPosition;
			pos.z = distance - curvresult;
			OLobj.localPosition = pos;
			Color col = rendBack.sharedMaterial.color;
			col.a = Mathf.Clamp01(curvresult) * backobjOpac;
			rendBack.sharedMaterial.color = col;
			yield return null;
			timeranim -= Time.deltaTime * 1.5f;
		}
		Vector3 endPos = OLobj.localPosition;
		// Parks the overlay at z = -1 and clears the alpha so the end state doesn't depend on the
		// last frame's curve value.
		endPos.z = -1;
		OLobj.localPosition = endPos;
		timeranim = 0;
		Color endCol = rendBack.sharedMaterial.color;
		endCol.a = 0;
		rendBack.sharedMaterial.color = endCol;
	}

	public virtual void ClickActivate()
	{
		resulting = false;
		if (OL)
		{
			imactive = true;
			OLobj.BroadcastMessage("awakeanim", SendMessageOptions.DontRequireReceiver);
			StartCoroutine(PlayActivAnim());
			StartCoroutine(startMouseTrack());
		}

		print("showed " + transform.name);

	}

	public virtual void ClickDeactivate()
	{

		if (OL)
		{
			imactive = false;
			StartCoroutine(PlayDeactivAnim());
			OLobj.BroadcastMessage("StopAllAnims", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual IEnumerator startMouseTrack()
	{
		while (imactive)
		{
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(ray, out hit))
			{
				Vector3 hitscreenPos = Camera.main.WorldToScreenPoint(hit.point);
				Vector3 OLobjscreen = Camera.main.WorldToScreenPoint(OLobj.position);

				Vector3 diffvector = hitscreenPos - OLobjscreen;
				// X offset becomes a fraction of screen width: 192 px right on a 1920 px screen
				// gives 0.1.
				diffvector.x = diffvector.x / Camera.main.pixelWidth;
				// Y is divided by pixel height times 1.778 rather than by height alone.
				diffvector.y = diffvector.y / (Camera.main.pixelHeight * 1.778f);
				diffvector.z = 0;
				OLobj.SendMessage("LookAt", diffvector, SendMessageOptions.DontRequireReceiver);
			}

			yield return null;
		}
		print("ended Mousetrack");
	}

	public virtual IEnumerator ShowKickedNotice()
	{
		OLobj.BroadcastMessage("ReadyDecoNotice", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);
		ClickActivate();
		gameMNGR.SendMessage("StartKCD");
	}

	public virtual IEnumerator ShowWinKickedNotice()
	{

		OLobj.BroadcastMessage("ReadyDecoWinNotice", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);
		ClickActivate();
		gameMNGR.SendMessage("StartKCD");

	}


	public virtual IEnumerator Click()
	{

		// Ignores clicks while shown or while a previous click is still waiting its frame;
		// ClickActivate clears resulting.
		if (imactive) yield break;

		if (resulting) yield break;

		resulting = true;
		OLobj.BroadcastMessage("ReadyHostNotice", SendMessageOptions.DontRequireReceiver);
		gameMNGR.SendMessage("LiftBGShield", true);

		// Waits one frame after the notice and shield messages before activating.
		yield return null;
		ClickActivate();

	}

	public virtual void ReleasePoster()
	{
		// Only runs the hide animation if currently shown, but always lowers the shield.
		if (imactive)
			ClickDeactivate();
		gameMNGR.SendMessage("LiftBGShield", false);

		Debug.Log("asked to release poster");
	}

	public virtual void softRelease()
	{
		OLobj.BroadcastMessage("DesactiveSticky");
	}




	public virtual void Update()
	{

	}

}
