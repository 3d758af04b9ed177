/*
 * A Unity component that slides a stone along world Z over a grid, bounces it off a wall and
 * passes leftover travel to any stone it hits. Update starts Slide when go is set. Slide moves the
 * stone along speedCurve and uses CheckForward's results (sens, DistToCrash, Obscript) to stop at
 * contact and start Slide on the hit stone. Stopped snaps the final z, writes the cell to the grid
 * script and, at end of turn, evaluates the row and sends ImDone and RYouDone. Landings near the
 * wall bring in the croco script, and Cuckblocked and push move the stone off along X before
 * destroying it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Pierre2 : MonoBehaviour
{
    /// <summary>
    /// Distance handed to Slide when go is set in Update.
    /// </summary>
    public float force = 20;
    /// <summary>
    /// A slide of length L lasts L / vitesse seconds, e.g. 20 / 3 ≈ 6.7 s.
    /// </summary>
    public float vitesse = 3;
    public float amorti = 1;
    /// <summary>
    /// Maps progress 0..1 to the fraction of the total distance covered.
    /// </summary>
    public AnimationCurve speedCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    public float radius = 0.15f;
    /// <summary>
    /// Z of the wall; stones passing it are mirrored back toward the grid.
    /// </summary>
    public float murZ = 4.1f;
    public bool go;
    public Transform grid;
    public Transform coucou;
    public int redness = 2;
    /// <summary>
    /// Stones ending at or below this z are queued to coucou instead of filling a cell.
    /// </summary>
    public float layupmin = 0;
    public AudioClip crashsound;
    public AudioClip wallsound;
    private AudioSource source;
    private Transform croco;
    public bool firstslide = true;
    /// <summary>
    /// Grid cell as column + line * gridColumns, from FindIndex.
    /// </summary>
    public int curindex;
    public Transform texthelper;
    private Transform crashStone;
    /// <summary>
    /// Travel direction on Z, +1 or -1.
    /// </summary>
    private int sens = 1;
    private float lastPow;
    /// <summary>
    /// Free travel before contact with the next stone, or 50 when nothing is hit.
    /// </summary>
    private float DistToCrash = 20;
    private float pushSpeed = 20;
    private bool crocofood;
    private int gridColumns = 9;
    private int gridLines = 9;
    private float blocksize = 0.35f;
    private float maxZ;
    private float maxX;
    private float distToWall;
    private int maligne;
    private GameArrayGizmo gridscript;
    private CrocoCrawler crocoscript;
    private Pierre2 Obscript;
    /// <summary>
    /// Reset at each Slide; Slide, Stopped and Cuckblocked set them, and Stopped reads them to
    /// choose row evaluation and specialspot.
    /// </summary>
    private bool alreadycalledeval = false;
    private bool specialspot = false;
    private bool longrun = false;
    private bool verylongrun = false;
    private bool cBlocked = false;
    private bool ringout = false;


    public virtual void Awake ()
    {
        source = GetComponent<AudioSource>();
    }
    
    /// <summary>
    /// With 9 columns and 0.35 blocks, maxZ = 3.15 - 0.35 - 0.001 = 2.799 and distToWall = 4.1 -
    /// 2.799 = 1.301.
    /// </summary>
    public virtual void Start ()
    {
        gridscript = this.grid.GetComponent<GameArrayGizmo>();
        gridColumns = gridscript.colonnes;
        gridLines = gridscript.lignes;
        blocksize = gridscript.blockSize;
        croco = gridscript.crocoObj;
        crocoscript = croco.GetComponent<CrocoCrawler>();
        maxX = gridLines * blocksize - 0.001f;
        maxZ = gridColumns * blocksize - blocksize - 0.001f;
        distToWall = murZ - maxZ;
    }

    public virtual void CheckForward ()
    {
        // Mask 256 is layer 8; inverting it makes the raycast hit every layer but that one.
        int mask = 256;
        mask = ~mask;
        RaycastHit result = new RaycastHit();
        if (Physics.Raycast(transform.position, Vector3.forward * sens, out result, 15f, mask))
        {
            crashStone = result.transform;
            // Keeps a gap of radius plus 0.01 so this stone stops just before the one it hit.
            DistToCrash = result.distance - (radius + 0.01f);
            Obscript = crashStone.GetComponent<Pierre2>();

        }
        else
        {
            DistToCrash = 50;
        }
    }

    /// <summary>
    /// distance is the full push length, curvepos the curve point reached and parcouru the length
    /// already covered by stones earlier in the chain.
    /// </summary>
    public virtual IEnumerator Slide(float distance, float curvepos, float parcouru)
    {
        cBlocked = false;

        // A nonzero parcouru means this stone was hit by another, so it is no longer a first
        // slide.
        if (parcouru != 0)
            firstslide = false;

        specialspot = false;
        longrun = false;
        verylongrun = false;
        alreadycalledeval = false;

        // Rounds to hundredths, e.g. 20.004 becomes 20.00.
        distance = Mathf.Round(distance * 100);
        distance *= 0.01f;

        float longueur = Mathf.Abs(distance);

        lastPow = longueur;

        sens = (int)Mathf.Sign(distance);
        float vit = longueur / vitesse;

        float startpos = transform.position.z;

        CheckForward();

        float curveparcouru = speedCurve.Evaluate(curvepos);

        // Part of the push left for this stone to travel.
        float longueurlocale = longueur - parcouru;

        // A first slide reports to coucou; a pushed stone frees the grid cell it sat in.
        if (firstslide)
            coucou.SendMessage("CuckblockNewTgt", transform);
        else
        {
            gridscript.Empty(curindex);
            Debug.Log(string.Empty + transform.name + " emptied index " + curindex);
        }

        // A landing within 0.0505 of contact is pulled short, e.g. DistToCrash 2.0 and 2.03 left
        // gives 1.9495, so the stone does not land touching its neighbour.
        if ((longueurlocale < DistToCrash + 0.0505f) && (longueurlocale > DistToCrash - 0.0505f))
        {
            longueurlocale = DistToCrash - 0.0505f;
        }

        float landingplace = 0;

        if (longueurlocale < DistToCrash)
            landingplace = startpos + longueurlocale * sens;
        else
            landingplace = startpos + DistToCrash * sens; //position du blockage



        float landingtime = 1;

        if (longueurlocale < DistToCrash)
        {
            // With the defaults above the threshold is about 7.5 + 2.799 + 2.602 + 0.35 = 13.25.
            if (longueurlocale > 7.5f + maxZ + (distToWall * 2) + 0.35f)
            {
                verylongrun = true;
                print(" very long run");
            }

            if (longueurlocale > 7.5f)
                longrun = true;

            // Band from just before maxZ to just past the mirrored wall zone; inside it the croco
            // reacts.
            if ((landingplace > maxZ - 0.35f) && (landingplace < (maxZ + distToWall * 2) + 0.35f))
            {
                if ((landingplace > maxZ) && (landingplace < maxZ + (distToWall * 2)))
                {
                    // Past the wall the landing is mirrored, e.g. 4.5 gives overland 0.4 and a
                    // landing at 3.7.
                    if (landingplace > maxZ + distToWall)
                    {
                        float overland = landingplace - (maxZ + distToWall);
                        landingplace = murZ - overland;
                    }


                    crocofood = true;

                    landingtime = (1 - curvepos) * vitesse + .1f;

                    if (firstslide)
                        landingtime += 0.5f;

                    // Row from X; the same floor formula is used in Stopped and FindIndex.
                    maligne = Mathf.FloorToInt(transform.position.x / blocksize);


                    // First slides wait 0.5 s through DelayedCrocoComes, which skips the call if
                    // the stone was blocked in the meantime.
                    if (firstslide)
                        StartCoroutine(DelayedCrocoComes(transform, new Vector3(transform.position.x, 0.14f, landingplace), landingtime, maligne)); //Croco will follow the stone
                    else
                    {
                        StartCoroutine(crocoscript.CrocoComes(transform, new Vector3(transform.position.x, 0.14f, landingplace), landingtime));
                        StartCoroutine(gridscript.EvaluateRow(maligne, 0.1f, true, false));
                        alreadycalledeval = true;

                    }
                        

                }
                else if (longueurlocale > 0.35f)
                {
                    landingtime = (1 - curvepos) * vitesse + .1f;

                    if (firstslide)
                        StartCoroutine(DelayedCrocoFakeComes(transform, new Vector3(transform.position.x, 0.14f, landingplace), landingtime)); //Croco will follow the stone
                    else
                        crocoscript.FakeComes(transform, new Vector3(transform.position.x, 0.14f, landingplace), landingtime);
                }
                
            }


            // Moves the stone to its predicted landing only while QueueTarget is sent, then puts
            // it back.
            if (landingplace <= layupmin)
            {
                float sauvz = transform.position.z;
                transform.position = new Vector3(transform.position.x, transform.position.y, landingplace);
                coucou.SendMessage("QueueTarget", transform);
                transform.position = new Vector3(transform.position.x, transform.position.y, sauvz);

            }


        }
		// curveindex advances by deltaTime / vit, so the loop covers the rest of the curve in the
		// remaining time.
		for (float curveindex = curvepos ; curveindex < 1 ; curveindex += Time.deltaTime / vit)
		{
			float nextval = speedCurve.Evaluate (curveindex);
			// Distance this stone has moved since startpos: curve distance minus what earlier
			// segments used.
			float freshpart = nextval * longueur - parcouru;

			// Set by Cuckblocked, ending the slide at once.
			if (ringout) yield break;

            if (transform.position.z > murZ)
			{
				// Distance from startpos to the wall; the overshoot past it is mirrored back.
				float dist2mur = -(startpos - murZ);
				float overshoot = freshpart - dist2mur;
				transform.position = new Vector3 (transform.position.x, transform.position.y, murZ - overshoot);
				source.PlayOneShot (wallsound, 1f);

                // Rebasing startpos and parcouru restarts freshpart at zero for the return leg.
                startpos = transform.position.z;
                parcouru += dist2mur + overshoot;
                sens = -1;
                CheckForward();
			}
			else
			{

				
						
				// On contact the stone snaps to the touching point and the hit stone continues the
				// same curve from curveindex with parcouru + DistToCrash already used.
				if (freshpart > DistToCrash)
				{
				    if (cBlocked)
				        yield break;


					source.PlayOneShot (crashsound, 1f);


					transform.position = new Vector3 (transform.position.x, transform.position.y, startpos + DistToCrash * sens);
					StartCoroutine (Obscript.Slide (longueur * sens, curveindex, parcouru + DistToCrash)); //nouveau slide sur l'autre


					// Not end of turn, because the hit stone is still moving.
					StartCoroutine (Stopped (false, sens));

					



					yield break;
				}
				else
				transform.position = new Vector3 (transform.position.x, transform.position.y, startpos + freshpart * sens);

			}


			yield return null;
		}



		// Lands exactly on the end so frame-time steps leave no shortfall.
		transform.position = new Vector3(transform.position.x, transform.position.y, startpos + (longueur - parcouru) * sens );

        StartCoroutine(Stopped(true, sens));
    }


    public virtual IEnumerator Stopped(bool endturn, int thesens)
    {
        maligne = Mathf.FloorToInt(transform.position.x / blocksize);

        float myzpos = transform.position.z;

        // Truncates z to millimetres away from the travel direction, e.g. 1.23456 moving forward
        // becomes 1.234.
        myzpos *= 1000;

        if (thesens > 0)
            myzpos = Mathf.Floor(myzpos);
        else
            myzpos = Mathf.Ceil(myzpos);


        myzpos *= 0.001f;
        transform.position = new Vector3 (transform.position.x, transform.position.y, myzpos);

        if (this.texthelper != null)
                texthelper.SendMessage("ShowZpos", transform.position.z);

        if (transform.position.z > layupmin)
        {
            if (transform.position.z < maxZ)
            {

                curindex = 0;
                curindex = FindIndex();

                // Offset inside the cell to the centimetre: z 1.0 with block 0.35 gives 0.857 *
                // 0.35 = 0.30, and redness 2 adds 0.002 for 0.302.
                float macol = transform.position.z / blocksize;
                float madeci = macol - Mathf.FloorToInt(macol);
                madeci *= blocksize;
                madeci *= 100;
                madeci = Mathf.RoundToInt(madeci);
                madeci *= 0.01f;

                madeci += redness * 0.001f;


                // Cells after the first use the FillBlockEva coroutine; the first cell uses
                // FillBlockDecim.
                if (transform.position.z > blocksize && transform.position.z < maxZ)
                {
					
                    StartCoroutine(gridscript.FillBlockEva(curindex, redness, madeci));
                }
                else if (transform.position.z > 0)
                {
                    gridscript.FillBlockDecim(curindex, madeci);
                }
                    


            }


        }


        else
        {

            // Stones below layupmin lose their collider, so CheckForward rays from other stones
            // pass them.
            SphereCollider moncollider = GetComponent<SphereCollider>();
            moncollider.enabled = false;


            if (endturn == false && cBlocked == false)
                coucou.SendMessage("QueueTarget", transform);
        }

        if (curindex == 40 && longrun)
            specialspot = true;

        if (verylongrun)
            specialspot = true;

        // Ring-out and rows already evaluated on a croco landing are not evaluated again.
        if (endturn)
        {
            if ((alreadycalledeval == false) && (ringout == false))
                StartCoroutine(gridscript.EvaluateRow(maligne, 0.3f, true, specialspot));

            yield return new WaitForSeconds(0.3f);
            grid.parent.SendMessage("ImDone");
            coucou.SendMessage("RYouDone");
        }

    }

    public virtual IEnumerator DelayedCrocoComes(Transform trsfrm, Vector3 lndpos, float lndgtm, int mlgne)
    {
        yield return new WaitForSeconds(0.5f);
        if (cBlocked == false)
    	{
            StartCoroutine(crocoscript.CrocoComes(trsfrm, lndpos, lndgtm));
			StartCoroutine(gridscript.EvaluateRow(mlgne, 0.1f, true, false));
          
			alreadycalledeval = true;
		}
    }

    public virtual IEnumerator DelayedCrocoFakeComes(Transform trsfrm, Vector3 lndpos, float lndgtm)
    {
        yield return new WaitForSeconds(0.5f);
        if (cBlocked == false)
           crocoscript.FakeComes(trsfrm, lndpos, lndgtm);
    }

    public virtual int FindIndex()
    {
        float myz = Mathf.Clamp(transform.position.z, 0 , gridColumns * blocksize - 0.001f);
        int index = Mathf.FloorToInt(myz / blocksize);

        maligne = Mathf.FloorToInt(transform.position.x / blocksize);



        return (index + (maligne * gridColumns));
    }

    public virtual void UpdateCurindex()
    {
        curindex = FindIndex();
    }

    public virtual IEnumerator Cuckblocked(int theligne)
    {
        cBlocked = true;
        yield return new WaitForSeconds(0.135f + (theligne * 0.0068f));
        StartCoroutine(SelfDestroy(1.1f));

        while (transform.position.x < 4.5f + 0f)
        {
            transform.position = new Vector3(transform.position.x + (Time.deltaTime * pushSpeed), transform.position.y, transform.position.z);
            yield return null;
            
        }

        print("endpushed");
        // Stops any running Slide loop and makes Stopped skip row evaluation.
        ringout = true;
        StartCoroutine(Stopped(true, 1));
        yield return new WaitForSeconds(0.8f);
        grid.SendMessage("Results");
    }

    public virtual IEnumerator push(float delay)
    {
        // Lifetime scales with the last push, e.g. lastPow 20 gives 6 s and 2 gives the 0.8 s
        // minimum.
        float letdaughterslidetime = lastPow * 0.3f;
        letdaughterslidetime = Mathf.Clamp(letdaughterslidetime, 0.8f, 6);

        StartCoroutine(SelfDestroy(letdaughterslidetime));

        yield return new WaitForSeconds(delay);

        while (transform.position.x < 4.5f + 0f)
        {
            transform.position = new Vector3(transform.position.x + (Time.deltaTime * pushSpeed), transform.position.y, transform.position.z);
            yield return null;

        }

        print("endpushed");
        print("letslidetime: " + letdaughterslidetime);
    }

    public virtual IEnumerator SelfDestroy(float delay)
	{
		yield return new WaitForSeconds(delay);
		Destroy(gameObject);
	}

	/// <summary>
	/// Hides the stone, clears the croco's food target and shows an explosion before destroying it
	/// 1.7 s later.
	/// </summary>
	public virtual IEnumerator Chomped(float delay)
	{
		yield return new WaitForSeconds(delay);
		Renderer rend = GetComponent<Renderer>();
		rend.enabled = false;
		crocoscript.foodtgt = null;

		StartCoroutine(gridscript.ShowExplosion(transform.position + Vector3.up * 0.14f, 1.5f, redness - 2));


		Destroy(gameObject, 1.7f);


	}
    
    public virtual void Update ()
    {
        // go is cleared after one Slide starts, so each set launches a single slide.
        if (go)
        {
            StartCoroutine(Slide(force, 0, 0));
            go = false;
        }
    }

    public virtual void Main()
    { }
}
