/*
 * Animates a flipchart by swapping materials on a page and a page-holder and sending them texture
 * and animation messages, so that a flip shows the rules, a player menu, a turn page or a win
 * page. Each flip runs as a coroutine guarded by the shared flippingout flag, and QueuePageTurn
 * orders overlapping turn requests through the turnstack counter. Click moves through the states
 * atrule, firstturnneeded and atflipchart, and uses SendMessage to tell the game manager and the
 * launch-pad manager when the player leaves the chart. ResetMe stops every coroutine and restores
 * the starting flags.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class flipchartMGMT : MonoBehaviour
{
	public Transform menuObj;
	
	public Transform page;
	public Transform pageHold;
	public float holdDelay = 1;
	
	public Material menumat;
	public Material rulemat;
	public Material holdmat;
	public Material animmat;
	
	public Transform gameMNGR;
	public Transform lpadMNGR;
	public float oriXpos; 
	
	public AudioClip clicksound;

	private AudioSource source;
	
	private int matcycle;
	
	/// <summary>
	/// Counts turn flips that are queued or running. QueuePageTurn adds one, and each NewPageTurn
	/// removes one, whether it finishes or is rejected.
	/// </summary>
	private int turnstack = 0;
	/// <summary>
	/// Turn column of the latest request, used in log messages. Turn pages are indexed as
	/// turncol-2.
	/// </summary>
	private int nowturncol = 2;
	
	private bool atflipchart;
	private bool flippingout;
	private bool othersdone;
	private bool stonelaunched;
	private bool menudisplayed;
	private bool atrule;
	private bool firstturnneeded;
	
	/// <summary>
	/// Hides the menu here so it starts hidden. This needs menuObj to be assigned.
	/// </summary>
	public virtual void Awake () {
		source = GetComponent<AudioSource>();
		HideMenu();
	}
	
	public virtual void Start () {
		PageHoldSwitchRegMat();
		pageHold.SendMessage("ScaleTexture", 8);
	}
	
	public virtual void ImAtRuleShow () {
		gameMNGR.SendMessage("FCShieldOn");
		atflipchart = true;
		atrule = true;
		flippingout = true;
		StartCoroutine(PageTurnRule(true));
	}
	
	public virtual void ImAtFirstSelec () {
		atrule = false;
		StartCoroutine(PageTurnPlayers(true));
		firstturnneeded = true;
	}
	
	public virtual IEnumerator Click () {
		//if its first time, create first turn
		gameMNGR.SendMessage("FCShieldOn");
		// While the rules are shown, a click only opens the player menu. The click after that
		// starts the first turn through firstturnneeded.
		if (atrule) {
			ImAtFirstSelec();
			yield break;		
		}
		
		if (firstturnneeded) {
			source.PlayOneShot(clicksound, 1);
			gameMNGR.SendMessage("FlipchartClicked", true);
			lpadMNGR.SendMessage("AskLaunchDelay", 1.5f);
			gameMNGR.SendMessage("NewTurn");
			firstturnneeded = false;
			atflipchart = false;
			yield break;
		}
		
		//if were not at flipchart, turn page and go in
		if(!atflipchart) {
			// The player is entering the chart, so the player menu is flipped in.
			gameMNGR.SendMessage("FlipchartClicked", false);
			StartCoroutine(PageTurnPlayers(true));
			atflipchart = true;
			
		//if were at flipchart, check if its the last to do
		} else if (!(othersdone || stonelaunched)) {
			// Leaving the chart while no other player is done and no stone has launched this turn.
			// The launch pad is asked for a 1 s delay and a stone reboot.
			atflipchart = false;
			source.PlayOneShot(clicksound, 1);
			gameMNGR.SendMessage("FlipchartClicked", true);
			lpadMNGR.SendMessage("AskLaunchDelay", 1.0f);
			lpadMNGR.SendMessage("RebootPlayerStone");
			print("FLIPCHART: outed from turn and asked for reboot ");
			yield return new WaitForSeconds(holdDelay);
		} else {
			// Another player is done or the stone already launched, so the player leaves without a
			// new launch.
			atflipchart = false;
			print("FLIPCHART: outed from turn with no need for launch: othersdone: "+othersdone+" , stonelaunched: "+stonelaunched);
			gameMNGR.SendMessage("FlipchartClicked", true);}
	}
		
	public virtual void StoneHasLaunched () {
		stonelaunched = true;
	}
	
	/// <summary>
	/// Moves the menu to y 0 and broadcasts PopIt to it and its children. HideMenu does the reverse
	/// with y 10 and ShrinkIt.
	/// </summary>
	public virtual void PopUpMenu () {
		Vector3 position = menuObj.localPosition; 
		position.y = 0; 
		menuObj.localPosition = position;
		
		menuObj.BroadcastMessage("PopIt");
		menudisplayed = true;
	}
	
	public virtual void HideMenu () {
		Vector3 position = menuObj.localPosition; 
		position.y = 10; 
		menuObj.localPosition = position;
		
		menuObj.BroadcastMessage("ShrinkIt");
		menudisplayed = false;
	}
	
	public virtual void PageSwitchRegMat () {
		Renderer pagerndr = page.GetComponent<Renderer>();
		pagerndr.sharedMaterial = animmat;
	}
	
	public virtual void PageHoldSwitchRegMat () {
		Renderer pageholdrndr = pageHold.GetComponent<Renderer>();
		pageholdrndr.sharedMaterial = holdmat;
	}
	
	public virtual void PageSwitchRuleMat () {
		Renderer pagerndr = page.GetComponent<Renderer>();
		pagerndr.sharedMaterial = rulemat;
	}
	
	public virtual void PageHoldSwitchRuleMat () {
		Renderer pageholdrndr = pageHold.GetComponent<Renderer>();
		pageholdrndr.sharedMaterial = rulemat;
	}
	
	public virtual void PageSwitchMenuMat () {
		Renderer pagerndr = page.GetComponent<Renderer>();
		pagerndr.sharedMaterial = menumat;
	}
	
	public virtual void PageHoldSwitchMenuMat () {
		Renderer pageholdrndr = pageHold.GetComponent<Renderer>();
		pageholdrndr.sharedMaterial = menumat;
	}
	
	/// <summary>
	/// Each call takes a ticket equal to turnstack before incrementing it. Ticket 0 starts at once,
	/// and ticket n waits, polling every 0.1 s, until turnstack falls to n or below. For example,
	/// tickets 0 and 1 leave turnstack at 2, and ticket 1 waits until the first flip brings it to
	/// 1.
	/// </summary>
	public virtual IEnumerator QueuePageTurn (int turncol) {
		nowturncol = turncol;
		var myturn = turnstack;
		turnstack++;
		while (myturn > 0 && turnstack > myturn) {
			yield return new WaitForSeconds(0.1f);}
		StartCoroutine(NewPageTurn(turncol));
	}
		
	public virtual IEnumerator NewPageTurn (int turncol) {
		gameMNGR.SendMessage("FCShieldOn");
		//If already flipping, return and warn
		if (flippingout) {
			print("newpageturn flipping for turn"+nowturncol+", returned for turn"+turncol);
			turnstack -= 1;
			yield break;}
		
		//Start the animation
		flippingout = true;
		// Clears stonelaunched so that Click checks only this turn's stone.
		stonelaunched = false;
		nowturncol = turncol;
		PageSwitchRegMat();
		// Turn column 2 maps to texture index 0, column 3 to index 1, and so on.
		page.SendMessage("ScaleTexture", turncol-2);
		page.SendMessage("PlayOnce");
		source.PlayDelayed(0.3f);
		yield return new WaitForSeconds(holdDelay);
		
		//Change to holder before the end to provide time to Distant model change
		PageHoldSwitchRegMat();
		pageHold.SendMessage("ScaleTexture", turncol-2);
		
		if (menudisplayed) HideMenu();
		// Waits one frame before clearing flippingout and dropping the shield.
		yield return null;
		flippingout = false;
		gameMNGR.SendMessage("StopFlipping");
		gameMNGR.SendMessage("FCShieldOff");
		turnstack -= 1;
	}
	
	/// <summary>
	/// Waits for any running flip, pulls the player off the chart, then flips to texture index 8.
	/// </summary>
	public virtual IEnumerator PageTurnWin () {
		gameMNGR.SendMessage("FCShieldOn");
		while (flippingout) yield return null;
		if (atflipchart) gameMNGR.SendMessage("EscapeFromFC");
		PageSwitchRegMat();
		page.SendMessage("ScaleTexture", 8);
		page.SendMessage("PlayOnce");
		source.PlayDelayed(0.3f);
		yield return new WaitForSeconds(holdDelay);
		PageHoldSwitchRegMat();
		pageHold.SendMessage("ScaleTexture", 8);
		if (menudisplayed) HideMenu();
		if (atflipchart) atflipchart = false;
	}
	
	/// <summary>
	/// When visible is false, only the holder material is set, with no animation or delay.
	/// </summary>
	public virtual IEnumerator PageTurnRule (bool visible) {
		flippingout = true;
		if (visible) {
		PageSwitchRuleMat();
		page.SendMessage("DefaultUV");
		page.SendMessage("PlayOnce");
		source.PlayDelayed(0.3f);
		yield return new WaitForSeconds(holdDelay);}
		PageHoldSwitchRuleMat();
		flippingout = false;
		gameMNGR.SendMessage("StopFlipping");
		gameMNGR.SendMessage("FCShieldOff");
	}
	
	public virtual IEnumerator PageTurnPlayers (bool visible) {
		gameMNGR.SendMessage("FCShieldOn");
		// A request made during another flip is dropped here.
		if (flippingout) {
			print("pageturnplayers flipping for turn"+nowturncol);
			yield break;
		}
		while (flippingout) yield return null;
		flippingout = true;
		if (visible) {
		PageSwitchMenuMat();
		page.SendMessage("DefaultUV");
		page.SendMessage("PlayOnce");
		source.PlayDelayed(0.3f);
		yield return new WaitForSeconds(holdDelay);}
		PageHoldSwitchMenuMat();
		pageHold.SendMessage("DefaultUV");
		PopUpMenu();
		yield return null;
		flippingout = false;
		gameMNGR.SendMessage("StopFlipping");
		gameMNGR.SendMessage("FCShieldOff");
	}
	
	/// <summary>
	/// StopAllCoroutines can interrupt a flip mid-way, so the flip flags and turnstack are reset by
	/// hand. HideMenu also clears menudisplayed.
	/// </summary>
	public virtual void ResetMe () {
		StopAllCoroutines();
		stonelaunched = false;
		PageSwitchRegMat();
		PageHoldSwitchRegMat();
		turnstack = 0;
		nowturncol = 2;
		atflipchart = false;
		flippingout = false;
		othersdone = false;
		pageHold.SendMessage("ScaleTexture", 8);
		HideMenu();
		}
		
	/// <summary>
	/// Sets othersdone so that a Click exit skips the stone reboot. It then polls every 0.05 s
	/// until the player leaves the chart, waits 1 s more, and reports ImDone.
	/// </summary>
	public virtual IEnumerator RYouDone () {
		othersdone = true;
		while (atflipchart) yield return new WaitForSeconds(0.05f);
		yield return new WaitForSeconds(1);
		gameMNGR.SendMessage("ImDone");
		othersdone = false;
	}
	
	/// <summary>
	/// Moves the chart back to oriXpos on x. HideAndMute moves it to x 10.
	/// </summary>
	public virtual void ShowAndActivate () {
		Vector3 position = transform.position; 
		position.x = oriXpos; 
		transform.position = position; 
	}
	
	public virtual void HideAndMute () {
		Vector3 position = transform.position; 
		position.x = 10; 
		transform.position = position; 
	}
	
	public virtual void Update () {
	}
	
	public virtual void Main () {
	}
}
