/*
 * Drives the title menu: the animation clips, the music, the swaps of the background colours and
 * the positions of three silhouettes. StartMenuAnim resets the colours and plays the intro and the
 * music. It also starts RoutineLoop (93 s) and PlayLoopOnce. PlayLoopOnce queues clips and then
 * calls ChangeBGColor at fixed intervals while animlooping is true. Each time RoutineLoop's
 * countdown ends, it restarts the music and PlayLoopOnce, then restarts itself. StopMenuAnim fades
 * the music out and stops every coroutine. LateUpdate snaps each silhouette to one of two
 * positions every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuMGMT : MonoBehaviour
{
	public Transform sil1;
	public Transform sil2;
	public Transform sil3;

	public Transform BGPlane1;
	public Transform defaultLine;

	public float swapTime = 7.2f;	
	public Color[] colorSet;
	/// <summary>
	/// Index of the next colour pair in colorSet, advanced by 2 per change.
	/// </summary>
	int colorchanged = 0;			

	private int stateboucle=1;		//0=idle, 1=playing, -1=ending, -2=stopped->loadscene
	private Animation anim;			
	private Renderer rendBG;
	private AudioSource zicmenu;
	/// <summary>
	/// True while a RoutineLoop countdown runs; PlayLoopOnce checks it before each colour change.
	/// </summary>
	private bool animlooping=false;
	private float countdown = 10;


	// Use this for initialization
	public void Start ()
	{
	zicmenu = GetComponent<AudioSource>();
	rendBG = BGPlane1.GetComponent<Renderer>();
	anim = GetComponent<Animation>();
	// Once wrap mode lets each queued clip end so the next one starts.
	anim["boucle"].wrapMode = WrapMode.Once;
	anim["freeze"].wrapMode = WrapMode.Once;
	anim["titreintro"].wrapMode = WrapMode.Once;

	}

	public void ResetLineDefault ()
	{
	}
	

	public IEnumerator StopMenuAnim()
	{
		// The fade takes 0.5 s; the 1 s wait lets it finish before StopAllCoroutines cancels the
		// loops and colour changes.
		StartCoroutine(fademusicout(0.5f)); 

		yield return new WaitForSeconds(1);		
		stateboucle = -2;
		anim.Stop();
		zicmenu.volume = 1;
		animlooping=false;
		StopAllCoroutines();
	}

	/// <summary>
	/// Lowers the volume linearly from 1 to 0. With fadetime 0.5, after 0.25 s the volume is 0.5. A
	/// zero or negative fadetime stops the music at once.
	/// </summary>
	public IEnumerator fademusicout(float fadetime)
	{
		if (fadetime > 0)
		{
			float coupledall = fadetime;
			while (coupledall > 0)
			{
				float progress = coupledall / fadetime;
				zicmenu.volume = progress; // zicmenu getcomponent audioSource
				yield return null;
				coupledall -= Time.deltaTime;
			}
		}
		zicmenu.Stop();
	}
	
	public void StartMenuAnim()
	{
	colorchanged = 0;
	initBGColor();
	ResetLineDefault();
	// If a loop is already running, this call only resets its countdown to 93 s and does not start
	// a second loop.
	StartCoroutine(RoutineLoop(93f));
	anim.Play("titreintro");
	zicmenu.volume = 1.0f;
	zicmenu.Play();
	stateboucle = 1;
	StartCoroutine(PlayLoopOnce());
	}

	public IEnumerator PlayLoopOnce()
	{
		// Lets the 3.2 s intro play before the loop clips are queued.
		yield return new WaitForSeconds(3.2f);

		// Queues four boucle, four freeze, four boucle and four freeze clips, yielding a frame
		// after each call.
		anim.Stop();
		anim.PlayQueued("boucle");			yield return null;
		anim.PlayQueued("boucle");			yield return null;
		anim.PlayQueued("boucle");			yield return null;
		anim.PlayQueued("boucle");			yield return null;
		anim.PlayQueued("freeze");				yield return null;
		anim.PlayQueued("freeze");				yield return null;
		anim.PlayQueued("freeze");				yield return null;
		anim.PlayQueued("freeze");				yield return null;
		anim.PlayQueued("boucle");			yield return null;
		anim.PlayQueued("boucle");			yield return null;
		anim.PlayQueued("boucle");			yield return null;
		anim.PlayQueued("boucle");			yield return null;
		anim.PlayQueued("freeze");				yield return null;
		anim.PlayQueued("freeze");				yield return null;
		anim.PlayQueued("freeze");				yield return null;
		anim.PlayQueued("freeze");
		// The eight colour changes fall 9.7, 20.4, 30.6, 42.8, 55.0, 65.2, 75.4 and 85.6 s after
		// queueing, so they all happen before the 93 s restart.
		yield return new WaitForSeconds(9.7f);
		// Once animlooping is cleared, the remaining colour changes are dropped.
		if (animlooping)
			StartCoroutine(ChangeBGColor());
		else yield break;
		
		yield return new WaitForSeconds(10.7f);
		if (animlooping)
			StartCoroutine(ChangeBGColor());
		else yield break;
		
		yield return new WaitForSeconds(10.2f);
		if (animlooping)
			StartCoroutine(ChangeBGColor());
		else yield break;
		
		yield return new WaitForSeconds(12.2f);
		if (animlooping)
			StartCoroutine(ChangeBGColor());
		else yield break;
		
		yield return new WaitForSeconds(12.2f);
		if (animlooping)
			StartCoroutine(ChangeBGColor());
		else yield break;
		
		yield return new WaitForSeconds(10.2f);
		if (animlooping)
			StartCoroutine(ChangeBGColor());
		else yield break;
		
		yield return new WaitForSeconds(10.2f);
		if (animlooping)
			StartCoroutine(ChangeBGColor());
		else yield break;
		
		yield return new WaitForSeconds(10.2f);
		if (animlooping)
			StartCoroutine(ChangeBGColor());
		else yield break;
		}

	/// <summary>
	/// Counts down in 0.5 s steps: 93 s takes 186 waits.
	/// </summary>
	public IEnumerator RoutineLoop(float looptime)
	{
		print("new titre routineloop: " + looptime + "sec.");
		if (animlooping)
		{
			countdown = looptime;		//reset comptage si nouvelle remise en route
			yield break;
		}

	animlooping = true;
	countdown = looptime;				//ajuste tps attente anim
	
	while (countdown>0)
		{
		countdown -= 0.5f;
		yield return new WaitForSeconds (0.5f);
		
		// Stops within half a second after animlooping is cleared.
		if (animlooping==false) 		//si stoppé par le start
			{
			print("cancelled routine titre");
			
			yield break;
			}
		}
	// Restarts the music from the beginning, in step with the animation as it is queued again.
	zicmenu.Stop();
	zicmenu.Play();
	StartCoroutine(PlayLoopOnce());
	// Cleared so that the recursive call passes the guard and starts a real countdown rather than
	// only resetting it.
	animlooping = false;							//stoppe this loop	
	StartCoroutine(RoutineLoop(looptime));			//s'auto renvoie
	print("titre looped routineout");
	}

	public void initBGColor()
	{
	// Needs at least two colours to fill both slots.
	if (colorSet.Length>1)										//si couleurs existent:
		{
		rendBG.sharedMaterial.SetFloat("_OffsetDiag",-0.08f);		//couleurs du depart
		rendBG.sharedMaterial.SetColor ("_MainCol1",colorSet[0]);
		rendBG.sharedMaterial.SetColor ("_MainCol2",colorSet[1]);
		}

	// The first change then uses colorSet[2] and colorSet[3]. With four colours it uses pair 2-3,
	// then 0-1, because 4 >= 4 resets the index. With three colours it starts again at 0.
	colorchanged = 2;
	}

	public IEnumerator ChangeBGColor()
	{
		yield return new WaitForSeconds(0.45f);								//bon rythme de changement de couleur
		if (colorSet.Length>1)												//si couleurs existent:
			{
			if (colorchanged+1 >= colorSet.Length)	{print("colorloop");colorchanged = 0;}
			rendBG.sharedMaterial.SetFloat("_OffsetDiag",0);								//couleurs du depart
			rendBG.sharedMaterial.SetColor ("_AltCol1",colorSet[colorchanged]);														//change la couleur tout de suite et fais defiler visuellement
			rendBG.sharedMaterial.SetColor ("_AltCol2",colorSet[colorchanged+1]);
	
			// Over 0.6 s, _OffsetDiag rises from 0 toward 1 and scrolls the Alt colours over the
			// Main ones.
			for (float coupledall = 0;coupledall<0.6f;coupledall+=Time.deltaTime)//durée de 0,6sec
				{
				float progress = coupledall/0.6f;							//progress  = float 0-1 enpourcentage du temps passé (si 0,25sec  ça veut dire 25% de ce que devrait prendre 0.6sec)
				rendBG.sharedMaterial.SetFloat("_OffsetDiag",progress);				//set variable to progress
				yield return null;
				}
			// Copies the Alt colours into Main and resets the offset to 0, so the next call blends
			// from the colours now shown.
			rendBG.sharedMaterial.SetColor ("_MainCol1",colorSet[colorchanged]);				//une fois le behind fait reglage, passe la couleur en mainCol et recadre l'avant plan à 0 (comme ça si appelé a nouveau ca reboucle)
			rendBG.sharedMaterial.SetColor ("_MainCol2",colorSet[colorchanged+1]);
			rendBG.sharedMaterial.SetFloat("_OffsetDiag",0);
			colorchanged+=2;
			print("BGchanged when boucle =" + stateboucle);
		}
		else print("array couleur trop petite");
	}

	public void Update ()
	{}

	/// <summary>
	/// Runs after animation each frame and moves animated positions to two levels: a z of -0.03
	/// becomes -0.05, and -0.02 becomes 0.
	/// </summary>
	public void LateUpdate ()
	{
	
	//Z AXIS (deux premieres visages)
		if (sil1.localPosition.z < -0.025f)
			{
			Vector3 noup =  sil1.localPosition;
			noup.z = -0.05f;
			sil1.localPosition =  noup;
			
			}
		else
			{
			Vector3 noup =  sil1.localPosition;
			
			noup.z = 0;
			sil1.localPosition =  noup;
			}
		
		if (sil2.localPosition.z < -0.025f)
			{
			Vector3 noup =  sil2.localPosition;
			noup.z = -0.05f;
			sil2.localPosition =  noup;

			}
		else
			{
			Vector3 noup =  sil2.localPosition;
			noup.z = 0;
			sil2.localPosition =  noup;
			}
	//Y AXIS (third creature)
		if (sil3.localPosition.y < -0.025f)
			{
			Vector3 noup =  sil3.localPosition;
			noup.y = -0.05f;
			sil3.localPosition =  noup;
			}
		else
			{
			Vector3 noup =  sil3.localPosition;
			noup.y = 0;
			sil3.localPosition =  noup;
			}
	}
}
