/*
 * Runs a launch pad in Unity. It spawns a stone for the current turn, moves it across lanes and
 * shows lane and power through the renderer material's _Lane and _Gauge floats. The stone is fired
 * with its Pierre2 Slide coroutine. A local turn starts with LoadStone; Update then follows the
 * mouse to pick the lane and sweeps SlingCurven until LocalLaunch or LocalLaunchBpPow fires. CPU
 * and remote turns start with LoadStoneCPU or LoadStoneOnline and fire through RequestLaunch or
 * RemoteLaunch, which step the stone to a lane and wait for the gauge to enter a window. Shared
 * flags (loaded, loadedCpu, cpuactive, newlaneDest, loadedcol) decide which paths may run, and
 * results go to myLocalPlayer by SendMessage.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class LpadMGMT : MonoBehaviour {

	/// <summary>
	/// Start sets SlingCurven to PingPong, so Update's Evaluate(Time.time*speed) sweeps the gauge
	/// back and forth between the curve's end values. SlingCurveb is set to Loop and is used by
	/// BeautyBlink.
	/// </summary>
	public AnimationCurve SlingCurven = new AnimationCurve (new Keyframe (0, 0), new Keyframe (1, 1));  
	public AnimationCurve SlingCurveb = new AnimationCurve (new Keyframe (0, 0), new Keyframe (1, 1));  
	public float speed = 1.5f;
	public Color32[] gridColors;	
	public Transform flipchartMNGR;
	public Transform[] pierres;
	private AudioSource source;
	/// <summary>
	/// Every loaded stone spawns here, with y replaced by colheight. Its z is also the fixed z used
	/// by TrackLane, and its absolute z is the base distance in RequestLaunch lengths.
	/// </summary>
	public Vector3 defaultStonePos = new Vector3(2.25f,0,-13);
	/// <summary>
	/// Local power is slingVal*throwPow+minPow, so with the defaults a gauge of 0 gives 4 and a
	/// gauge of 1 gives 16. CPU and remote launches divide a length by throwPow+minPow to get a
	/// gauge fraction.
	/// </summary>
	public float throwPow = 12;
	public float minPow = 4;
	public Transform grid;
	public Transform coucou;
	public Renderer rend;
	private float slingVal = 0;
	private bool imactive = false;
	private bool cpuactive = false;
	private bool loaded = false;
	private bool loadedCpu = false;
	private bool online = false;
	private bool open = false;
	/// <summary>
	/// Colour of the stone now on the pad, or 0 when none is loaded. The load methods index pierres
	/// and gridColors with red-2, so colour values start at 2.
	/// </summary>
	private int loadedcol = 0;
	public float laneDetectOffsetX = 0;
	public float laneRatio = 0.1f;
	public float laneOffset = 0.1f;
	public float laneXZero = 0.5f;
	/// <summary>
	/// Width of one lane. Lane n (counted from 1) covers x from (n-1)*blocksize to n*blocksize, and
	/// RequestLaunch counts columns in the same unit.
	/// </summary>
	public float blocksize = 0.35f;
	public float laneLenght = 1;
	public float offsetL = 0.2f;
	public bool showHideGizmos = true;
	public GameObject LpadObj;
	/// <summary>
	/// The load methods set this to red*0.001, so each colour's stone sits at a slightly different
	/// height.
	/// </summary>
	private float colheight = 0.002f;
	public AudioClip launchsound;
	public AudioClip lanesound;
	public AudioClip outsound;
	private int mycolor = 0;
	public Transform myLocalPlayer;
	public Color32 RemoteGaugeColor;
	public Transform launchButton;

	private Vector2 pointedpos = Vector2.zero;
	/// <summary>
	/// The load and reset methods put every new stone in lane 5.
	/// </summary>
	private int activelane = 5;
	/// <summary>
	/// 15 lies outside the lanes 2..8 that TrackLane accepts, so after a reset the first valid lane
	/// always counts as a change and plays the click.
	/// </summary>
	private int oldlane = 15;
	private bool askedReset = false;
	private bool trackingLane = false;
	private float cpudelay = 0;
	private Transform playStone = null;


	[Range(0,1)] public float laneClckVol = 0.5f;

	[Range(0,5)] public float cpuClumsiness = 1;

	/// <summary>
	/// Holds 0, 1 or 2. UpdateSpeed maps these to full, three quarters and half of speedori, and
	/// SampleLaneNW sends it as the tens digit of each lane sample.
	/// </summary>
	private int speedstate = 0;
	private float speedori = 1.5f;
	private bool samplingLane = false;
	private bool cancelSamples = false;
	/// <summary>
	/// Set by RemoteLaunch so that any running MoveToLane stops and LanePingDelivered starts no new
	/// moves.
	/// </summary>
	private bool newlaneDest = false;
	/// <summary>
	/// Raised for one frame by LanePingDelivered so that an older MoveToLane exits before the new
	/// one starts.
	/// </summary>
	private bool resetlaneping = false;
	private int lanetoreach = 5;
	private bool remoteplay = false;
	private bool passworded = false;
	private bool intraining = false;

	/// <summary>
	/// CtxCmdAreYouLoaded adds this fraction to loadedcol in the value it sends. It is capped at
	/// 0.89 when set and reset to 0.99.
	/// </summary>
	private float countDownProgress = 0.99f;


public void Awake () {
	source = GetComponent<AudioSource>();

}

/// <summary>
/// speedori keeps the inspector speed so UpdateSpeed can scale from it. The wrap modes let the
/// curves be evaluated at times past their last key.
/// </summary>
public void Start () {  
	speedori = speed;	
	SlingCurven.postWrapMode = WrapMode.PingPong;
	SlingCurveb.postWrapMode = WrapMode.Loop;	

    rend = LpadObj.GetComponent<Renderer>();
  
   
    oldlane = 15;
    
}



public void AskLaunchDelay(float thedelay) {
	cpudelay = thedelay;
}

public void InitPlayerColor(Color32[] thecolors) {
	gridColors = thecolors;
}

/// <summary>
/// Stops coroutines first so a pending load, lane move or launch cannot carry on after the flags
/// are cleared.
/// </summary>
public void ResetMNGR () {
	StopAllCoroutines ();
	ResetMe ();
	if (online) {
		ResetNW();	
	}
}

public void ResetMe() {
    oldlane = 15;
	CleanColor ();
	loaded = false;
	loadedCpu = false;
	playStone = null;
	colheight = 0.2f;
	trackingLane = false;
	cpudelay = 0;
	cancelSamples = false;
	newlaneDest = false;
	samplingLane = false;
	newlaneDest = false;
	activelane = 5;
	// The shader's lane position is lane*laneRatio+laneOffset, here for lane 5.
	rend.sharedMaterial.SetFloat("_Lane",5*laneRatio+laneOffset);
	cpuactive = false;
	resetlaneping = false;
	remoteplay = false;
	launchButton.SendMessage("LightOff");
}
public void ResetNW() {
	open = false;
	loadedcol = 0;
	cancelSamples = false;
	newlaneDest = false;
	samplingLane = false;
	activelane = 5;
	rend.sharedMaterial.SetFloat("_Lane",5*laneRatio+laneOffset);
	resetlaneping = false;
	countDownProgress = 0.99f;
	speedstate = 0;
	UpdateSpeed(speedstate);
	
}

/// <summary>
/// Acts only while a stone is loaded. It destroys the stone, clears the gauge and sends rebootTurn
/// to the parent so the turn restarts.
/// </summary>
public void RebootPlayerStone() {
	Debug.Log ("Function REBOOTPLAYERSTONE triggered");
	if (loaded || loadedCpu) {
		Destroy(playStone.gameObject);
		playStone = null;
		loaded = false;
		loadedCpu = false;
		slingVal = 0;
		imactive = false;
		CleanColor ();
		oldlane = 15;
		Debug.Log ("Lpad received reboot request");
		transform.parent.SendMessage("rebootTurn");
	} else {
	Debug.Log ("Lpad received reboot request but wasnt loaded!!");
	}
}



public void OnlineModeOn(){
	online = true;
}

public void OnlineModeOff(){
	online = false;
}

public void openlauncher () {
	open = true;
	remoteplay = false;
}
public void closelauncher () {
	open = false;
	loaded = false;
	remoteplay = true;
}
public void MycolIs(int thecolor) {
}

public void HeresYourGuy (Transform myguy) {
     myLocalPlayer = myguy;
     ResetNW();
}

public IEnumerator CtxCmdUnregisterIt() {
	yield return new WaitForSeconds (0.1f);
	myLocalPlayer.SendMessage("FindWhoDisconnected");
}

public void CountDownProgressIs (float progress) {
	// The cap keeps colour plus progress below the next whole number. For example, colour 3 with
	// progress 0.5 is sent as 3.5, which LoadStoneOnline splits back apart.
	countDownProgress = Mathf.Clamp(progress, 0, 0.89f);
}

public void CtxCmdAreYouLoaded (Transform caller) {
	caller.SendMessage("ColLoadedNowOnServ",loadedcol+countDownProgress);
}

public void GameOptionsAre(bool passornot) {
	passworded = passornot;
}

public void SwitchTraining(bool onoff) {
	intraining = onoff;
}

/// <summary>
/// When time runs out, a loaded local stone is fired with a random gauge value between 0 and 1, and
/// the player is told of the timeout.
/// </summary>
public void TimeUpLaunch () {
	if (!loaded) return;
	loaded = false;
	slingVal = UnityEngine.Random.value;
	LocalLaunch();
	if (myLocalPlayer != null) myLocalPlayer.SendMessage("SendUpTimeOut");
}

/// <summary>
/// Local turn. It waits cpudelay once if one was set, resets the lane and speed, starts a lane
/// sample and spawns a fresh stone, destroying any leftover. Setting loaded and trackingLane then
/// lets Update start mouse tracking and the gauge.
/// </summary>
public IEnumerator LoadStone (int red) {
	Debug.Log("launcher asked to loadstone");
if (cpudelay>0) {
	  yield return new WaitForSeconds(cpudelay);
	  cpudelay = 0;
}
	  loadedcol = red;
	  activelane = 5;
	  rend.sharedMaterial.SetFloat("_Lane",5*laneRatio+laneOffset);
	  UpdateSpeed(speedstate);
	  StartCoroutine(SampleLaneNW(activelane));
	  newlaneDest = false;
	  remoteplay = false;

	colheight = red*0.001f;
	grid.SendMessage("NowTurnIs",red);
	rend.sharedMaterial.SetColor ("_ColorI",gridColors[red-2]);
	if (playStone != null) {
		Destroy(playStone.gameObject);
		Debug.Log ("Had to clean stone before loading!");
	}
	playStone = Instantiate(pierres[red-2]);
	playStone.position = defaultStonePos;
	playStone.position = new Vector3(playStone.position.x, colheight, playStone.position.z);
	playStone.GetComponent<Pierre2>().grid = grid;
	playStone.GetComponent<Pierre2>().coucou = coucou;
	playStone.GetComponent<Pierre2>().redness = red;

	loaded = true;
	trackingLane = true;
	// The button is lit with the colour offset by 2, the same zero-based index used for
	// gridColors.
	launchButton.SendMessage("LightOn",loadedcol-2);
	Debug.Log("Lpad asked launcher to light on");
	countDownProgress = 0.99f;
}

/// <summary>
/// Same as LoadStone, but for a CPU turn. Speed state 0 is used, the gauge takes RemoteGaugeColor
/// when online, and loadedCpu is set instead of loaded so mouse tracking stays off. Finally the
/// grid is asked to compute its target for this colour.
/// </summary>
public IEnumerator LoadStoneCPU (int red) {
	Debug.Log("launcher asked to loadstoneCPU");
if (cpudelay>0) {
	  yield return new WaitForSeconds(cpudelay);
	  cpudelay = 0;
}
	grid.SendMessage("NowTurnIs",red);
	colheight = red*0.001f;
	loadedcol = red;
	activelane = 5;
	UpdateSpeed(0);
	StartCoroutine(SampleLaneNW(activelane));
	rend.sharedMaterial.SetFloat("_Lane",5*laneRatio+laneOffset);
	newlaneDest = false;
	remoteplay = true;
	if (online) rend.sharedMaterial.SetColor ("_ColorI",RemoteGaugeColor);
	else rend.sharedMaterial.SetColor ("_ColorI",gridColors[red-2]);
	if (playStone != null) {
		Destroy(playStone.gameObject);
		Debug.Log ("Had to clean stone before loading!");
	}
	playStone = Instantiate(pierres[red-2]);
	playStone.GetComponent<Pierre2>().grid = grid;
	playStone.GetComponent<Pierre2>().coucou = coucou;
	playStone.GetComponent<Pierre2>().redness = red;
	playStone.position = defaultStonePos;
	playStone.position = new Vector3(playStone.position.x, colheight, playStone.position.z);
	loadedCpu = true;
	grid.SendMessage("ComputeGrid",red);
}

/// <summary>
/// Loads a remote player's stone from a float that packs colour and countdown progress, in the form
/// CtxCmdAreYouLoaded produces.
/// </summary>
public IEnumerator LoadStoneOnline (float redfloat) {
if (cpudelay>0) {
	  yield return new WaitForSeconds(cpudelay);
	  cpudelay = 0;
}
   // The 0.005 margin keeps float error from flooring just below the whole number. For example,
   // 3.5 gives red 3 and countdownp 0.5.
   var red = Mathf.FloorToInt(redfloat+0.005f);
   var countdownp = redfloat-red;
	loadedcol = red;
	activelane = 5;
	UpdateSpeed(0);
	rend.sharedMaterial.SetFloat("_Lane",5*laneRatio+laneOffset);
	newlaneDest = false;
	// cpuactive lets Update animate the gauge for this stone.
	cpuactive=true;
	remoteplay = true;

	colheight = red*0.001f;
	grid.SendMessage("NowTurnIs",red);
	rend.sharedMaterial.SetColor ("_ColorI",RemoteGaugeColor);
	if (playStone != null) {
		Destroy(playStone.gameObject);
		Debug.Log ("Had to clean stone before loading!");
	}
	playStone = Instantiate(pierres[red-2]);
	playStone.GetComponent<Pierre2>().grid = grid;
	playStone.GetComponent<Pierre2>().coucou = coucou;
	playStone.GetComponent<Pierre2>().redness = red;
	playStone.position = defaultStonePos;

	playStone.position = new Vector3(playStone.position.x, colheight, playStone.position.z);

	loadedCpu = true;
}

/// <summary>
/// The integer part of tgtcell is a cell index with 9 columns per lane group, and the tenths digit
/// counts stones already in front, each taking 0.3 off the length. A tenths digit of 9 means a
/// clean launch with a fixed length. For example, 23.2 gives cell 23, lane 2, column 5 and 2 prior
/// stones, so the length is 13+1.75+0.175-0.6 = 14.325 plus the miss.
/// </summary>
public IEnumerator RequestLaunch(float tgtcell) {
	if (loadedcol==0) Debug.Log("AAAiie, launcherCol not ready when cpu launched, who's busy?");
	if (mycolor != 0) myLocalPlayer.SendMessage("Imbusy",mycolor);
   float prevstones = 0;
   bool cleanLaunch = false;
   
   prevstones = (tgtcell - Mathf.FloorToInt(tgtcell));
   prevstones *= 10;
   prevstones = Mathf.RoundToInt(prevstones);
   if (prevstones == 9) {
     prevstones = 0;
     cleanLaunch = true;
   }
   tgtcell = Mathf.FloorToInt(tgtcell);
   int thelane = Mathf.FloorToInt(tgtcell/9);
   float thecolumn = tgtcell - thelane*9;
   float themiss = UnityEngine.Random.value;
   // Integer Random.Range(-1,1) yields -1 or 0, and Mathf.Sign maps 0 to 1, so thesign is -1 or
   // +1.
   float thesign = Mathf.Sign(UnityEngine.Random.Range(-1,1));
   // Squaring favours small misses. At clumsiness 1 the miss stays within ±0.35 and is truncated
   // toward zero to hundredths.
   themiss *= themiss;
   themiss = themiss*0.35f*cpuClumsiness*thesign;
   themiss *= 100;
   themiss = Mathf.Floor(themiss);
   themiss *= 0.01f;
   
   
   float thelength = Mathf.Abs(defaultStonePos.z) + blocksize*thecolumn + blocksize*0.5f + themiss;
   thelength -= 0.3f*prevstones;
   
   if (cleanLaunch) {
     thelength = Mathf.Abs(defaultStonePos.z) + 2.975f + themiss;
     print ("cleanlaunched");
   }
   
   thelength = Mathf.Floor(thelength*100);
   thelength *= 0.01f;
	cpuactive = true;
 
	// The lane becomes 1-based. The stone then steps one lane every half second from lane 5 toward
	// it.
	thelane++;
	int deltalane = thelane-5;
	int deltabs = Mathf.Abs(deltalane);
	rend.material.SetFloat("_Lane",5*laneRatio+laneOffset);
	for (int i = 1; i<deltabs+1; i++) {
		yield return new WaitForSeconds(0.5f);
		playStone.position += new Vector3(blocksize * Mathf.Sign(deltalane), 0, 0);
		float hlLane = 5 + i*Mathf.Sign(deltalane);
		rend.sharedMaterial.SetFloat("_Lane",hlLane*laneRatio+laneOffset);
	}
  // Launch waits until the sweeping gauge lies between fraction-0.15 and fraction-0.1. For
  // example, a length of 14.33 over 16 gives 0.8956, so slingVal must fall in 0.7456..0.7956. The
  // stone still slides thelength, not the gauge value.
  float thegaugefrac = thelength/(throwPow+minPow);
   while (slingVal < thegaugefrac-0.15f || slingVal > thegaugefrac-0.1f) yield return null;
    cpuactive = false;
	source.PlayOneShot(launchsound,1);

	flipchartMNGR.SendMessage("StoneHasLaunched");
	// Packs colour, lane and length, the layout RemoteLaunch reads back.
	Vector3 launchdetails = new Vector3(loadedcol,thelane,thelength);
	if (myLocalPlayer != null) myLocalPlayer.SendMessage("CommandeSendUpLaunchInfo",launchdetails);
	if (mycolor != 0) myLocalPlayer.SendMessage("Imbusy",mycolor);
	StartCoroutine(playStone.GetComponent<Pierre2>().Slide (thelength,0,0));
	playStone = null;
	loadedCpu = false;
	loadedcol = 0;
	yield return new WaitForSeconds(1.0f);
	slingVal = 0;
	CleanColor ();
	oldlane = 15;
}

/// <summary>
/// Replays a launch sent by another player. Setting newlaneDest and yielding one frame lets any
/// MoveToLane stop. The stone then steps from activelane to the sent lane every 0.15 s and waits
/// for the same gauge window as RequestLaunch.
/// </summary>
public IEnumerator RemoteLaunch (Vector3 launchdetails) {
  if (loadedcol==0) {
    Debug.Log("AAAiie, launcherCol not ready when launched, who's busy?");
    yield break;
  }
  if (mycolor != 0) myLocalPlayer.SendMessage("Imbusy",mycolor);
	newlaneDest = true;
	yield return null;
	
	
	
	int thered = Mathf.RoundToInt(launchdetails.x);
	int thelane = Mathf.RoundToInt(launchdetails.y);
	float thelength = launchdetails.z;
	
	cpuactive = true;
	
	var startlane = activelane;
    int deltalane = thelane-startlane;
    int deltabs = Mathf.Abs(deltalane);
    rend.material.SetFloat("_Lane",startlane*laneRatio+laneOffset);
    for (int i = 1; i<deltabs+1; i++) {
    float tick = 0;
      while (tick < 0.15f) {
        tick += Time.deltaTime;
        yield return null;
      }
		
		playStone.position += new Vector3(blocksize * Mathf.Sign(deltalane), 0, 0);
		float hlLane = startlane + i*Mathf.Sign(deltalane);
		rend.sharedMaterial.SetFloat("_Lane",hlLane*laneRatio+laneOffset);
		activelane = (int)hlLane;
	}
  float thegaugefrac = thelength/(throwPow+minPow);
   while (slingVal < thegaugefrac-0.15f || slingVal > thegaugefrac-0.1f) yield return null;
    cpuactive = false;
	source.PlayOneShot(launchsound,1);

	flipchartMNGR.SendMessage("StoneHasLaunched");
	loadedcol = 0;
	StartCoroutine(playStone.GetComponent<Pierre2>().Slide (thelength,0,0));
	playStone = null;
	loadedCpu = false;
	yield return new WaitForSeconds(1.0f);
	slingVal = 0;
	CleanColor ();
	oldlane = 15;
}

/// <summary>
/// Power comes from the current gauge: slingVal 0.5 gives 0.5*12+4 = 10, truncated to hundredths.
/// The lane comes from the stone's x: 1.575/0.35 = 4.5, floored to 4, plus 1 gives lane 5.
/// </summary>
public void LocalLaunch () {
	loadedcol = 0;
	source.PlayOneShot(launchsound,1);
	flipchartMNGR.SendMessage("StoneHasLaunched");
	var thepow = slingVal*throwPow+minPow;
	thepow *= 100;
  thepow = Mathf.Floor(thepow);
  thepow *= 0.01f;
	var thepos = playStone.position.x/blocksize;
	var thelane = Mathf.FloorToInt(thepos)+1;
	Vector3 launchdetails = new Vector3(playStone.GetComponent<Pierre2>().redness,thelane,thepow);
	if (myLocalPlayer != null) myLocalPlayer.SendMessage("CommandeSendUpLaunchInfo",launchdetails);
	if (mycolor != 0 && myLocalPlayer != null) myLocalPlayer.SendMessage("Imbusy",mycolor);
	StartCoroutine(playStone.GetComponent<Pierre2>().Slide (thepow,0,0));
	loaded = false;
	loadedCpu = false;
	playStone = null;
	slingVal = 0;
	oldlane = 15;
	CleanColor ();
	trackingLane = false;
}

/// <summary>
/// Same as LocalLaunch, except the power is supplied by the caller instead of read from the gauge.
/// </summary>
public void LocalLaunchBpPow (float BpPow) {
	loadedcol = 0;
	source.PlayOneShot(launchsound,1);
	flipchartMNGR.SendMessage("StoneHasLaunched");
	var thepow = BpPow;
	thepow *= 100;
    thepow = Mathf.Floor(thepow);
    thepow *= 0.01f;
	var thepos = playStone.position.x/blocksize;
	var thelane = Mathf.FloorToInt(thepos)+1;
	Vector3 launchdetails = new Vector3(playStone.GetComponent<Pierre2>().redness,thelane,thepow);
	if (myLocalPlayer != null) myLocalPlayer.SendMessage("CommandeSendUpLaunchInfo",launchdetails);
	if (mycolor != 0 && myLocalPlayer != null) myLocalPlayer.SendMessage("Imbusy",mycolor);
	StartCoroutine(playStone.GetComponent<Pierre2>().Slide (thepow,0,0));
	loaded = false;
	loadedCpu = false;
	playStone = null;
	slingVal = 0;
	oldlane = 15;
	CleanColor ();
	trackingLane = false;
}
public void Unclick () {
	trackingLane = false;
	pointedpos = Vector2.zero;
	oldlane = 15;
	launchButton.SendMessage("LightOff");
	Debug.Log("Lpad asked launcher to light off");
	CleanColor();
}

/// <summary>
/// Acts only while a local stone is tracked. A power above 1 is used as given; otherwise the stone
/// fires with the current gauge.
/// </summary>
public void ClickFromOutside (float bplaunchpow) {
	if (trackingLane && loaded) if (bplaunchpow > 1) LocalLaunchBpPow(bplaunchpow);
	else LocalLaunch();
}

public void PlacePlayStone (Vector3 pos) {
	if (loaded) playStone.position = pos;
}

public void Launch (float fraction) {
	if (!loaded) return;
	slingVal = fraction;
	LocalLaunch();
}

public void freePlayer () {

	if (myLocalPlayer != null) myLocalPlayer.SendMessage("Imfree",mycolor);

}

/// <summary>
/// Only one sample runs at a time. Calls made during its 0.5 s window just update lanetoreach, so
/// the sample sent carries the latest lane. Speed state 1 with lane 6 is sent as 16.
/// </summary>
public IEnumerator SampleLaneNW(int lanetoping) {
	lanetoreach = lanetoping;
	if (samplingLane) yield break;
	samplingLane = true;
	float samplewindow = 0;
	while (samplewindow < 0.5f) {
		samplewindow += Time.deltaTime;
		yield return null;
	}
	if (myLocalPlayer != null) myLocalPlayer.SendMessage("LaneSample",speedstate*10+lanetoreach);
	samplingLane = false;
}

/// <summary>
/// Pings are ignored while nothing is loaded. Otherwise the value is decoded, for example 16 into
/// speed 1 and lane 6, and the stone moves there from its current lane.
/// </summary>
public IEnumerator LanePingDelivered (int speedandlane) {
	if (loadedcol==0) yield break;
	resetlaneping = true;
	yield return null;
	resetlaneping = false;
	if (!newlaneDest) {
		var thespeed = Mathf.FloorToInt(speedandlane*0.1f);
		var thelane = Mathf.RoundToInt(speedandlane - thespeed*10);
		UpdateSpeed(thespeed);
		StartCoroutine(MoveToLane(activelane,thelane,0.15f));
	}
}

/// <summary>
/// Steps one lane every lanepause seconds and updates activelane, so a later move starts where this
/// one stopped. It exits early when newlaneDest or resetlaneping is set.
/// </summary>
public IEnumerator MoveToLane (int startlane, int destlane, float lanepause) {
    int deltalane = destlane-startlane;
    int deltabs = Mathf.Abs(deltalane);
    rend.material.SetFloat("_Lane",startlane*laneRatio+laneOffset);
    for (int i = 1; i<deltabs+1; i++) {
      float tick = 0;
      while (tick < lanepause) {
	    if (newlaneDest || resetlaneping) yield break;
        tick += Time.deltaTime;
        yield return null;
      }
		playStone.position += new Vector3(blocksize * Mathf.Sign(deltalane), 0, 0);
		float hlLane = startlane + i*Mathf.Sign(deltalane);
		rend.sharedMaterial.SetFloat("_Lane",hlLane*laneRatio+laneOffset);
		activelane = (int)hlLane;
	}
}

public void CleanColor () {
	rend.sharedMaterial.SetFloat("_Gauge",0);
}

/// <summary>
/// Loops SlingCurveb on the gauge until imactive becomes true, overwriting slingVal as it goes.
/// </summary>
public IEnumerator BeautyBlink () {
	rend.sharedMaterial.SetFloat("_Lane",5*laneRatio+laneOffset);
	float timerb = 0;
	while (!imactive) {
		timerb += Time.deltaTime;
		slingVal = SlingCurveb.Evaluate(timerb);
		rend.sharedMaterial.SetFloat("_Gauge",slingVal*laneLenght+offsetL);
		yield return null;
		}	
}

/// <summary>
/// Cycles 0→1→2→0. The new speed is applied only when the pad is not showing a remote player's
/// stone.
/// </summary>
public void SwitchSpeed () {
	if (speedstate>1) speedstate = 0;
	else speedstate++;
	
	if (!remoteplay) UpdateSpeed(speedstate);
	
}

public void UpdateSpeed (int RemoteSpeed) {
	if (RemoteSpeed<1) speed = speedori;
  else if (RemoteSpeed<2) speed = 0.75f*speedori;
  else speed = 0.5f*speedori;

}

/// <summary>
/// Maps the pointed x to a lane, and only lanes 2..8 move the stone. For example, x 1.2 with no
/// offset gives 1.2/0.35 = 3.43, which becomes lane 4, and the stone snaps to the lane centre x =
/// 4*0.35-0.175 = 1.225. Leaving that range resets oldlane so re-entry clicks.
/// </summary>
public void TrackLane (Vector2 checkpoint) {

  if (!loaded) return;
   activelane = Mathf.FloorToInt((checkpoint.x+laneDetectOffsetX)/blocksize)+1;
		if (activelane>1 && activelane<9) {
			if (activelane != oldlane) {
					source.PlayOneShot(lanesound,laneClckVol);
					oldlane = activelane;
					rend.sharedMaterial.SetFloat("_Lane",(activelane)*laneRatio+laneOffset);
					playStone.position = new Vector3((activelane)*blocksize-blocksize*0.5f,colheight,defaultStonePos.z);
                   	StartCoroutine(SampleLaneNW(activelane));
			}
		} else {
		   oldlane = 15;
		   }
}

/// <summary>
/// For a tracked local stone, a mouse ray that hits this pad's own collider drives TrackLane, and
/// the gauge follows SlingCurven. The second block animates the gauge for CPU and remote stones,
/// whose launch coroutines poll slingVal.
/// </summary>
public void Update () {

	if (trackingLane && loaded) {
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit)) {
		if (hit.transform == transform) {
			pointedpos = new Vector2(hit.point.x, hit.point.z);
			TrackLane(pointedpos);
		}
		}
		// speed scales time, so higher speed states sweep the gauge more slowly.
		slingVal = SlingCurven.Evaluate(Time.time*speed);
		rend.sharedMaterial.SetFloat("_Gauge",slingVal*laneLenght+offsetL);
		
	}
	if (cpuactive && loadedcol != 0) {
		slingVal = SlingCurven.Evaluate(Time.time*speed);
		rend.sharedMaterial.SetFloat("_Gauge",slingVal*laneLenght+offsetL);
	}
	
}
}
