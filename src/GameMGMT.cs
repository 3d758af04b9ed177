/*
 * Drives the board game's flow from one scene object: it starts at the menu or directly in the
 * game, runs the offline turn rotation over four seats, and resets the table when a game ends or
 * the player quits. It reaches other systems only through Unity SendMessage and BroadcastMessage
 * on the inspector-assigned Transforms, so each string names a handler the receiver must
 * implement. Turns advance through nowTurnColor, where colours 2 to 5 stand for seats 1 to 4, and
 * the next turn starts after six systems report ImDone. Stones are found by their Stone tag and
 * can be packed into integer codes and rebuilt from them. Coroutines wait on shared flags such as
 * camdone and flipcharting, which outside callbacks set or clear.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class GameMGMT : MonoBehaviour
{
	/// <summary>
	/// Seat states run from 0 to 2; NewTurn skips a seat at 0, gives it a human turn at 1 and a CPU
	/// turn at 2.
	/// </summary>
	[Range(0,2)]public int player1State = 1;
	[Range(0,2)]public int player2State = 2;
	[Range(0,2)]public int player3State;
	[Range(0,2)]public int player4State = 2;

	/// <summary>
	/// The whole array is broadcast to children in InitGridColors through the InitPlayerColor
	/// handler.
	/// </summary>
	public Color32[] gridColors;
	/// <summary>
	/// Stone prefabs indexed by colour minus 2, so colours 2 to 5 use entries 0 to 3;
	/// PopulateStones needs at least four entries.
	/// </summary>
	public Transform[] stonesObj;
	
	public Transform gridMNGR;
	public Transform mouseMNGR;
	public Transform menuMNGR;
	public Transform guysMNGR;
	public Transform crocoMNGR;
	public Transform coucouMNGR;
	public Transform chevalet;
	public Transform launchPad;
	public Transform cards;
	public Transform compteur;
	public Transform postersMNGR;
	public Transform sono;
	public Transform CrocoMesh;
	public Transform dogPoster;
	public Transform mainLight;
	public Transform shieldPoster;
	public Transform shieldFlipchart;
	public Transform shieldButton1;
	public Transform shieldExit;

	public bool skipMenu;
	public bool skipToOnline;
	public bool dontmanagecamera;

	public float camSpeed = 1f;
	public AnimationCurve camMoveCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
	public AnimationCurve camPivotCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
	[Range(0.0f, 1.0f)] public float scrubCam;

	public bool manageFPS;
	[Range(60, 240)] public int targetFPS = 180;
	private AudioSource source;
	public bool checkAudioPCM;

	/// <summary>
	/// Colour of the next seat to serve, kept between 2 and 5; NewTurn advances it after serving a
	/// seat, so it already points past the seat now playing.
	/// </summary>
	private int nowTurnColor = 2;
	public bool online;
	public bool imServer;
	public Transform myPlayer;
	public bool passwordedGame;
	
	private int mycol;
	
	/// <summary>
	/// Counts ImDone reports; the sixth report triggers AllDone and sets this back to 0.
	/// </summary>
	private int doneSystems;

	/// <summary>
	/// True while RoutineCheckPcm is looping; it stops a second copy from starting, and
	/// StopGameSound clears it to end the loop.
	/// </summary>
	private bool RoutinePcmB;

	/// <summary>
	/// True while a CountDownExit loop runs; clearing it from ResetGame, GoToMenu or
	/// CleanSceneAfterOnline makes that loop quit without going to the menu.
	/// </summary>
	private bool CountDowning;
	private float countdown = 2f;

	private bool turnsPaused;
	private bool atflipchart;
	private bool atBoard;
	private bool flipcharting;
	private bool shownrule;

	/// <summary>
	/// Set by CamFinishedMoving and consumed, then cleared, by the flipchart coroutines once their
	/// wait ends.
	/// </summary>
	private bool camdone;

	private bool donehere;
	private Transform newStone;

	private int previousnote;
	private int spammed;
	private bool onlineSceneSetUp = true;

	private Vector3 colormap = Vector3.zero;

	private bool gridInstancied;

	/// <summary>
	/// Set by CancelForWarp so MaskFirstTravel stops waiting and leaves the black mask in place.
	/// </summary>
	private bool cancelfirsttravel;
	
    public void Awake()
    {
		// The frame-rate cap is applied only when manageFPS is ticked; otherwise Unity's default
		// is left alone.
		if (manageFPS) Application.targetFrameRate = targetFPS;
		source = GetComponent<AudioSource>();
		// Player states and colours are pushed in Awake so children have them before any Start
		// runs.
		InitPlayerStates();
		InitGridColors();
    }

    public void Start()
    {
		cards.SendMessage("MskBlack");
		
		// Both shields get y = 0 at startup; elsewhere the code moves them between 0 and -5 on y,
		// leaving x and z untouched.
		Vector3 transFP = shieldPoster.position;
		transFP.y = 0;
		shieldPoster.position = transFP;
		Vector3 transFC = shieldFlipchart.position;
		transFC.y = 0;
		shieldFlipchart.position = transFC;

		if (!skipMenu)
			StartCoroutine(StartAtMenu());
		else
			StartCoroutine(StartAtGame());
    }

	/// <summary>
	/// Clears the board and restarts play in place without returning to the menu. With withfade the
	/// screen goes black for 0.4 s around the reset and fades back in. Offline, a fresh rotation
	/// begins at colour 2; online, it waits until every stone is gone before telling the local
	/// player the game ended.
	/// </summary>
	public IEnumerator ResetGame(bool withfade)
	{
		// Clearing CountDowning makes any running CountDownExit loop exit on its next frame.
		CountDowning = false;
		atBoard = false;
		camdone = false;

		if(withfade)
		{
			cards.SendMessage("Fade2Black", 0.4f);
			yield return new WaitForSeconds(0.4f);
		}
		
		Vector3 transFP = shieldPoster.position;
		transFP.y = 0;
		shieldPoster.position = transFP;
		Vector3 transFC = shieldFlipchart.position;
		transFC.y = 0;
		shieldFlipchart.position = transFC;
		
		Camera.main.SendMessage("ResetCam");
		turnsPaused = false;
		flipcharting = false;
		
		// DontRequireReceiver keeps these broadcasts silent on objects with no ResetMNGR or
		// ResetMe handler.
		BroadcastMessage("ResetMNGR", SendMessageOptions.DontRequireReceiver);
		chevalet.SendMessage("ResetMe", SendMessageOptions.DontRequireReceiver);
		sono.SendMessage("ResetMe", SendMessageOptions.DontRequireReceiver);
		doneSystems = 0;

		DestroyStones();
		
		if(withfade)
		{   
			yield return new WaitForSeconds(0.1f);
			cards.SendMessage("Fade2Transp", 0.5f);
		}
		if (!online)
		{
			nowTurnColor = 2;
			StartCoroutine(NewTurn());
			if(withfade) sono.SendMessage("PlayCap");
		}
		else
		{
			// Starts above zero only so the loop runs at least once; Destroy takes effect after
			// the current frame, so this polls every 0.1 s until no Stone-tagged object remains.
			int remainingstones = 100;
			while(remainingstones > 0)
			{
				yield return new WaitForSeconds(0.1f);
				
				GameObject[] gos = GameObject.FindGameObjectsWithTag("Stone");
				remainingstones = gos.Length;
			}
			
			if (myPlayer != null) myPlayer.SendMessage("EndOfGame");
			
			previousnote = 0;
			spammed = 0;
		}
		print("resetted game");

	}

	public virtual void DestroyStones()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Stone");
		foreach (GameObject go in gos) Destroy(go);
	}

	/// <summary>
	/// Packs every stone with z above 0 into an integer code and sends the array to the caller
	/// through StonesDelivered. Code = round(z*100)*100 + floor(x/0.35)*10 + round(y*1000).
	/// Example: z 0.37, x 0.5, y 0.003 gives 3700 + 10 + 3 = 3713. The array holds 75 entries and
	/// unused slots stay 0. Decoding needs both the lane and the colour to stay below 10.
	/// </summary>
	public virtual void ReturnStones(Transform caller)
	{
		int[] stonesArray = new int[75]; 
		
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Stone");
		int i = 0;
		foreach (GameObject go in gos)
		{
			int stoneCode = Mathf.RoundToInt(go.transform.position.z * 100) * 100;
			int lane = Mathf.FloorToInt(go.transform.position.x / 0.35f);
			int stonecol = Mathf.RoundToInt(go.transform.position.y * 1000);

			stoneCode += lane * 10 + stonecol; 
			// Stones at z 0 or below are left out of the array but are still counted as found.
			if (!(go.transform.position.z <= 0))
			{
				stonesArray[i] = stoneCode;
				i++;
			}

		}
		caller.SendMessage("StonesDelivered", stonesArray);
	}

	/// <summary>
	/// Rebuilds stones from codes made by ReturnStones. Decoding 3713: truncOne 3710 gives colour
	/// 3, trunctwo 3700 gives z 0.37, and lane round((3713-3700-3)*0.1) = 1 gives x 1*0.35+0.175 =
	/// 0.525, the lane centre. Empty slots decode to colour 0 and are skipped. The coroutine yields
	/// one frame after every eleven stones to spread the work out, then sets gridInstancied.
	/// </summary>
	public virtual IEnumerator PopulateStones(int[] thestones)
	{
		int ticks = 0;		
		for (int ithStone = 0; ithStone < thestones.Length; ithStone++)
		{
			if (thestones[ithStone] != null)
			{
				int value = thestones[ithStone];

				int truncOne = Mathf.FloorToInt(value * 0.1f) * 10;
				int stonecol = value - truncOne;
				int trunctwo = Mathf.FloorToInt(value * 0.01f) * 100;
				int lane = Mathf.RoundToInt((value - trunctwo - stonecol) * 0.1f);
				float zpos = trunctwo * 0.0001f;

				// Only colours 2 and up have a prefab, so codes with colour 0 or 1 create nothing.
				if (stonecol > 1)
				{
					newStone = Instantiate(stonesObj[(stonecol - 2)]);
					float monx = lane * 0.35f + 0.175f;
					// The colour is stored back into y as colour/1000, the same height
					// ReturnStones reads it from.
					newStone.position = new Vector3(monx, stonecol * 0.001f, zpos);
						
					newStone.GetComponent<Pierre2>().grid = gridMNGR;
					newStone.GetComponent<Pierre2>().coucou = coucouMNGR;
					newStone.GetComponent<Pierre2>().redness =
						stonecol;
					newStone.GetComponent<Pierre2>().firstslide = false;
					// Fields are set before UpdateCurindex so it works from the new grid, colour
					// and firstslide values.
					newStone.GetComponent<Pierre2>().UpdateCurindex();
					ticks++;
					if (ticks > 10)
					{
						ticks = 0;
						yield return null;
					}
				}
				
			}
		}

		gridInstancied = true;

		Debug.Log("Instancied all game stones from serv");

	}

	public virtual void GridInstOK()
	{
		gridInstancied = true;
	}

	/// <summary>
	/// Answers a caller's query asynchronously by sending GridIsInst with the current flag.
	/// </summary>
	public virtual void IsGridInst(Transform caller)
	{
		caller.SendMessage("GridIsInst", gridInstancied);
	}

    public virtual IEnumerator StartAtMenu()
    {
	    if (!dontmanagecamera) Camera.main.SendMessage("StartAtMenu");
		mainLight.SendMessage("MenuDir");
	    menuMNGR.SendMessage("StartMenuAnim");
	    yield return new WaitForSeconds(0.15f);
	    cards.SendMessage("Msk2Transp", 0.5f);
    }

	public virtual void InitGridColors()
	{
		for (int i = 0; i < gridColors.Length; i++)
		{
			transform.BroadcastMessage("InitPlayerColor", gridColors);
		}

	}

	public virtual void InitPlayerStates()
	{ 
		// The four seat states travel together as one Vector4 (x = seat 1 … w = seat 4) to every
		// child of chevalet.
		chevalet.BroadcastMessage("InitPlayerStates", new Vector4(player1State, player2State, player3State, player4State));
	}

	public virtual void ResetPlayerStates()
	{
		chevalet.BroadcastMessage("DisplayDefaultIndex");
	}

	/// <summary>
	/// params.x is the seat number 1 to 4 and params.y its new state. Any other x changes nothing.
	/// The counter light for seat n is n+1, the same index as that seat's colour, and it is lit
	/// when the new state is above 0. Example: (3, 0) sets player3State to 0 and sends LightOff 4.
	/// </summary>
	public virtual void ChangePlayerState(Vector2 @params)
	{
		if (@params.x == 1)
			player1State = (int) @params.y;
		if (@params.x == 2)
			player2State = (int) @params.y;
		if (@params.x == 3)
			player3State = (int) @params.y;
		if (@params.x == 4)
			player4State = (int) @params.y;
		
		if (@params.x == 1) 
			if(@params.y > 0)
				compteur.SendMessage("LightOn", 2);
			else
				compteur.SendMessage("LightOff", 2);
		if (@params.x == 2)
			if(@params.y > 0)
				compteur.SendMessage("LightOn", 3);
			else
				compteur.SendMessage("LightOff", 3);
		if (@params.x == 3)
			if(@params.y > 0)
				compteur.SendMessage("LightOn", 4);
			else
				compteur.SendMessage("LightOff", 4);
		if (@params.x == 4)
			if (@params.y > 0)
				compteur.SendMessage("LightOn", 5);
			else
				compteur.SendMessage("LightOff", 5);
	}

	public virtual void SwitchPlayerLightAndPostOn(float thelightHB)
	{
		// The float argument is floored, so 3.9 lights index 3.
		int thelight = Mathf.FloorToInt(thelightHB);
		compteur.SendMessage("LightOn", thelight);
		Debug.Log(" !!! asked to HBChange On: " + thelightHB);
		
	}

	public virtual void SwitchPlayerLightAndPostOff(int thelight)
	{
		compteur.SendMessage("LightOff", thelight);
	}
	
	public virtual void SwitchAllLightsOff()
	{
		compteur.SendMessage("AllLightsOff");
	}

	/// <summary>
	/// Besides warping the camera, this sets the flag that ends MaskFirstTravel's wait early.
	/// </summary>
	public virtual void CancelForWarp()
	{
		Camera.main.SendMessage("WarpCamToTitle");
		cancelfirsttravel = true;
	}
	
    public virtual void PauseTurns()
    {

    }

    /// <summary>
    /// Moves nowTurnColor back one colour, wrapping 2 to 5, and starts NewTurn, so the seat that
    /// was just served is served again. Example: after seat colour 5 played, nowTurnColor is 2;
    /// this sets it to 5. The replay only matches the last seat when no absent seat was skipped in
    /// between.
    /// </summary>
    public virtual void rebootTurn()
    {
	    if (nowTurnColor > 2)
		    nowTurnColor--;
	    else
		    nowTurnColor = 5;
	    
	    StartCoroutine(NewTurn());
	    
    }
    
    /// <summary>
    /// Serves the seat at nowTurnColor, or the first seat after it whose state is above 0, then
    /// advances the colour and ends. A CPU seat loads a stone with LoadStoneCPU and turns the
    /// chevalet to page colour+4; a human seat uses LoadStone and page colour. With the default
    /// states 1, 2, 0, 2, successive calls serve colour 2 (human, page 2), colour 3 (CPU, page 7),
    /// then skip 4 and serve colour 5 (CPU, page 9), wrapping back to 2.
    /// </summary>
    public virtual IEnumerator NewTurn()
    {
	    // With every seat at 0 no turn can be served, so the game goes back to the menu instead of
	    // looping forever.
	    if (player1State + player2State + player3State + player4State < 1)
	    {
		    print(" NO PLAYERS IN THIS GAME");
		    CancelForWarp();
		    StartCoroutine(GoToMenu());
		    yield break;
	    }

	    if (nowTurnColor == 2)
	    {
		    if (player1State > 1)
		    {
			    launchPad.SendMessage("LoadStoneCPU", nowTurnColor);
			    chevalet.SendMessage("NewPageTurn", nowTurnColor + 4);
			    nowTurnColor++;
			    yield break;
		    }

		    if (player1State > 0)
		    {
			    launchPad.SendMessage("LoadStone", nowTurnColor);
			    chevalet.SendMessage("NewPageTurn", nowTurnColor);
			    nowTurnColor++;
			    yield break;
		    }

		    nowTurnColor++;
	    }

	    if (nowTurnColor == 3)
	    {
		    if (player2State > 1)
		    {
			    launchPad.SendMessage("LoadStoneCPU", nowTurnColor);
			    chevalet.SendMessage("NewPageTurn", nowTurnColor + 4);
			    nowTurnColor++;
			    yield break;
		    }

		    if (player2State > 0)
		    {
			    launchPad.SendMessage("LoadStone", nowTurnColor);
			    chevalet.SendMessage("NewPageTurn", nowTurnColor);
			    nowTurnColor++;
			    yield break;
		    }

		    nowTurnColor++;
	    }

	    if (nowTurnColor == 4)
	    {
		    if (player3State > 1)
		    {
			    launchPad.SendMessage("LoadStoneCPU", nowTurnColor);
			    chevalet.SendMessage("NewPageTurn", nowTurnColor + 4);
			    nowTurnColor++;
			    yield break;
		    }

		    if (player3State > 0)
		    {
			    launchPad.SendMessage("LoadStone", nowTurnColor);
			    chevalet.SendMessage("NewPageTurn", nowTurnColor);
			    nowTurnColor++;
			    yield break;
		    }

		    nowTurnColor++;
	    }

	    if (nowTurnColor == 5)
	    {
		    if (player4State > 1)
		    {
			    launchPad.SendMessage("LoadStoneCPU", nowTurnColor);
			    chevalet.SendMessage("NewPageTurn", nowTurnColor + 4);
			    nowTurnColor = 2;
			    yield break;
		    }

		    if (player4State > 0)
		    {
			    launchPad.SendMessage("LoadStone", nowTurnColor);
			    chevalet.SendMessage("NewPageTurn", nowTurnColor);
			    nowTurnColor = 2;
			    yield break;
		    }

		    // No seat from the current colour to 5 was active; after one frame the rotation
		    // restarts from colour 2, where the total check above guarantees an active seat
		    // exists.
		    nowTurnColor = 2;
		    yield return null;
		    StartCoroutine(NewTurn());
	    }

    }

    public virtual void ImDone()
    {
		doneSystems++;
		// Fires on the sixth report, so six systems must each call ImDone once per turn before the
		// next turn starts.
		if (doneSystems > 5)
		{
			doneSystems = 0;
			AllDone();
		}
    }

    public virtual void AllDone()
    {
		donehere = false;
		if(!online)
			StartCoroutine(NewTurn());
		else
		{
			// Online, this object does not run turns; it only frees the local player through
			// launchPad.
			launchPad.SendMessage("freePlayer");
		}
    }

    public virtual void CamFinishedMoving()
    {
	    camdone = true;
    }

    public virtual void StopFlipping()
    {
	    flipcharting = false;
    }

    public virtual void FCShieldOn()
    {
	    Vector3 transFC = shieldFlipchart.position;
	    transFC.y = -5;
	    shieldFlipchart.position = transFC;
	    
    }
    
    public virtual void FCShieldOff()
    {
	    Vector3 transFC = shieldFlipchart.position;
	    transFC.y = 0;
	    shieldFlipchart.position = transFC;
    }

    /// <summary>
    /// Sends the camera to the flipchart, raises the button shield and lowers the flipchart shield,
    /// then waits. The wait ends only after CamFinishedMoving has set camdone and StopFlipping has
    /// cleared flipcharting.
    /// </summary>
    public virtual IEnumerator EscapeFromFC()
    {
	    Camera.main.SendMessage("GoToFlipchart");

	    Vector3 transFB = shieldButton1.position;
	    transFB.y = 0;
	    shieldButton1.position = transFB;
	    
	    FCShieldOn();
	    
	    while (!camdone || flipcharting) yield return null;
	    camdone = false;

	    atflipchart = !atflipchart;

    }

    /// <summary>
    /// Toggles between the flipchart and the board. A second call while one is running logs a
    /// warning and returns, because flipcharting doubles as the lock. clickedAtFP selects which
    /// shields are restored (y 0) or lowered (y -5) once the camera has arrived and StopFlipping
    /// has been called.
    /// </summary>
    public virtual IEnumerator FlipchartClicked(bool clickedAtFP)
    {
	    if (flipcharting)
	    {
		    Debug.Log("!!! WARNING: flipcharting multi instanced");
		    yield break;
	    }

	    // Set before the wait on purpose: the loop below cannot finish until an outside
	    // StopFlipping clears it.
	    flipcharting = true;

	    if (clickedAtFP)
	    {
		    guysMNGR.SendMessage("ResetGuy1");
		    Debug.Log("!!!Resetted guy1");
		    
		    Camera.main.SendMessage("GoToFlipchart");
		    
		    while (!camdone || flipcharting) yield return null;
		    
		    FCShieldOff();
		    
		    
		    Vector3 transFP = shieldPoster.position;
		    transFP.y = 0;
		    shieldPoster.position = transFP;
		    
		    
		    Vector3 transFB = shieldButton1.position;
		    transFB.y = 0;
		    shieldButton1.position = transFB;
	    }
	    else
	    {
		    Camera.main.SendMessage("GoToFlipchart");
		    
		    while (!camdone || flipcharting) yield return null;
		    launchPad.SendMessage("Unclick");
		    
		    FCShieldOff();
		    
		    Vector3 transFP = shieldPoster.position;
		    transFP.y = -5;
		    shieldPoster.position = transFP;
		    
		    Vector3 transFB = shieldButton1.position;
		    transFB.y = -5;
		    shieldButton1.position = transFB;
	    }
	    
	    camdone = false;

	    // atflipchart flips on every completed call, so calls must pair up to keep it matching the
	    // camera.
	    atflipchart = !atflipchart;

    }

    /// <summary>
    /// Keeps the screen masked for up to 1.5 s of frame time and then unmasks it. If CancelForWarp
    /// runs first, the loop ends at once and the mask stays black.
    /// </summary>
    public virtual IEnumerator MaskFirstTravel()
    {
	    cards.SendMessage("Msk2Black", 0.5f);
	    // This local float hides the compteur Transform field inside this method.
	    float compteur = 0;
	    while (!cancelfirsttravel && compteur < 1.5f)
	    {
		    compteur += Time.deltaTime;
		    yield return null;
	    }

	    if (!cancelfirsttravel) cards.SendMessage("Msk2Transp", 0.5f);
	    
    }

    public virtual IEnumerator GoToHowTo()
    {
	    cards.SendMessage("Msk2Black", 0.5f);
	    yield return new WaitForSeconds(0.8f);
	    Camera.main.SendMessage("ShowHowTo");
	    cards.SendMessage("Msk2Transp", 0.5f);

    }

    public virtual IEnumerator ReturnFromHowTo()
    {
	    cards.SendMessage("Msk2Black", 0.5f);
	    yield return new WaitForSeconds(0.8f);

	    Camera.main.SendMessage("HideHowTo");
	    cards.SendMessage("Msk2Transp", 0.5f);

    }

    /// <summary>
    /// Returns from any game to the menu. Flags are cleared first so waiting coroutines stop, then
    /// the screen fades to black for 0.4 s while shields, actors, camera and light are reset. The
    /// menu is shown after 0.8 s more, then stones are destroyed and the turn colour and chevalet
    /// pages are restored. online is cleared here, so later resets take the offline paths.
    /// </summary>
    public virtual IEnumerator GoToMenu()
    {
	    online = false;
	    CountDowning = false;
	    atBoard = false;
	    camdone = false;
	    turnsPaused = false;
	    flipcharting = false;


	    cards.SendMessage("Fade2Black", 0.4f);
	    // The sound routine is stopped together with the music so it ends within one 0.55 s tick.
	    StopGameSound();
	    yield return new WaitForSeconds(0.4f);
	    
	    Vector3 transFP = shieldPoster.position;
	    transFP.y = 0;
	    shieldPoster.position = transFP;
	    Vector3 transFC = shieldFlipchart.position;
	    transFC.y = 0;
	    shieldFlipchart.position = transFC;
	    Vector3 transFB = shieldButton1.position;
	    transFB.y = 0;
	    shieldButton1.position = transFB;
	    
	    guysMNGR.SendMessage("StopIdleRoutines");
	    crocoMNGR.SendMessage("Mutecrocotail");

		if (!dontmanagecamera) Camera.main.SendMessage("GoToMenu");
	    mainLight.SendMessage("MenuDir");
	    cards.SendMessage("MskBlack");
	    yield return new WaitForSeconds(0.8f);
	    
	    cards.SendMessage("Fade2Transp", 0.01f);
	    compteur.BroadcastMessage("ResetCounter", SendMessageOptions.DontRequireReceiver);
	    
	    yield return new WaitForSeconds(0.15f);
	    cards.SendMessage("Msk2Transp", 0.5f);
	    menuMNGR.SendMessage("StartMenuAnim");
	    
	    BroadcastMessage("ResetMNGR", SendMessageOptions.DontRequireReceiver);
	    chevalet.SendMessage("ResetMe", SendMessageOptions.DontRequireReceiver);
	    doneSystems = 0;
	    
	    DestroyStones();
	    
	    nowTurnColor = 2;
	    ResetPlayerStates();

	    ChangeExitShield(false);

	    previousnote = 0;
	    spammed = 0;
	    print("resetted game to menu");


	}

    /// <summary>
    /// Enters an offline game from the menu behind a 0.8 s mask. On the first entry, shownrule is
    /// false: the rules are displayed on the chevalet and no turn starts, since play then waits on
    /// the flipchart. Later entries restore the shields and start NewTurn after 0.4 s.
    /// </summary>
    public virtual IEnumerator GoToGame()
    {
	    compteur.BroadcastMessage("switchonlinemode", false);

	    dogPoster.SendMessage("resetposecycle");
	    
	    guysMNGR.SendMessage("StartIdleRoutines");
	    crocoMNGR.SendMessage("Unmutecrocotail");

	    cards.SendMessage("Msk2Black", 0.5f);
	    menuMNGR.SendMessage("StopMenuAnim");
	    
	    yield return new WaitForSeconds(0.8f);

	    mainLight.SendMessage("GameDir");
	    SetupOfflineScene();
	    
	    onlineSceneSetUp = false;
	    // The camera receives shownrule before it is set below, so it still sees false on the
	    // first visit.
	    Camera.main.SendMessage("GoToGame", shownrule);

	    if (!shownrule)
	    {
		    chevalet.SendMessage("ImAtRuleShow");
		    atflipchart = true;
		    shownrule = true;
		    cards.SendMessage("Msk2Transp", 0.5f);
		    StartGameSound();
		    Vector3 transFP = shieldPoster.position;
		    transFP.y = -5;
		    shieldPoster.position = transFP;
		    
		    Vector3 transFB = shieldButton1.position;
		    transFB.y = -5;
		    shieldButton1.position = transFB;
		    cards.SendMessage("Msk2Transp", 0.5f);
		    yield return new WaitForSeconds(0.4f);
	    }
	    else
	    {
		    Vector3 transFP = shieldPoster.position;
		    transFP.y = 0;
		    shieldPoster.position = transFP;
		    
		    Vector3 transFB = shieldButton1.position;
		    transFB.y = 0;
		    shieldButton1.position = transFB;
		    cards.SendMessage("Msk2Transp", 0.5f);
		    yield return new WaitForSeconds(0.4f);
		    StartGameSound();
		    StartCoroutine(NewTurn());
	    }
	    
    }

    public virtual IEnumerator StartAtGame()
    {
	    Vector3 transFP = shieldPoster.position;
	    transFP.y = 0;
	    shieldPoster.position = transFP;
	    
	    Vector3 transFB = shieldButton1.position;
	    transFB.y = 0;
	    shieldButton1.position = transFB;

	    compteur.BroadcastMessage("switchonlinemode", false);

	    guysMNGR.SendMessage("StartIdleRoutines");
	    crocoMNGR.SendMessage("Unmutecrocotail");

	    if (!dontmanagecamera) Camera.main.SendMessage("StartAtGame");
	    cards.SendMessage("Msk2Transp", 0.5f);
	    yield return new WaitForSeconds(0.4f);
	    StartGameSound();
	    // With skipToOnline, no turn is started in this method; otherwise the offline scene is set
	    // up and the rotation begins.
	    if (skipToOnline)
	    {
		    SetupOnlineScene();
		    onlineSceneSetUp = true;

	    }
	    else
	    {
		    SetupOfflineScene();
		    onlineSceneSetUp= false;
		    StartCoroutine(NewTurn());
	    }
    }

    public virtual void SetupOnlineScene()
    {

    }

    public virtual void SetupOfflineScene()
    {
	    chevalet.SendMessage("ShowAndActivate");
	    postersMNGR.SendMessage("SwitchOffline");
	    postersMNGR.SendMessage("hidevote");
	    ChangeExitShield(false);
    }

    /// <summary>
    /// Stores the local player's Transform, which ResetGame and DoorAskedToQuit later message, and
    /// passes it on to launchPad.
    /// </summary>
    public virtual void ImUrGuy(Transform theguy)
    {
	    myPlayer = theguy;
	    launchPad.SendMessage("HeresYourGuy", theguy);
    }

    public virtual void SendMeMyCroco(Transform caller)
    {
	    caller.SendMessage("yourcrocomeshis", CrocoMesh);
    }

    /// <summary>
    /// Performs the same teardown as ResetGame in one frame, without a fade, without waiting for
    /// the stones to vanish and without starting a turn.
    /// </summary>
    public virtual void CleanSceneAfterOnline()
    {
	    CountDowning = false;
	    atBoard = false;
	    camdone = false;
      
	    Vector3 transFP = shieldPoster.position;
	    transFP.y = 0;
	    shieldPoster.position = transFP;
	    Vector3 transFC = shieldFlipchart.position;
	    transFC.y = 0;
	    shieldFlipchart.position = transFC;
	    Vector3 transFB = shieldButton1.position;
	    transFB.y = 0;
	    shieldButton1.position = transFB;

	    ChangeExitShield(false);

	    Camera.main.SendMessage("ResetCam");
	    turnsPaused = false;
	    flipcharting = false;
      
	    BroadcastMessage("ResetMNGR", SendMessageOptions.DontRequireReceiver);
	    chevalet.SendMessage("ResetMe", SendMessageOptions.DontRequireReceiver);
	    sono.SendMessage("ResetMe", SendMessageOptions.DontRequireReceiver);
	    doneSystems = 0;

	    DestroyStones();

	    previousnote = 0;
	    spammed = 0;

    }

    public virtual void ReadyOnlineMode(bool isserver)
    {

    }

    public virtual void EnterOnlineMode()
    {
	    Debug.Log("GameMNGR asked to enter Online Mode but it is unavailable in this build");
    }

    public virtual void ExitOnlineMode(bool tolobby)
    {
	    Debug.Log("GameMNGR asked to exit Online Mode but it is unavailable in this build");
    }

    /// <summary>
    /// Offline, quitting goes straight to the menu. Online, the local player is asked to quit
    /// cleanly, or ExitOnlineMode runs if none is registered.
    /// </summary>
    public virtual void DoorAskedToQuit()
    {
		if (!online)
			StartCoroutine(GoToMenu());
		else
		{
			if(myPlayer != null)
				myPlayer.SendMessage("CleanQuit");
			else
				ExitOnlineMode(false);
		}
		
    }
    
    /// <summary>
    /// up lowers both background shields to y -5 and false restores them to y 0.
    /// </summary>
    public virtual void LiftBGShield(bool up)
    {
	    if (up)
	    {
		    Vector3 transT = shieldFlipchart.position;
		    transT.y = -5;
		    shieldFlipchart.position = transT;
		    
		    
		    transT = shieldPoster.position;
		    transT.y = -5;
		    shieldPoster.position = transT;
	    }
	    else
	    {
		    
		    Vector3 transT = shieldFlipchart.position;
		    transT.y = 0;
		    shieldFlipchart.position = transT;
		    
		    
		    transT = shieldPoster.position;
		    transT.y = 0;
		    shieldPoster.position = transT;
	    }
    }

    public virtual void KickedOut(bool fromWin)
    {

    }

    public virtual void StartKCD()
    {

    }

    public virtual void CancelKCD()
    {

    }

    public virtual void NowTurnIs(int theturn)
    {

    }

    /// <summary>
    /// Replies with nowTurnColor, which already names the next seat to serve rather than the one
    /// playing.
    /// </summary>
    public virtual void WhatTurnIsIt(Transform caller)
    {
	    caller.SendMessage("NowTurnIs", nowTurnColor);
    }
    
    public virtual void ReturnGameOptions(Transform caller)
    {
	    
    }

    public virtual void UpdateGameOptions(bool onoff)
    {
	    
    }

    public virtual void ReturnClockcount(Transform caller)
    {
	    
    }

    public virtual void InitClockcount(int thecount)
    {
	    
    }

    public virtual void ReturnBotHumanpresence(Transform caller)
    {
	    
    }

    public virtual void ReturnGrid(Transform caller)
    {
	    
    }

    public virtual void GridDelivered(float[] thegrid)
    {
	    
    }

    public virtual void RelayWinToNetwork(Vector4 counts)
    {

    }

    public virtual void OnlineResultsDelivered(Vector4 counts)
    {

    }

    /// <summary>
    /// Starting the sound also starts the sample watcher; if one is already running, the new one
    /// exits at once.
    /// </summary>
    public virtual void StartGameSound()
    {
		source.Play();
		StartCoroutine(RoutineCheckPcm());
    }

    public virtual void AddBotColor(int thecolor)
    {

    }



    public virtual void AssignColor(int thecol)
    {

    }


    public virtual void SendUpOnlineCoucou()
    {

    }

    public virtual void SendUpOnlineCountUp(int thebutton)
    {
    }

    public virtual void ReceivedOnlineCountUp(int thebutton)
    {
    }

    public virtual void NommePatinoire(string nometcode)
    {

    }
    public virtual void PassNote(int thenote)
    {
	    
    }

    public virtual void fakenotes()
    {

    }

    public virtual void AddRemoveTgtConfig(Vector3 colourtrio)
	{
		colormap = colourtrio;
	}

	public virtual void PassFirstVote(int ARnum)
	{

	}
	
	public virtual void PassVote(int subjyesnostarter)
	{

	}

	public virtual void ChangeVoteShield(bool updown)
	{

	}

	public virtual void ChangeVoteNotice(int monsujet)
	{

	}
	
	public virtual void ChangeExitShield(bool updown)
	{
	}

	public virtual void HBPrefreshNote(Vector4 servpresence)
	{

	}
	
	public virtual void CrocoSwitchedCostume()
	{

	}

	public virtual void SwitchCroco()
	{

	}

	public virtual void initcroco(int thecell)
	{
		CrocoMesh.SendMessage("ScaleTextureShared", thecell);
		Debug.Log("inittedcroco with cell: " + thecell);
	}

	public virtual void StopGameSound()
	{
		source.Stop();
		RoutinePcmB = false;
	}

	/// <summary>
	/// Every 0.55 s, reads the music's playback position in samples and either starts sono's
	/// PlayHpRandom with a range vector while the position lies in one of three sample windows, or
	/// sends StopHpRandom otherwise. The loop runs until StopGameSound clears RoutinePcmB.
	/// </summary>
	public virtual IEnumerator RoutineCheckPcm()
	{
		if (RoutinePcmB) yield break;
		RoutinePcmB = true;
		int nowPcm = 0;
		while (RoutinePcmB)
		{
			nowPcm = source.timeSamples;
			if(nowPcm > 4600000 && nowPcm < 4850000)
				sono.SendMessage("PlayHpRandom", new Vector2(0.2f, 0.75f));
			else if(nowPcm > 8200000 && nowPcm < 8800000)
				sono.SendMessage("PlayHpRandom", new Vector2(0.3f, 0.9f));
			else if(nowPcm > 11950000 && nowPcm < 12500000)
				sono.SendMessage("PlayHpRandom", new Vector2(0.3f, 0.9f));
			else
				sono.SendMessage("StopHpRandom");
			
		    yield return new WaitForSeconds(0.55f);
		}

	}


	/// <summary>
	/// Lowers the poster shield and runs a countdown of timelimit seconds, then goes to the menu
	/// when offline. A call while a countdown runs only resets the remaining time to the new limit,
	/// so a single loop is ever active. Clearing CountDowning ends the loop without leaving the
	/// game.
	/// </summary>
	public virtual IEnumerator CountDownExit(float timelimit)
	{
		Vector3 transT = shieldPoster.position;
		transT.y = -5;
		shieldPoster.position = transT;
		
		if (CountDowning)
		{
			countdown = timelimit;
			yield break;
		}
		CountDowning = true;
		countdown = timelimit;
		while (countdown > 0)
		{
			countdown -= Time.deltaTime;
			yield return null;
			// Checked after the yield so a reset made during the frame stops the exit even when
			// time remains.
			if (!CountDowning) yield break;
		}
		
		CountDowning = false;
		
		if (!online)
			StartCoroutine(GoToMenu());

	}

	public virtual void SaveStones()
	{
		
	}
	
    public void Update()
    {
	    // Inspector toggle that logs the current sample position once, then turns itself off.
	    if (checkAudioPCM)
	    {
			Debug.Log(source.timeSamples);
			checkAudioPCM = false;
	    }
    }
    
	public void Main()
	{
	}
}
