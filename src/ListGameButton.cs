/*
 * Acts as one entry in a game list. AssignOriginalName must run first: it stores the name and
 * reads its last three characters as a passcode, where "000" means none. JoinOrPass then sends a
 * passcoded game to a passcode panel, or joins match menuNumber directly. AffectButtonSprite picks
 * the option icon from an int.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ListGameButton : MonoBehaviour {
	
	public GameObject canvasMNGR;
	public GameObject GameMNGR;
	public Transform NWM;
	public int menuNumber;
	public int joinPanelIndex = 3;
	public int passPanelIndex = 2;
	public Transform optionButton;
	public Sprite empty;
	public Sprite oneguy;
	public Sprite twoguys;
	public Sprite threeguys;
	public Sprite lockkun;
	private string originalname;
	private bool passcoded;
	private string gamepasscode;
	private Image guypic;
	private bool loaded;

	public virtual void AssignOriginalName (string thename) {
		originalname = thename;
		loaded = true;
		// This exact name is "000"-coded and not loaded, so JoinOrPass does nothing for it.
		if(thename=="........000")loaded=false;
		// Keeps only the last three characters, so "Rink123" gives "123". The name needs at least
		// three characters.
		string thecode = thename.Remove(0,thename.Length-3);
		if(thecode !="000"){
			passcoded = true;
			gamepasscode = thecode;
		}else{
			passcoded = false;
			gamepasscode = "000";
		}
	}
	
	public virtual void AffectButtonSprite (int spriteType) {
		guypic = optionButton.GetComponent<Image>();
		if(spriteType==0)guypic.sprite=empty;
		if(spriteType==1)guypic.sprite=oneguy;
		if(spriteType==2)guypic.sprite=twoguys;
		if(spriteType==3)guypic.sprite=threeguys;
		// Any value outside 0–4 leaves the current sprite unchanged.
		if(spriteType==4)guypic.sprite=lockkun;
	}
	
	public virtual void JoinOrPass () {
		if(passcoded){
			canvasMNGR.SendMessage("StorePasscode", gamepasscode);
			// Packs two numbers into one; panel index 2 and menuNumber 5 send 25.
			canvasMNGR.SendMessage("SoloPassPanel", passPanelIndex*10+menuNumber);
			GameMNGR.SendMessage("NommePatinoire", originalname);
			return;
		}else if (loaded){
			canvasMNGR.SendMessage("SoloUIObj", joinPanelIndex);
			NWM.SendMessage("JoinMatchNumber", menuNumber);
			NWM.SendMessage("relayGameOptions", false);
			GameMNGR.SendMessage("NommePatinoire", originalname);
			return;
		}
	}
	
	public virtual void Start () {}
	
	public virtual void Update () {}
}
