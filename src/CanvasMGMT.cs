using UnityEngine;
using System.Collections;

[System.Serializable]
public class CanvasMGMT : MonoBehaviour {

	public GameObject[] UIObjects;
	public int startPanel;
	public GameObject OkPasscodeButton;
	public Transform gameMGMT;
	public GameObject NWM;
	public GameObject panelNeedReset;

	[Range(0f,1f)]
	public int joinOrCreate;

	bool nolog;
	string currentpasscode;

	bool CountDowning;
	float countdown;

	// Use this for initialization
	public void Start () {
		nolog = true;
		SoloUIObj(startPanel);
		nolog = false;
	}

	public IEnumerator ResetCanvas () {
		nolog = true;
		SoloUIObj(startPanel);

		if (panelNeedReset != null) {
			//store the state of the panelNeedReset's activation at the start so you can remotely send the Reset and reactivate the panel
			//if it was deactivated
			bool oristate = panelNeedReset.activeSelf;
			panelNeedReset.SetActive(true);
			yield return null;
			panelNeedReset.SendMessage("CanvaReset",oristate);
		}

		Debug.Log("Canvas"+transform.name+"resetted.");
		nolog = false;

		CountDowning = false;
		countdown = 0;

	}

	public void MoveCamToOnline () {
		if (joinOrCreate < 1)
			gameMGMT.SendMessage("GoToJoin");
		else if (joinOrCreate >= 1)
			gameMGMT.SendMessage("GoToCreate");
	}

	public void SoloUIObj (int theobjindex) {
		if (theobjindex < UIObjects.Length) {
			
			int i = 0;
			for (; i<UIObjects.Length; i++) {
				if (i == 1)
					//(online panel hack)
					UIObjects[1].transform.localPosition = UIObjects[1].transform.localPosition.setZ(5f);
				else
					UIObjects[i].SetActive(false);
			}

			if (theobjindex == 1)
				UIObjects[theobjindex].transform.localPosition = UIObjects[theobjindex].transform.localPosition.setZ(0f);
			else
				UIObjects[theobjindex].SetActive(true);
			
			if (!nolog)
				Debug.Log ("an uiobj called 'Solo Obj:'"+theobjindex);
		}
		else 
			Debug.Log ("UIObj index "+theobjindex+" is out of array range");
		
	}

	public void SoloPassPanel (int theobjindexPlusmatchnum) {
		//Bit of a hack, not so bulletproof
		//matchnum should never be above 9, as specified
		//in the inspector. So, To store two values in
		//one, we put the menu/panel index EXPONENT 10

		int theobjindex = Mathf.FloorToInt(theobjindexPlusmatchnum * 0.1f);
		int matchnum = theobjindexPlusmatchnum - theobjindex*10;
		
		SoloUIObj(theobjindex);
		OkPasscodeButton.SendMessage("AssignTargetCode",currentpasscode);
		OkPasscodeButton.SendMessage("AssignmenuNumber",matchnum);
	}

	public void EnableUIObj (int theobjindex) {
		if (theobjindex < UIObjects.Length)
			UIObjects[theobjindex].SetActive(true);
		else 
			Debug.Log ("UIObj index "+theobjindex+" is out of array range");
	}

	public void DisableUIObj (int theobjindex) {
		if (theobjindex < UIObjects.Length)
			UIObjects[theobjindex].SetActive(false);
		else 
			Debug.Log ("UIObj index "+theobjindex+" is out of array range");
	}

	public void StorePasscode(string thepasscode) {
		currentpasscode = thepasscode;
		Debug.Log("passcode stored in canvas");
	}

	public void StopJoinCountDown () {
		CountDowning = false;
	}

	public IEnumerator StartJoinCountDown() {

		Debug.Log("started cjoin countdown");

		if (CountDowning) {
			//not precise, gets counted down by multiple users triggering
			countdown = 0f;
			yield break;
		}

		CountDowning = true;
		countdown = 10f;

		while (countdown > 0f) {
			yield return null;
			countdown -= Time.deltaTime;
			if (!CountDowning)
				yield break;
		}
		CountDowning = false;

		NWM.SendMessage("PlayerQuit");
		SoloUIObj(6);
	}


	// Frame update calls
	public void Update () {
	}

	public void Main () { 
	}
}
