/*
 * Runs a round timer drawn as a radial Image fill, coloured by a player number from 2 to 5, and
 * makes the object hop when time runs out. A start call first raises stopcountdown for one frame
 * so any running countdown loop exits, then launches the real loop. That loop drains fillAmount
 * from 1 to 0 over countDown seconds while reporting progress to launcher. At zero it plays the
 * sound, starts Jump, and after a further 0.6 s sends TimeUpLaunch unless stopped. The Fake
 * variant starts partway down and never notifies launcher.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class chronoMGMT : MonoBehaviour
{

	public Transform timePanel;

	public float countDown = 15;

	public Transform launcher;

	public Sprite redround;
	public Sprite blueround;
	public Sprite yellowround;
	public Sprite greenround;

	Image timeBar;
	AudioSource source;
	/// <summary>
	/// Height that Jump returns to; Jump overwrites it with the height at jump start, and ResetMe
	/// restores it.
	/// </summary>
	float Ystart = 1f;
	bool stopcountdown;

    public float jumptime = 1f;

    public AnimationCurve jumpCurve = AnimationCurve.Linear(0, 0, 1, 0);

	// Use this for initialization
	public IEnumerator Start()
	{
		yield return null;
		timeBar = timePanel.GetComponent<Image> ();
		source = GetComponent<AudioSource> ();
	}

    public void ResetMNGR()
    {
        StopAllCoroutines();
        ResetMe();
    }

	public void ResetMe ()
	{
		transform.position = new Vector3 (transform.position.x, Ystart, transform.position.z);
		timeBar.fillAmount = 1;
		stopcountdown = false;
	}

	public void loadfaceplate (int thecol)
	{
		if (thecol == 2)
			timeBar.sprite = redround;
		if (thecol == 3)
			timeBar.sprite = blueround;
		if (thecol == 4)
			timeBar.sprite = yellowround;
		if (thecol == 5)
			timeBar.sprite = greenround;
	}

	/// <summary>
	/// Raising the flag for exactly one frame lets each countdown loop that checks it during that
	/// frame exit, then clears it so a later countdown is not killed.
	/// </summary>
	public IEnumerator stopCountDown ()
	{
		stopcountdown = true;
		yield return null;
		stopcountdown = false;
	}

	public IEnumerator startCountDown (int thecol)
	{
		stopcountdown = true;
		yield return null;
		stopcountdown = false;
		StartCoroutine (startCountDown2 (thecol));
	}

	public IEnumerator startCountDownFake (float thecolAndCDP)
	{
		stopcountdown = true;
		yield return null;
		stopcountdown = false;
		StartCoroutine (startCountDownFake2 (thecolAndCDP));
	}

	public IEnumerator startCountDown2 (int thecol)
	{

		if (thecol == 2)
			timeBar.sprite = redround;
		if (thecol == 3)
			timeBar.sprite = blueround;
		if (thecol == 4)
			timeBar.sprite = yellowround;
		if (thecol == 5)
			timeBar.sprite = greenround;

		float timeremaining = countDown;
		float progress = 1;

		while (timeremaining > 0) {
			if (stopcountdown)
				yield break;
			timeremaining -= Time.deltaTime;
			// Fraction of time left, e.g. countDown 15 with 6 s remaining gives 0.4; on the last
			// frame it can dip slightly below 0.
			progress = timeremaining / countDown;
			timeBar.fillAmount = progress;
			launcher.SendMessage ("CountDownProgressIs", progress);
			yield return null;
		}

		timeBar.fillAmount = 0;
		source.Play ();
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(Jump());
        float yieldtime = 0;
        while (yieldtime < 0.6f) {
            if (stopcountdown)
                yield break;
            yieldtime += Time.deltaTime;
            yield return null;
        }
		launcher.SendMessage ("TimeUpLaunch");

	}

	public IEnumerator startCountDownFake2 (float thecolAndCDP)
	{

		// The argument packs two values: 3.4 gives colour 3 (blue) and about 0.4, so the bar
		// starts about 0.4 full with countDown times 0.4 seconds left to run.
		int thecol = Mathf.FloorToInt (thecolAndCDP);
		float CDP = thecolAndCDP - thecol;


		if (thecol == 2)
			timeBar.sprite = redround;
		if (thecol == 3)
			timeBar.sprite = blueround;
		if (thecol == 4)
			timeBar.sprite = yellowround;
		if (thecol == 5)
			timeBar.sprite = greenround;

		float timeremaining = countDown * CDP;
		float progress = 1;

		while (timeremaining > 0) {
			if (stopcountdown)
				yield break;
			timeremaining -= Time.deltaTime;
			progress = timeremaining / countDown;
			timeBar.fillAmount = progress;
			yield return null;
		}

		timeBar.fillAmount = 0;
		source.Play ();

	}

    public IEnumerator Jump()
    {
        Ystart = transform.position.y;
        float progress = 0;
    float elapsed = 0;

        while (elapsed < jumptime)
        {
            progress = elapsed / jumptime;
            transform.position = new Vector3(transform.position.x, Ystart + jumpCurve.Evaluate(progress), transform.position.z);
            elapsed += Time.deltaTime;
            yield return null;

        }

        transform.position = new Vector3(transform.position.x, Ystart, transform.position.z);
    }

	// Update is called once per frame
	public void Update()
	{
	}
}
