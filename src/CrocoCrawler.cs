/*
 * Drives the crocodile's walk or slide toward thrown food as a set of coroutines that coordinate
 * through crocState and a few flags. Start precomputes a path made of two straight segments joined
 * by a tangent arc. CrocoComes or FakeComes then starts MoveCroc, which runs that path from
 * restpos to waitpos over approachTime and sets crocState to 5 on arrival. walkandeat, iceslide or
 * ResolveFake poll for that state, time the final move so the mouth reaches the food near its
 * landing time, and finish with ResetCroco, which returns the body to restpos and state 3.
 * LateUpdate aims the head bone at foodtgt after animation, while small helpers drive the sounds
 * and the Animator parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CrocoCrawler : MonoBehaviour
{
	/// <summary>
	/// restpos, turnpos and waitpos are the corners of the approach path: the body starts at
	/// restpos, turns near turnpos and stops at waitpos.
	/// </summary>
	public Vector3 restpos;

	public Vector3 turnpos;

	public Vector3 waitpos;

	/// <summary>
	/// Distance kept between the food and eatpos, measured back along the line from waitpos to the
	/// food.
	/// </summary>
	public float mouthTorsoD;

	private Vector3 eatpos;

	public Vector3 foodpos;

	/// <summary>
	/// Length trimmed from each segment at turnpos; the arc joins the two trimmed ends.
	/// </summary>
	public float fillet;

	public Transform grid;

	public Transform guysObj;

	public Transform slideObj;

	public Transform explosionY;

	public Transform headbone;

	public float lookatlimit;

	public float slidespeed;

	public AnimationCurve slideCurve;

	public float walkspd;

	public float approachTime;

	public float leanin;

	public float lookatBlendMax;

	public Transform foodtgt;

	/// <summary>
	/// Range that setfoodpos clamps the z of eatpos to.
	/// </summary>
	public float eatclampLeft;

	public float eatclampRight;

	/// <summary>
	/// Lower and upper bounds, in seconds, of the random pause between idle tail wags.
	/// </summary>
	public Vector2 tailRdm;

	public AudioClip chompsound;

	public AudioClip chompavionsound;

	public AudioClip walksound;

	public AudioClip glissesound;

	public AudioClip opensound;

	public AudioClip tailsound;

	public bool soundwalking;

	public bool soundtailing;

	public bool showHideGizmos;

	public int myanim;

	public float lean;

	public bool queueB;

	public int chompstate;

	private AudioSource source;

	private Animator myanimator;

	private CrocoAnim crocoanimscript;

	/// <summary>
	/// Lane width used to turn the food's x into maligne.
	/// </summary>
	private float blocksize;

	private Vector3 eatvec;

	private Vector3 seg1;

	private Vector3 seg1N;

	private Vector3 seg1R;

	private Vector3 seg2;

	private Vector3 seg2N;

	private Vector3 turnstartpos;

	private Vector3 turnendpos;

	/// <summary>
	/// circloc, rayon and bisangl describe the arc, turnstart and turnend are its start and end
	/// distances along the path, and longueurall is the whole path length; Start fills them in.
	/// </summary>
	private float circloc;

	private float rayon;

	private float bisangl;

	private float turnstart;

	private float turnend;

	private float longueurall;

	private float tanprogress;

	private float Timer;

	/// <summary>
	/// Elapsed time of MoveCroc, kept across frames and zeroed only when a walk completes.
	/// </summary>
	private float timermove;

	private float ticklean;

	private Vector3 tgtpos;

	private Vector3 tgtfor;

	private float pivotspeed;

	private Vector3 finallookvec;

	private float lookatBlend;

	/// <summary>
	/// Lane index from the food's x: below 2 the mouth opens during MoveCroc, below 4 the croc
	/// walks, and from 4 up it slides.
	/// </summary>
	private int maligne;

	private bool moved;

	/// <summary>
	/// 3 is resting at restpos, 4 is approaching waitpos and 5 is waiting there; the eat routines
	/// poll for 5, and RYouDone waits for 3 or less.
	/// </summary>
	private int crocState;

	private bool askedReset;

	private bool gamewon;

	/// <summary>
	/// Set for a while by KeepStill; CrocoComes waits it out, and FakeComes does nothing while it
	/// is set.
	/// </summary>
	private bool keepingStill;

	private bool waitingatstart;

	private bool tailing;

	/// <summary>
	/// Starts true, so TailRoutine plays no idle wags until Unmutecrocotail is called.
	/// </summary>
	private bool mutetail;

	public CrocoCrawler()
	{
		restpos = Vector3.zero;
		turnpos = Vector3.zero;
		waitpos = Vector3.zero;
		mouthTorsoD = 0.25f;
		eatpos = Vector3.zero;
		foodpos = Vector3.zero;
		lookatlimit = 60f;
		slidespeed = 1f;
		slideCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		walkspd = 1.5f;
		approachTime = 1f;
		leanin = 0.2f;
		lookatBlendMax = 0.5f;
		eatclampLeft = 2f;
		eatclampRight = 2.5f;
		tailRdm = new Vector2(5f, 15f);
		showHideGizmos = true;
		blocksize = 0.35f;
		eatvec = Vector3.zero;
		seg1 = Vector3.zero;
		seg1N = Vector3.zero;
		seg1R = Vector3.zero;
		seg2 = Vector3.zero;
		seg2N = Vector3.zero;
		turnstartpos = Vector3.zero;
		turnendpos = Vector3.zero;
		circloc = 0.1f;
		rayon = 0.1f;
		bisangl = 0.1f;
		turnstart = 0.1f;
		turnend = 0.1f;
		longueurall = 0.1f;
		tgtpos = Vector3.zero;
		tgtfor = Vector3.zero;
		pivotspeed = 2f;
		finallookvec = Vector3.right;
		maligne = 1;
		crocState = 3;
		mutetail = true;
	}

	/// <summary>
	/// Editor preview of the path; the red corner line is the chord between the arc ends, not the
	/// arc, and Start recomputes the seg fields written here.
	/// </summary>
	public virtual void OnDrawGizmos()
	{
		if (showHideGizmos)
		{
			seg1 = turnpos - restpos;
			seg2 = waitpos - turnpos;
			seg1N = seg1.normalized;
			seg2N = seg2.normalized;
			Gizmos.color = Color.red;
			Gizmos.DrawLine(restpos, restpos + seg1 - seg1N * fillet);
			Gizmos.DrawLine(turnpos + seg2N * fillet, turnpos + seg2);
			Gizmos.DrawLine(restpos + seg1 - seg1N * fillet, turnpos + seg2N * fillet);
			Gizmos.color = Color.cyan;
			Gizmos.DrawLine(restpos, restpos + Vector3.up);
			Gizmos.DrawLine(turnpos, turnpos + Vector3.up);
			Gizmos.DrawLine(waitpos, waitpos + Vector3.up);
			Gizmos.DrawLine(eatpos, eatpos + Vector3.up);
			Gizmos.color = Color.magenta;
			Gizmos.DrawLine(foodpos, foodpos + Vector3.up);
			Gizmos.color = Color.yellow;
			Gizmos.DrawLine(new Vector3(0, 0.1f, eatclampLeft), new Vector3(3f, 0.1f, eatclampLeft));
			Gizmos.DrawLine(new Vector3(0, 0.1f, eatclampRight), new Vector3(3f, 0.1f, eatclampRight));
		}
	}

	public virtual void Awake()
	{
		// The AudioSource is on this object, while the Animator and CrocoAnim are read from
		// slideObj.
		source = GetComponent<AudioSource>();
		myanimator = slideObj.GetComponent<Animator>();
	}

	public virtual void Start()
	{
		finallookvec = headbone.forward;
		crocoanimscript = slideObj.GetComponent<CrocoAnim>();
		eatvec = foodpos - waitpos;
		eatpos = foodpos - eatvec.normalized * mouthTorsoD;
		tgtpos = restpos;
		seg1 = turnpos - restpos;
		seg2 = waitpos - turnpos;
		// The arc lies in the plane of the two segments; seg1R is seg1 turned 90 degrees in that
		// plane, and findpos puts the arc centre one rayon along it from turnstartpos.
		Vector3 planeN = Vector3.Cross(seg1, seg2);
		seg1R = Quaternion.AngleAxis(90, planeN) * seg1;
		seg1R = seg1R.normalized;
		seg1N = seg1.normalized;
		tgtfor = seg1N;
		// foldangl is half the corner angle at turnpos, so a tangent length of fillet gives rayon
		// = tan(foldangl) * fillet, and the arc sweeps 2 * bisangl radians. For a right-angle
		// corner with fillet 0.2: foldangl = pi/4, rayon = 0.2, circloc ≈ 0.314.
		float foldangl = Vector3.Angle(seg1, -seg2) * 0.5f;
		foldangl *= Mathf.Deg2Rad;
		bisangl = Mathf.PI * 0.5f - foldangl;
		rayon = Mathf.Tan(foldangl) * fillet;
		circloc = bisangl * 2 * rayon;
		seg2N = seg2.normalized;
		// With seg1 length 1, seg2 length 0.8 and that arc: turnstart 0.8, turnend ≈ 1.114,
		// longueurall ≈ 1.714.
		turnstart = seg1.magnitude - fillet;
		turnend = turnstart + circloc;
		turnstartpos = restpos + seg1N * turnstart;
		turnendpos = turnpos + fillet * seg2N;
		longueurall = turnend + seg2.magnitude - fillet;
		slideObj.position = restpos;
		slideObj.LookAt(restpos + seg1);
		lookatBlend = 0;
		StartCoroutine(TailRoutine());
	}

	/// <summary>
	/// Ends every routine on this component, tail and sound loops included, before the state is
	/// restored.
	/// </summary>
	public virtual void ResetMNGR()
	{
		StopAllCoroutines();
		ResetMe();
	}

	public virtual void ResetMe()
	{
		tgtpos = restpos;
		tgtfor = seg1N;
		slideObj.position = restpos;
		slideObj.LookAt(restpos + seg1);
		lookatBlend = 0;
		timermove = 0;
		StartCoroutine(ResetCroco(0));
		gamewon = false;
		keepingStill = false;
		waitingatstart = false;
		explosionY.gameObject.SetActive(false);
		soundwalking = false;
		soundtailing = false;
		tailing = false;
		source.volume = 1f;
	}

	/// <summary>
	/// An approach that does not eat: MoveCroc runs as usual, but ResolveFake finishes it instead
	/// of walkandeat or iceslide.
	/// </summary>
	public virtual void FakeComes(Transform mytransform, Vector3 myfoodpos, float landingtime)
	{
		if (!keepingStill)
		{
			guysObj.SendMessage("CrocoWalk");
			crocState = 4;
			waitingatstart = false;
			foodtgt = mytransform;
			// With blocksize 0.35, food at x 1.0 gives floor(2.86) = 2, and x 1.5 gives 4.
			maligne = Mathf.FloorToInt(mytransform.position.x / blocksize);
			setfoodpos(myfoodpos);
			StartCoroutine(headBlendIn(lookatBlendMax, 0.5f));
			StartCoroutine(MoveCroc());
			StartCoroutine(headBlendIn(lookatBlendMax, 0.5f));
			StartCoroutine(ResolveFake(landingtime));
		}
	}

	public virtual IEnumerator CrocoComes(Transform mytransform, Vector3 myfoodpos, float landingtime)
	{
		float stillwait = 0;
		guysObj.SendMessage("CrocoWalk");
		// Each 0.1 s spent waiting is taken off landingtime, so a 3 s landing after 0.5 s of
		// waiting leaves 2.5 s; a negative result becomes 0 below.
		while (keepingStill)
		{
			waitingatstart = true;
			stillwait += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		crocState = 4;
		waitingatstart = false;
		landingtime -= stillwait;
		foodtgt = mytransform;
		maligne = Mathf.FloorToInt(mytransform.position.x / blocksize);
		setfoodpos(myfoodpos);
		StartCoroutine(MoveCroc());
		StartCoroutine(headBlendIn(lookatBlendMax, 0.5f));
		if (!(landingtime >= 0))
		{
			landingtime = 0;
		}
		if (maligne < 4)
		{
			StartCoroutine(walkandeat(landingtime));
		}
		else
		{
			StartCoroutine(iceslide(landingtime));
		}
	}

	public virtual void setfoodpos(Vector3 setpose)
	{
		// eatpos sits mouthTorsoD short of the food, then its z is clamped. With waitpos (1,0,2),
		// food (1,0,3) and the defaults, eatpos is (1,0,2.75), clamped to z 2.5.
		eatvec = setpose - waitpos;
		eatpos = setpose - eatvec.normalized * mouthTorsoD;
		eatpos.z = Mathf.Clamp(eatpos.z, eatclampLeft, eatclampRight);
		foodpos = setpose;
	}

	public virtual Vector3 findpos(float cursDist)
	{
		Vector3 retour = Vector3.zero;
		// Besides returning the position, findpos sets tgtfor, and on the arc it also sets
		// tanprogress and ticklean, which MoveCroc reads right after the call.
		if (!(cursDist >= turnstart))
		{
			retour = restpos + seg1N * cursDist;
			tgtfor = seg1N;
		}
		else if (!(cursDist <= turnend))
		{
			float restecourbe = cursDist - turnend;
			retour = turnendpos + seg2N * restecourbe;
			tgtfor = seg2N;
		}
		else
		{
			// Arc distance divided by rayon is the turn angle; at angle 0 the point is
			// turnstartpos and the facing is seg1N, so the arc joins the first straight without a
			// jump.
			float courbsofar = cursDist - turnstart;
			float turnAngle = courbsofar / rayon;
			float cosP = Mathf.Cos(turnAngle);
			float sinP = Mathf.Sin(turnAngle);
			retour = seg1R * (0 - cosP) * rayon + seg1N * sinP * rayon;
			retour += turnstartpos + seg1R * rayon;
			tanprogress = courbsofar / circloc;
			tgtfor = Vector3.Lerp(seg1N, seg2N, tanprogress);
			// Lean ramps up over the first leanin units of arc and is not updated on the second
			// straight, so it holds until resetqueue eases it back.
			ticklean = courbsofar / leanin;
		}
		return retour;
	}

	public virtual IEnumerator MoveCroc()
	{
		lean = 0;
		ticklean = 0;
		myanimator.SetFloat("lean", lean);
		playwalk();
		StartCoroutine(walksoundroutine());
		if (maligne < 2)
		{
			StartCoroutine(openmouth(0.8f));
			source.PlayOneShot(opensound, 1f);
		}
		// Progress is time-based, so speed is longueurall / approachTime; the snap to waitpos
		// below covers a last frame that stops short.
		while (timermove < approachTime)
		{
			float progress = timermove / approachTime;
			float progresscurs = longueurall * progress;
			tgtpos = findpos(progresscurs);
			slideObj.position = tgtpos;
			slideObj.LookAt(tgtpos + tgtfor);
			timermove += Time.deltaTime;
			lean = Mathf.Clamp01(ticklean) * 0.8f;
			myanimator.SetFloat("lean", lean);
			yield return null;
		}
		slideObj.position = waitpos;
		timermove = 0;
		soundwalking = false;
		playsit();
		playtail();
		StartCoroutine(tailsoundroutine());
		// Releases whichever of walkandeat, iceslide or ResolveFake is polling.
		crocState = 5;
		moved = true;
	}

	public virtual IEnumerator resetqueue(float vitesse)
	{
		// Eases lean back to 0 at vitesse per second; from 1 with vitesse 4 (2 * pivotspeed) this
		// takes 0.25 s.
		ticklean = Mathf.Clamp01(ticklean);
		myanimator.SetFloat("lean", lean);
		if (!(ticklean <= 0))
		{
			while (ticklean > 0)
			{
				ticklean -= Time.deltaTime * vitesse;
				lean = ticklean;
				myanimator.SetFloat("lean", lean);
				yield return null;
			}
		}
		else
		{
			while (ticklean < 0)
			{
				ticklean += Time.deltaTime * vitesse;
				lean = ticklean;
				myanimator.SetFloat("lean", lean);
				yield return null;
			}
		}
		lean = 0;
		myanimator.SetFloat("lean", lean);
	}

	public virtual IEnumerator ResetCroco(float delay)
	{
		yield return new WaitForSeconds(delay);
		lean = 0;
		ticklean = 0;
		myanimator.SetFloat("lean", lean);
		foodtgt = null;
		slideObj.position = restpos;
		slideObj.LookAt(slideObj.position + seg1N);
		stoptail();
		soundtailing = false;
		playsit();
		stopchomp();
		finallookvec = seg1N;
		lookatBlend = 0;
		crocState = 3;
		moved = false;
		// The tail wag that follows plays whatever mutetail is.
		guysObj.SendMessage("CrocoDort");
		yield return new WaitForSeconds(1.5f);
		playtail();
		StartCoroutine(tailsoundroutine());
		yield return new WaitForSeconds(0.7f);
		stoptail();
		yield return new WaitForSeconds(0.2f);
		source.Stop();
		soundtailing = false;
		StartCoroutine(TailRoutine());
	}

	public virtual IEnumerator walksoundroutine()
	{
		// The flag keeps a single loop running; clearing it stops the steps within 0.333 s.
		if (!soundwalking)
		{
			soundwalking = true;
			while (soundwalking)
			{
				source.PlayOneShot(walksound, 1f);
				yield return new WaitForSeconds(0.333f);
			}
		}
	}

	/// <summary>
	/// Clearing soundtailing during the 0.4 s wait still lets one more tail sound play.
	/// </summary>
	public virtual IEnumerator tailsoundroutine()
	{
		if (!soundtailing)
		{
			soundtailing = true;
			while (soundtailing)
			{
				yield return new WaitForSeconds(0.4f);
				source.PlayOneShot(tailsound, 0.2f);
				yield return new WaitForSeconds(0.9f);
			}
		}
	}

	public virtual IEnumerator TailRoutine()
	{
		if (!tailing)
		{
			tailing = true;
			while (tailing)
			{
				yield return new WaitForSeconds(UnityEngine.Random.Range(tailRdm.x, tailRdm.y));
				// Idle wags happen only while resting, with crocState below 4, and unmuted.
				if (crocState < 4 && !mutetail)
				{
					playtail();
					StartCoroutine(tailsoundroutine());
					float shortlong = UnityEngine.Random.value;
					// A short wag stops the animation at 0.7 s and the sound 0.2 s later; a long
					// one cuts the sound at 1.2 s and the animation 0.2 s later.
					if (!(shortlong >= 0.5f))
					{
						yield return new WaitForSeconds(0.7f);
						stoptail();
						yield return new WaitForSeconds(0.2f);
						source.Stop();
						soundtailing = false;
					}
					else
					{
						yield return new WaitForSeconds(1.2f);
						source.Stop();
						soundtailing = false;
						yield return new WaitForSeconds(0.2f);
						stoptail();
					}
				}
			}
		}
	}

	public virtual void Mutecrocotail()
	{
		mutetail = true;
	}

	public virtual void Unmutecrocotail()
	{
		mutetail = false;
	}

	public virtual IEnumerator walkandeat(float tgtLandTime)
	{
		float statewait = 0f;
		// statewait counts the 0.1 s polls until MoveCroc arrives, so the landing budget covers
		// the approach.
		while (crocState < 5)
		{
			statewait += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		if (gamewon)
		{
			yield break;
		}
		Vector3 vecwalk = eatpos - waitpos;
		Vector3 infor = seg2;
		float tripdist = Vector3.Distance(eatpos, waitpos);
		float triptime = tripdist / walkspd;
		// Landing 3 s, statewait 1 s and a 0.6 trip at walkspd 1.5 (0.4 s) give 1.6 s of waiting
		// before the walk.
		float waittilgo = tgtLandTime - (triptime + statewait);
		if (!(waittilgo <= 0))
		{
			yield return new WaitForSeconds(waittilgo);
		}
		StartCoroutine(headBlendIn(0.95f, 2.2f));
		StartCoroutine(resetqueue(2f * pivotspeed));
		soundtailing = false;
		StartCoroutine(walksoundroutine());
		playwalk();
		stoptail();
		// The mouth opens 0.8 s before arrival, or at once for trips up to 0.8 s; lanes 0 and 1
		// already opened it in MoveCroc.
		float opentime = Mathf.Clamp01(triptime - 0.8f);
		if (maligne > 1)
		{
			StartCoroutine(openmouth(opentime));
			source.PlayOneShot(opensound, 1f);
		}
		float i = 0;
		while (i < triptime)
		{
			float progress = i / triptime;
			slideObj.position = waitpos + progress * vecwalk;
			// Vector3.Lerp clamps its factor, so with pivotspeed 2 the turn to the walk heading
			// ends after 0.5 s.
			tgtfor = Vector3.Lerp(infor, vecwalk, i * pivotspeed);
			slideObj.LookAt(slideObj.position + tgtfor);
			yield return null;
			i += Time.deltaTime;
		}
		slideObj.position = eatpos;
		soundwalking = false;
		playchomp();
		source.PlayOneShot(chompsound, 1f);
		playsit();
		if (foodtgt != null)
		{
			foodtgt.SendMessage("Chomped", 0.1f);
		}
		// When the game was won meanwhile, there is no reset; the croc stays at eatpos and chomps
		// again.
		if (!gamewon)
		{
			guysObj.SendMessage("Guy3ShowSign", true);
			StartCoroutine(ResetCroco(1.2f));
		}
		else
		{
			playchomp();
			source.PlayOneShot(chompsound, 1f);
		}
	}

	public virtual IEnumerator iceslide(float tgtLandTime)
	{
		float statewait = 0f;
		while (crocState < 5)
		{
			statewait += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		if (gamewon)
		{
			yield break;
		}
		Vector3 vecslide = eatpos - waitpos;
		Vector3 infor = seg2;
		float tripdist = Vector3.Distance(eatpos, waitpos);
		// Same timing as walkandeat, using slidespeed; slideCurve only reshapes progress between
		// the start and the end.
		float triptime = tripdist / slidespeed;
		float waittilgo = tgtLandTime - (triptime + statewait);
		if (!(waittilgo <= 0))
		{
			yield return new WaitForSeconds(waittilgo);
		}
		StartCoroutine(headBlendIn(0.95f, 1.5f));
		StartCoroutine(resetqueue(5f));
		stoptail();
		soundtailing = false;
		playpush();
		// The mouth opens 1.5 s before the nominal arrival, or at once for slides up to 1.5 s.
		float opentime = Mathf.Clamp01(triptime - 1.5f);
		StartCoroutine(openmouth(opentime));
		source.PlayOneShot(opensound, 1f);
		yield return new WaitForSeconds(0.2f);
		source.PlayOneShot(glissesound, 1f);
		float i = 0;
		while (i < triptime)
		{
			float progress = i / triptime;
			float progressaccel = slideCurve.Evaluate(progress);
			slideObj.position = waitpos + progressaccel * vecslide;
			// The heading follows the curved progress rather than a timer.
			tgtfor = Vector3.Lerp(infor, vecslide, progressaccel);
			slideObj.LookAt(slideObj.position + tgtfor);
			yield return null;
			i += Time.deltaTime;
		}
		slideObj.position = eatpos;
		source.PlayOneShot(chompsound, 1f);
		playchomp();
		if (foodtgt != null)
		{
			foodtgt.SendMessage("Chomped", 0.1f);
		}
		if (!gamewon)
		{
			guysObj.SendMessage("Guy3ShowSign", true);
			StartCoroutine(ResetCroco(1.2f));
		}
		else
		{
			playchomp();
			source.PlayOneShot(chompsound, 1f);
		}
	}

	public virtual IEnumerator ResolveFake(float tgtLandTime)
	{
		float statewait = 0f;
		while (crocState < 5)
		{
			statewait += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		if (gamewon)
		{
			yield break;
		}
		StartCoroutine(openmouth(0.1f));
		source.PlayOneShot(opensound, 1f);
		// Holds the open mouth until the landing time plus 0.5 s, then sends Guy3ShowSign with
		// false rather than true.
		float sightime = tgtLandTime - statewait;
		if (!(sightime <= 0))
		{
			yield return new WaitForSeconds(sightime);
		}
		yield return new WaitForSeconds(0.5f);
		soundtailing = false;
		source.Stop();
		if (!gamewon)
		{
			guysObj.SendMessage("Guy3ShowSign", false);
			StartCoroutine(ResetCroco(1.2f));
		}
	}

	/// <summary>
	/// Polls every 0.05 s until the croc is resting and not waiting in CrocoComes.
	/// </summary>
	public virtual IEnumerator RYouDone()
	{
		while (crocState > 3 || waitingatstart)
		{
			yield return new WaitForSeconds(0.05f);
		}
		transform.parent.SendMessage("ImDone");
		guysObj.SendMessage("RYouDone");
	}

	/// <summary>
	/// gamewon makes the eat routines skip their move or their reset; only ResetMe clears it.
	/// </summary>
	public virtual IEnumerator gameiswon()
	{
		gamewon = true;
		yield return new WaitForSeconds(1.5f);
		soundtailing = false;
	}

	public virtual IEnumerator chompYellow(float delay)
	{
		// Counting from the call, the chomp comes at delay - 0.1 s and the explosion at delay +
		// 0.05 s, placed 0.4 units along world forward from the head bone, and hidden 1.5 s later.
		yield return new WaitForSeconds(delay - 1.5f);
		StartCoroutine(openmouth(0));
		source.PlayOneShot(opensound, 1f);
		yield return new WaitForSeconds(1.4f);
		source.PlayOneShot(chompavionsound, 1f);
		playchomp();
		yield return new WaitForSeconds(0.15f);
		explosionY.gameObject.SetActive(true);
		explosionY.position = headbone.position + Vector3.forward * 0.4f;
		yield return new WaitForSeconds(1f);
		stopchomp();
		yield return new WaitForSeconds(0.5f);
		explosionY.gameObject.SetActive(false);
	}

	/// <summary>
	/// The delay arrives boxed and is unboxed as a float.
	/// </summary>
	public virtual IEnumerator KeepStill(object delay)
	{
		keepingStill = true;
		yield return new WaitForSeconds(RuntimeServices.UnboxSingle(delay));
		keepingStill = false;
	}

	/// <summary>
	/// myanim 0, 1 and 2 come from playsit, playwalk and playpush; chompstate 1 and 2 come from
	/// openmouth and playchomp, and 0 from stopchomp.
	/// </summary>
	public virtual void playwalk()
	{
		myanimator.SetInteger("myanim", 1);
	}

	public virtual void playtail()
	{
		myanimator.SetBool("queueB", true);
	}

	public virtual void stoptail()
	{
		myanimator.SetBool("queueB", false);
	}

	public virtual void playchomp()
	{
		myanimator.SetInteger("chompstate", 2);
	}

	public virtual void stopchomp()
	{
		myanimator.SetInteger("chompstate", 0);
	}

	public virtual void playsit()
	{
		myanimator.SetInteger("myanim", 0);
	}

	public virtual void playpush()
	{
		myanimator.SetBool("queueB", false);
		myanimator.SetInteger("myanim", 2);
	}

	public virtual IEnumerator openmouth(float delay)
	{
		yield return new WaitForSeconds(delay);
		myanimator.SetInteger("chompstate", 1);
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Raises lookatBlend by bspeed per second, overshooting amount by at most one frame; it never
	/// lowers it, so only ResetMe and ResetCroco reset it to 0.
	/// </summary>
	public virtual IEnumerator headBlendIn(float amount, float bspeed)
	{
		while (lookatBlend < amount)
		{
			lookatBlend += Time.deltaTime * bspeed;
			yield return null;
		}
		MonoBehaviour.print("headblended: " + lookatBlend);
	}

	/// <summary>
	/// Runs after the Animator each frame, so this aim overrides the animated head pose.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (foodtgt != null)
		{
			Vector3 finallook = headbone.forward;
			Vector3 tgtlook = foodtgt.position + Vector3.up * 0.05f - headbone.position;
			Vector3 tgtlooknorm = Vector3.Cross(slideObj.forward, tgtlook);
			float boneangle = Vector3.Angle(slideObj.forward, tgtlook);
			// Beyond lookatlimit degrees from the body's forward, the target becomes the body's
			// forward turned by exactly the limit toward it.
			if (!(boneangle <= lookatlimit))
			{
				tgtlook = Quaternion.AngleAxis(lookatlimit, tgtlooknorm) * slideObj.forward;
			}
			// With no foodtgt, the last finallookvec is kept, which is seg1N after ResetCroco.
			finallookvec = Vector3.Slerp(finallook, tgtlook, lookatBlend);
		}
		headbone.LookAt(headbone.position + finallookvec);
	}
}
