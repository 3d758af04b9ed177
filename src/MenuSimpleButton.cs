/*
 * Drives one menu button: Click runs the action chosen by actionType, which usually highlights
 * this button, greys its colleagues, plays a sound, and then tells a manager object or the browser
 * what to do. Pose changes are sent as a "ShowPose" message with a pose index, so a visible change
 * needs a component on the same object that handles that message; a missing receiver is ignored.
 * Start waits one frame before it sets the first pose.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuSimpleButton : MonoBehaviour
{
	public Transform gameMGMT;
	/// <summary>
	/// Selects the Click branch: 0 only logs, 1 goes to the game, 2 quits, 3, 4, 5 and 8 open a web
	/// page, 6 goes online and 7 goes to the menu; any other value only logs.
	/// </summary>
	public byte actionType;
	public int poseHL = 0;
	public int poseGreyed = 1;
	public Transform[] colleagues;
	public bool greyedAtStart = true;
	public AudioClip hoversound;
	public AudioClip gosound;
	AudioSource source;

	public virtual void Awake ()
	{
		// Every Click branch that plays gosound uses source, so those branches expect an
		// AudioSource on this same object.
		source = GetComponent<AudioSource> ();
	}

	public virtual IEnumerator  Start ()
	{
		// Waiting one frame lets the ShowPose receivers, which build their vertex arrays in their
		// own Start, be ready before the first pose is sent.
		yield return null;

		if (greyedAtStart)
			transform.SendMessage ("ShowPose", poseGreyed, SendMessageOptions.DontRequireReceiver);
		else
			transform.SendMessage ("ShowPose", poseHL, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void  HighlightThis ()
	{
		transform.SendMessage ("ShowPose", poseHL, SendMessageOptions.DontRequireReceiver);


		//make all colleagues greyed
		for (int i = 0; i < colleagues.Length; i++) {
			Transform Ocol = colleagues [i];
			Ocol.SendMessage ("ShowGreyedPose", SendMessageOptions.DontRequireReceiver);
		}
	}


	/// <summary>
	/// Returns an enumerator, so callers must run it as a coroutine for the waits to take effect.
	/// Most branches hold the highlight for one second and then grey this button again.
	/// </summary>
	public virtual IEnumerator  Click ()
	{
		switch (actionType) {
		case 8:
				HighlightThis ();
				source.PlayOneShot (gosound, 1);
				Application.OpenURL ("https://studio.example/cuckoo-curling");
				// Unlike the other link branches, this one greys the button at once with no wait.
				transform.SendMessage ("ShowPose", poseGreyed, SendMessageOptions.DontRequireReceiver);
			break;
		case 7:
				HighlightThis ();
				source.PlayOneShot (gosound, 1);
			// gameMGMT is optional; without it the button still highlights and plays the sound.
			if (gameMGMT)
				gameMGMT.SendMessage ("GoToMenu", SendMessageOptions.DontRequireReceiver);
			
			yield return new WaitForSeconds (1);
			transform.SendMessage ("ShowPose", poseGreyed, SendMessageOptions.DontRequireReceiver);
			break;
		case 6:

				HighlightThis ();
				source.PlayOneShot (gosound, 1);

			if (gameMGMT)
				gameMGMT.SendMessage ("GoToOnline", SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds (1);
			transform.SendMessage ("ShowPose", poseGreyed, SendMessageOptions.DontRequireReceiver);
			break;
		case 5:
				HighlightThis ();
				source.PlayOneShot (gosound, 1);
				Application.OpenURL ("https://studio.example/");
				yield return new WaitForSeconds (1);
			transform.SendMessage ("ShowPose", poseGreyed, SendMessageOptions.DontRequireReceiver);
			break;
		case 4:
				HighlightThis ();
				source.PlayOneShot (gosound, 1);
				Application.OpenURL ("https://soundcloud.com/composer-example");
				yield return new WaitForSeconds (1);
			transform.SendMessage ("ShowPose", poseGreyed, SendMessageOptions.DontRequireReceiver);
			break;
		case 3:
				HighlightThis ();
				source.PlayOneShot (gosound, 1);
				Application.OpenURL ("https://twitter.com/studio-example");
				yield return new WaitForSeconds (1);
			transform.SendMessage ("ShowPose", poseGreyed, SendMessageOptions.DontRequireReceiver);
			break;
		case 2:
				// Quitting skips the highlight and the sound, and Application.Quit does nothing
				// inside the editor.
				Application.Quit ();
			break;
		case 1:
				HighlightThis ();
				source.PlayOneShot (gosound, 1);
			if (gameMGMT)
				gameMGMT.SendMessage ("GoToGame", SendMessageOptions.DontRequireReceiver);
			
			yield return new WaitForSeconds (1);
			transform.SendMessage ("ShowPose", poseGreyed, SendMessageOptions.DontRequireReceiver);
			break;

		case 0:
			print ("clicked on" + transform.name + " , No action");
			yield return new WaitForSeconds (1);
			break;

		default:
			print ("clicked on" + transform.name + " - (default switch) ");
			break;
		}

	}


	public virtual void  Update ()
	{

	}
}
