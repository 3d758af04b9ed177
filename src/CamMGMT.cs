/*
 * Puts Camera.main at fixed Transform poses for the menu, game, online and flipchart views, either
 * by snapping at once or by frame-by-frame coroutine tweens. The three tweens share camMoving as a
 * lock, so a call made during a move returns at once. Each tween also toggles a flag that sets the
 * direction of its next run: atflipchart, or atBoard, which the create and join tweens share. When
 * a tween ends it snaps to the exact endpoint and sends CamFinishedMoving to gameMNGR. OnValidate
 * lets scrubCam preview the flipchart move from the inspector.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CamMGMT : MonoBehaviour {

	public Transform gameMNGR;
	public Transform howToMaster;
	/// <summary>
	/// Local Z that ShowHowTo gives howToMaster. HideHowTo moves it to -5 instead.
	/// </summary>
	public float cardDistance = 1.8f;

	[Header("Camera Positions")]
	public Transform menuCampos;
	public Transform playCampos;
	public Transform onlineCampos;
	public Transform onlineJoinCampos;
	public Transform onlineCreateCampos;
	public Transform flipchartCampos;

	public float ratioFovExtend = 5f;

	public Vector2 checkres = Vector2.zero;

	public float camSpeed = 1f;

	/// <summary>
	/// Map tween progress to blend weights. Awake sets PingPong post-wrap so that inputs from 1 to
	/// 2 replay the curve backwards, which the tweens use for return trips.
	/// </summary>
	public AnimationCurve camMoveCurve = new AnimationCurve(new Keyframe(0,0), new Keyframe(1,1));
	public AnimationCurve camPivotCurve = new AnimationCurve(new Keyframe(0,0), new Keyframe(1,1));

	[Range(0f,1f)]
	public float scrubCam;

	/// <summary>
	/// True after GoToFlipchart has ended at the flipchart pose, or after GoToGame snapped there.
	/// The next GoToFlipchart then heads back toward playCampos.
	/// </summary>
	bool atflipchart;
	/// <summary>
	/// Shared by GoToCreate and GoToJoin. Whichever runs next with it set moves back toward
	/// onlineCampos along its own path.
	/// </summary>
	bool atBoard;
	bool camMoving;
	bool movecancel;

	float ratioTo169delta;
	float ratioFovAdjust;


	// Called whenever public inspector variables are changed
	// - use for values that change based on public variables
	public void OnValidate () {

		float lerper = camMoveCurve.Evaluate(scrubCam);
		float rotlerper = camPivotCurve.Evaluate(scrubCam);

		Camera.main.transform.position = Vector3.Lerp(playCampos.position,flipchartCampos.position, lerper);
		Camera.main.transform.rotation = Quaternion.Slerp(playCampos.rotation,flipchartCampos.rotation, rotlerper);
		// Field of view goes from 30 at the play pose to 35 at the flipchart, the same end values
		// GoToFlipchart snaps to.
		Camera.main.fieldOfView = 30 + 5f * lerper;
	}

	// Initialisation happens in Awake
	public void Awake () {

		camMoveCurve.postWrapMode = WrapMode.PingPong;
		camPivotCurve.postWrapMode = WrapMode.PingPong;
	}

	// Call things here that you do not need to run on the first frame 
	// - use to fetch objects not instantiated during awake and reset variables
	public void Start () {

	}

	/// <summary>
	/// Example: on a 4:3 screen the aspect is about 1.333, and (1.77 - 1.333) / 0.44 is about 0.99,
	/// so with ratioFovExtend 5 ratioFovAdjust is about 4.97. At 16:9 it is about -0.08.
	/// </summary>
	public void FindFovForAspect () {
		float aspectr = (float)Screen.width/Screen.height;
		
		ratioTo169delta = 1.77f-aspectr;
		ratioTo169delta /= 0.44f;

		ratioFovAdjust = ratioFovExtend * ratioTo169delta;

		checkres = new Vector2(aspectr, aspectr);
	}

	public void ResetCam () {
		atBoard = false;
		atflipchart = false;

		Camera.main.fieldOfView = 30f;

		movecancel = false;
		camMoving = false;
	}

	public void WarpCamToTitle () {
		// Halts any running tween first. Otherwise it could keep moving the camera after the snap,
		// and would set camMoving back to false only when it finished.
		StopAllCoroutines();
		ResetCam();
		StartAtMenu();
	}

	public void StartAtMenu () {
		Camera.main.transform.position = menuCampos.position;
		Camera.main.transform.rotation = menuCampos.rotation;
	}

	public void ShowHowTo () {
		howToMaster.localPosition =  howToMaster.localPosition.setZ(cardDistance);
	}
	public void HideHowTo () {
		howToMaster.localPosition = howToMaster.localPosition.setZ(-5f);
	}

	public IEnumerator GoToFlipchart() {

		if (camMoving) {
			Debug.Log("Camera already moving! -func GoToCreate returned-");
			yield break;
		}

		camMoving = true;

		float progress = 0f;

		float bidir = 0f;
		// Shifts the curve input into the range 1 to 2, where PingPong runs the curves backwards.
		// The same play-to-flipchart Lerp then returns instead. For example, progress 0.25
		// evaluates the curve at 0.75.
		if (atflipchart)
			bidir = 1f;

		while (progress < 1f) {

			float progressmove = camMoveCurve.Evaluate (progress+bidir);
			float progresspivot = camPivotCurve.Evaluate (progress+bidir);

			Camera.main.transform.position = Vector3.Lerp (playCampos.position,flipchartCampos.position, progressmove);
			Camera.main.transform.rotation = Quaternion.Slerp (playCampos.rotation,flipchartCampos.rotation, progresspivot);
			Camera.main.fieldOfView = 30 + 5 * progressmove;

			// Progress advances by camSpeed per second, so the move takes about 1 / camSpeed
			// seconds, which is one second at the default speed.
			progress += Time.deltaTime * camSpeed;
	
			yield return null;
		}

		// The loop's last frame stops at a progress below 1, so the camera is snapped to the exact
		// endpoint here.
		if (atflipchart) {
			Camera.main.transform.position = playCampos.position;
			Camera.main.transform.rotation = playCampos.rotation;
			Camera.main.fieldOfView = 30f;			
		}
		else {
			Camera.main.transform.position = flipchartCampos.position;
			Camera.main.transform.rotation = flipchartCampos.rotation;
			Camera.main.fieldOfView = 35f;
		}

		// Toggled only after the move ends, so the next call runs in the opposite direction.
		atflipchart = !atflipchart;

		camMoving = false;

		gameMNGR.SendMessage("CamFinishedMoving");


		if (!atflipchart)
			print ("moved to playcam");
		else
			print ("moved to flipchart");

	}

	/// <summary>
	/// Tweens between onlineCampos and onlineCreateCampos, at twice camSpeed and without changing
	/// the field of view.
	/// </summary>
	public IEnumerator GoToCreate() {

		if (camMoving) {
			Debug.Log("Camera already moving! -func GoToCreate returned-");
			yield break;
		}

		camMoving = true;

		float progress = 0f;

		float bidir = 0f;
		if (atBoard)
			bidir = 1f;

		while (progress < 1f) {

			float progressmove = camMoveCurve.Evaluate (progress+bidir);
			float progresspivot = camPivotCurve.Evaluate (progress+bidir);

			Camera.main.transform.position = Vector3.Lerp (onlineCampos.position,onlineCreateCampos.position, progressmove);
			Camera.main.transform.rotation = Quaternion.Slerp (onlineCampos.rotation,onlineCreateCampos.rotation, progresspivot);

			// Doubled speed, so at camSpeed 1 this move takes about half a second.
			progress += Time.deltaTime * camSpeed * 2f;
	
			yield return null;
		}

		if (atBoard) {
			Camera.main.transform.position = onlineCampos.position;
			Camera.main.transform.rotation = onlineCampos.rotation;
		}
		else {
			Camera.main.transform.position = onlineCreateCampos.position;
			Camera.main.transform.rotation = onlineCreateCampos.rotation;
		}

		atBoard = !atBoard;

		camMoving = false;

		gameMNGR.SendMessage("CamFinishedMoving");


		if (!atBoard)
			print ("moved to online");
		else
			print ("moved to onlinecreate");

	}

	/// <summary>
	/// Same as GoToCreate but toward onlineJoinCampos, sharing the same atBoard flag.
	/// </summary>
	public IEnumerator GoToJoin() {

		if (camMoving) {
			Debug.Log("Camera already moving! -func GoToJoin returned-");
			yield break;
		}

		camMoving = true;

		float progress = 0f;

		float bidir = 0f;
		if (atBoard)
			bidir = 1f;

		while (progress < 1f) {

			float progressmove = camMoveCurve.Evaluate (progress+bidir);
			float progresspivot = camPivotCurve.Evaluate (progress+bidir);

			Camera.main.transform.position = Vector3.Lerp (onlineCampos.position,onlineJoinCampos.position, progressmove);
			Camera.main.transform.rotation = Quaternion.Slerp (onlineCampos.rotation,onlineJoinCampos.rotation, progresspivot);

			progress += Time.deltaTime * camSpeed * 2f;
	
			yield return null;
		}

		if (atBoard) {
			Camera.main.transform.position = onlineCampos.position;
			Camera.main.transform.rotation = onlineCampos.rotation;
		}
		else {
			Camera.main.transform.position = onlineJoinCampos.position;
			Camera.main.transform.rotation = onlineJoinCampos.rotation;
		}

		atBoard = !atBoard;

		camMoving = false;

		gameMNGR.SendMessage("CamFinishedMoving");


		if (!atBoard)
			print ("moved to online");
		else
			print ("moved to onlinejoin");
	}

	public void GoToOnline () {

		Camera.main.transform.position = onlineCampos.position;
		Camera.main.transform.rotation = onlineCampos.rotation;

		Camera.main.fieldOfView = 30f;

	}


	public void GoToMenu () {
		Camera.main.transform.position = menuCampos.position;
		Camera.main.transform.rotation = menuCampos.rotation;

		Camera.main.fieldOfView = 30f;

	}

	/// <summary>
	/// If the rules have not been shown, lands on the flipchart with field of view 35 and sets
	/// atflipchart, so the next GoToFlipchart returns to play. Otherwise it snaps to the play pose
	/// and leaves the field of view as it is.
	/// </summary>
	public void GoToGame (bool ruleshown) {

		if (!ruleshown) {
			Camera.main.transform.position = flipchartCampos.position;
			Camera.main.transform.rotation = flipchartCampos.rotation;

			Camera.main.fieldOfView = 35f;

			atflipchart = true;
		}
		else {
			Camera.main.transform.position = playCampos.position;
			Camera.main.transform.rotation = playCampos.rotation;
		}

	}

	public void StartAtGame () {
		Camera.main.transform.position = playCampos.position;
		Camera.main.transform.rotation = playCampos.rotation;
	}


	// Frame update calls
	public void Update () {
	}

	public void Main () { 
	}
}
