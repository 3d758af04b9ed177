/*
 * Turns a click on this object into one response chosen by actionType. The response may play one
 * of three clips through the AudioSource fetched in Awake, or send named messages to the game
 * manager, lane manager, animated mesh or parent poster. Click runs as a coroutine, so the
 * branches that open a link or quit the app can wait half a second after starting their clip.
 * After the chosen branch, disappearOnClick can add a delay and then send Unclick to the parent
 * poster.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class ActionOnClick : MonoBehaviour {

	public Transform parentPoster;
	public Transform animatedMeshObj;
	public Transform gameMNGR;
	public Transform laneMNGR;
	/// <summary>
	/// Selects the branch in Click. Values 0 to 14 have cases, and any other byte falls to default,
	/// which only logs.
	/// </summary>
	public byte actionType;
	public bool disappearOnClick;
	public float disappearDelay;

	//SOUND
	public AudioClip popsound;
	public AudioClip ripsound;
	public AudioClip quitsound;

	/// <summary>
	/// Fetched once in Awake. Every PlayOneShot in Click goes through it, so this GameObject needs
	/// an AudioSource component for the sound branches to work.
	/// </summary>
	private AudioSource source;

	public void Awake () {
		source = GetComponent<AudioSource>();
	}

	// Use this for initialization
	public void Start () {
	}

	public void Unclick () {
		parentPoster.SendMessage("Unclick",SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Only the link, quit and disappear paths yield. Every other branch finishes in the same frame
	/// it was started.
	/// </summary>
	public IEnumerator Click () {

		switch (actionType) {

		default:
			// does nothing
			print("No action for default");
			break;

		case 0:
			print("Changed Slower speed");
			source.PlayOneShot(ripsound, 1);
			laneMNGR.SendMessage("SwitchSpeed",SendMessageOptions.DontRequireReceiver);
			animatedMeshObj.SendMessage("SwitchAnim",SendMessageOptions.DontRequireReceiver);
			break;

		case 1:
			print("Ripped Dog paper");
			animatedMeshObj.SendMessage("SwitchPose",SendMessageOptions.DontRequireReceiver);
			source.PlayOneShot(ripsound, 1);
			break;

		case 2:
			print("No action for HowTo");
			break;

		case 3:
			// Sent without DontRequireReceiver, as is the Unclick to laneMNGR below, so a missing
			// receiver is reported as an error instead of ignored.
			gameMNGR.SendMessage("ResetGame",true);
			laneMNGR.SendMessage("Unclick");
			break;

		case 4:
			source.PlayOneShot(quitsound, 1);
			gameMNGR.SendMessage("GoToMenu",SendMessageOptions.DontRequireReceiver);
			break;

		case 5:
			source.PlayOneShot(ripsound, 1);
			break;

		case 6:
			source.PlayOneShot(quitsound, 1);
			gameMNGR.SendMessage("DoorAskedToQuit");
			break;

		case 7:
			source.PlayOneShot(popsound, 1);
			gameMNGR.SendMessage("GoToGame",SendMessageOptions.DontRequireReceiver);
			break;

		case 8:
			source.PlayOneShot(ripsound, 1);
			gameMNGR.SendMessage("GoToHowTo",SendMessageOptions.DontRequireReceiver);
			break;

		case 9:
			source.PlayOneShot(ripsound, 1);
			gameMNGR.SendMessage("ReturnFromHowTo",SendMessageOptions.DontRequireReceiver);
			break;

		case 10:
			source.PlayOneShot(ripsound, 0.7f);
			// Sent to this same object. The meaning of the four packed numbers is defined by
			// whatever receives WiggleRotate.
			transform.SendMessage("WiggleRotate",new Vector4(3.009f, 40, 1, 1));
			yield return new WaitForSeconds(0.5f);
			Application.OpenURL("https://itunes.apple.com/us/app/cuckoo-curling/idAPP_ID_PLACEHOLDER?l=fr&ls=1&mt=8");
			break;

			//social media
		case 11:
			//tweeter
			source.PlayOneShot(popsound, 0.7f);
			yield return new WaitForSeconds(0.5f);
			Application.OpenURL("https://twitter.com/example_studio");
			break;
		case 12:
			//soundcloud
			source.PlayOneShot(popsound, 0.7f);
			yield return new WaitForSeconds(0.5f);
			Application.OpenURL("https://soundcloud.com/example-musician");
			break;
		case 13:
			//itch
			source.PlayOneShot(popsound, 0.7f);
			yield return new WaitForSeconds(0.5f);
			Application.OpenURL("https://studio.example");
			break;

		case 14:
			//quitapp
			source.PlayOneShot(quitsound, 1f);
			yield return new WaitForSeconds(0.5f);
			Application.Quit();
			break;
		}

		// Runs after every branch, default included, so any action type can also dismiss its
		// poster.
		if (disappearOnClick) {
			if (disappearDelay > 0) {
				yield return new WaitForSeconds(disappearDelay);
			}
			parentPoster.SendMessage("Unclick",SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(1);
		}
	}

	// Update is called once per frame
	public void Update ()  
	{
	}

	public void Main () { 
	}
}
