/*
 * A menu entry that plays sounds and sends messages when it is hovered, left or clicked. Activate
 * plays the hover sound and asks the parent to show pose showPoseNum. Deactivate asks the parent
 * for defaultpose, but only when withdefaultpose is set. The Click coroutine runs the branch
 * chosen by actionType. A second Click does nothing until Activate runs again. Sounds play through
 * the AudioSource that Awake fetches from the same object.
 */
using UnityEngine;
using System.Collections;



[System.Serializable]
public class MenuButton2 : MonoBehaviour
{
	
	public Transform gameMGMT;
	/// <summary>
	/// Values above 6 fall to the default branch, which only prints.
	/// </summary>
	public byte actionType;				//0= deco 1== start howtos	2=quit 3=twitter	4=soundcloud	5=itchio 6=game

	public int showPoseNum = 0;
	public bool withdefaultpose = false;
	public int defaultpose = 0;

	public AudioClip hoversound;
	public AudioClip gosound;

	/// <summary>
	/// Set by Click and cleared only by Activate, so it blocks repeated clicks.
	/// </summary>
	private bool resulting = false;
	private bool deactivclick = false;

	#pragma warning disable 414
	private AudioSource source;
	#pragma warning restore 414

	//--//--//--//--//

	public void Awake ()
	{
	source = GetComponent<AudioSource>();
	}

	// Use this for initialization
	public void Start ()
	{
}
	
	
	public void Activate ()
	{
	resulting = false;

	source.PlayOneShot(hoversound, 0.7f);

	// With DontRequireReceiver, a parent that has no ShowPose method raises no error.
	transform.parent.SendMessage("ShowPose", showPoseNum, SendMessageOptions.DontRequireReceiver);
	}
	
	public void Deactivate ()
	{
	if (withdefaultpose)
			transform.parent.SendMessage("ShowPose",defaultpose, SendMessageOptions.DontRequireReceiver);
	}
	
	public IEnumerator Click()
	{
		if (resulting == true) yield break;
		
		resulting = true;
		
		//switch start game quit credits (instruction)
		switch (actionType)
		{
		case 6://couleur
			source.PlayOneShot(gosound, 1);
			break;
			
		case 5://itch
			source.PlayOneShot(gosound, 1);
			Application.OpenURL("https://games.example/");
			break;
			
		case 4://soundcloud
			source.PlayOneShot(gosound, 1);
			Application.OpenURL("https://music.example/");
			break;

		case 3://twitter
			source.PlayOneShot(gosound, 1);
			Application.OpenURL("https://social.example/");
			break;

		case 2://Quit
			// Quit plays no sound, because the application closes at once.
			Deactivate();
			deactivclick = true;
			Application.Quit();
			break;
			
		case 1://game start
			source.PlayOneShot(gosound, 1);
			gameMGMT.SendMessage("GoToGame",SendMessageOptions.DontRequireReceiver);
			Deactivate();
			deactivclick = true;
			// Holds the coroutine for a second after the game-start message, so the button stays
			// locked.
			yield return new WaitForSeconds(1);
			break;
			
		case 0://rien : deco
			print("clicked on" + transform.name + " , No action");
			Deactivate();
			deactivclick = true;
			yield return new WaitForSeconds(1);
			break;
			
		default:
			print("clicked on" + transform.name + " - (default switch) ");
			break;
		}
	}
	
	public void Update ()
	{
	}
}
