/*
 * Drives a clock button that either counts up a scrolling digit display or sends a coucou request,
 * with separate local and networked behaviour. Clicks and the space key go through Click or Update
 * to CountUp, AskCoucou or AskOnlineCoucou. The done flag blocks new presses until the current
 * animation, scroll or lockout finishes, and makeScroll is what sets it back. In online mode each
 * action spends from a budget that CouCouRecup or CounterRecup refills every 3 s, and results go
 * by SendMessage to clockLighter and to the parent of coucouMGMT. Digits are shown by shifting the
 * material's vertical texture offset.
 */
using System;
using UnityEngine;
using System.Collections;
[RequireComponent(typeof(Animation))]
[System.Serializable]
public class clockbutton : MonoBehaviour
{
    public Transform coucouMGMT;
    public Transform dizaine;
    public Transform unite;
    public bool onedigitonly;
    public float scrollSpeed = 1;
    public float scrollAmount = 1;
    public bool playcoucou;
    public AudioClip smllcoucousound;
    public AudioClip bumpsound;
    public Transform clockLighter;
    [Range(1, 4)]
    public int buttonNumber = 1;
    public	AnimationClip animbroken;
    AudioSource source;
    int count;
    int digiten;
    int digit;
    bool done = true;
    /// <summary>
    /// Online coucou budget: each request costs 3, and a bump at 0 or below costs 1, flooring at
    /// -3. Recovery adds 2 every 3 s until the budget reaches 12 or more, so from -3 it climbs to
    /// 13.
    /// </summary>
    private int coucoubudget = 9;
    /// <summary>
    /// Online count-up budget: each local count costs 3 and recovery adds 1 every 3 s up to 9, so
    /// three quick presses from 9 leave 0 and the next press is refused.
    /// </summary>
    private int counterbudget = 9;
    private bool recupping1;
    private bool recupping2;
    private bool online;
    private int mycol;
    private Animation anim;

    public virtual void Awake()
    {
    }

    // Use this for initialization
    public virtual IEnumerator Start()
    {
        yield return null;
        source = GetComponent<AudioSource>();
        anim = GetComponent<Animation>();
        anim.clip.wrapMode = WrapMode.Once;
    }

    public void switchonlinemode(bool onoff)
    {
        online = onoff;
    }

    public void Deactivate()
    {
    }

    public void Activate()
    {
    }

    public virtual IEnumerator AskCoucou()
    {
        if (!done)
            yield break;

        done = false;
        source.Play();

        anim.Play("button-updown");
        coucouMGMT.SendMessage("Coucou", SendMessageOptions.DontRequireReceiver);

        yield return new WaitForSeconds(0.5f);
        done = true;
    }

    public void MyColorIs (int thecol)
    {
        mycol = thecol;
    }

    public virtual IEnumerator AskOnlineCoucou()
    {
        // mycol stays 0 until MyColorIs is called, so online coucous are ignored before a colour
        // is assigned.
        if (!done || mycol == 0)
            yield break;

        done = false;
        if (coucoubudget > 0)
        {
            source.Play();
            anim.Play("button-updown");
            coucouMGMT.parent.SendMessage("SendUpOnlineCoucou");
            coucoubudget -= 3;
            StartCoroutine(CouCouRecup());
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            clockLighter.SendMessage("PanelBump", mycol);
            source.PlayOneShot(bumpsound, 1f);
            if (coucoubudget > -3)
                coucoubudget--;
            yield return new WaitForSeconds(0.5f);
        }
        done = true;
    }

    public virtual IEnumerator CouCouRecup()
    {
        if (recupping1)
            yield break;

        recupping1 = true;

        while (coucoubudget < 12)
        {
            yield return new WaitForSeconds(3f);
            coucoubudget += 2;
        }

        recupping1 = false;

        Debug.Log("Coucoureccuped");
    }

    public virtual void ResetCounter()
    {
        count = 0;

        if (unite != null)
        {
            Vector2 uniteOffset = unite.GetComponent<Renderer>().material.mainTextureOffset;
            uniteOffset.y = 0.1f;
            unite.GetComponent<Renderer>().material.mainTextureOffset = uniteOffset;
        }
        if (dizaine != null)
        {
            Vector2 dizaineOffset = dizaine.GetComponent<Renderer>().material.mainTextureOffset;
            dizaineOffset.y = 0.1f;
            dizaine.GetComponent<Renderer>().material.mainTextureOffset = dizaineOffset;
        }

        coucoubudget = 9;
        online = false;
    }

    public virtual IEnumerator CountUp(bool remote)
    {
        if (!online)
        {
            done = false;
            count++;
            anim.Play("button-updown");
            StartCoroutine(makeScroll(unite, scrollSpeed, scrollAmount));
            source.Play();
            // Offline the count is unbounded, and the tens wheel turns once each time the count
            // reaches a multiple of 10, e.g. at 10 or 20.
            if (count % 10 == 0 && !onedigitonly)
                StartCoroutine(makeScroll(dizaine, scrollSpeed, scrollAmount));
        }
        else if (counterbudget > 0 && !remote)
        {
            done = false;
            if (count < 9)
                count++;
            else
                count = 0;
            anim.Play("button-updown");
            StartCoroutine(makeScroll(unite, scrollSpeed, scrollAmount));
            source.Play();
            // Encodes button and digit in one float, e.g. button 2 at count 7 sends 2.7.
            clockLighter.SendMessage("countedUp", buttonNumber + count * 0.1f);
            coucouMGMT.parent.SendMessage("SendUpOnlineCountUp", buttonNumber);
            counterbudget -= 3;
            StartCoroutine(CounterRecup());

        }
        else if (remote)
        {
            // Remote counts wait for any local action to finish instead of being dropped, and they
            // spend no budget.
            while (!done)
                yield return null;

            done = false;
            if (count < 9)
                count++;
            else
                count = 0;
            StartCoroutine(makeScroll(unite, scrollSpeed, scrollAmount));
            clockLighter.SendMessage("countedUp", buttonNumber + count * 0.1f);
        }
        else
        {
            // A local press with no budget left plays the broken animation and locks the button
            // for 5 s.
            done = false;
            anim.Play("button-broken");
            yield return new WaitForSeconds(5f);
            done = true;
            Debug.Log("countup denied: budget: " + counterbudget);
        }

    }

    public virtual IEnumerator CounterRecup()
    {
        if (recupping2)
            yield break;

        recupping2 = true;

        while (counterbudget < 9)
        {
            yield return new WaitForSeconds(3f);
            counterbudget++;
        }

        recupping2 = false;
        Debug.Log("Counterreccuped; budget: " + counterbudget);
    }

    public virtual void OnlineSync(int val)
    {
        // Scrolls by the difference to the synced value, e.g. going from 3 to 6 moves three steps,
        // and a lower value scrolls backwards.
        StartCoroutine(makeScroll(unite, scrollSpeed, scrollAmount * (val - count)));
        count = val;

    }

    public virtual IEnumerator makeScroll(Transform target, float longueur, float offset)
    {
        // Scrolls from the offset read here to that value plus offset over longueur seconds, then
        // snaps to the exact end so frame timing cannot leave it short.
        float scrollcheckpoint = target.GetComponent<Renderer>().material.mainTextureOffset.y;
        float i = 0;

        while (i < longueur)
        {
            float progress = i / longueur;
            float offsetfrac = offset * progress;
            Vector2 current = target.GetComponent<Renderer>().material.mainTextureOffset;
            current.y = scrollcheckpoint + offsetfrac;
            target.GetComponent<Renderer>().material.mainTextureOffset = current;
            yield return null;
            i += Time.deltaTime;
        }

        Vector2 final = target.GetComponent<Renderer>().material.mainTextureOffset;
        final.y = scrollcheckpoint + offset;
        target.GetComponent<Renderer>().material.mainTextureOffset = final;
        // Count-ups set done to false and only get it back here, so the button stays blocked until
        // its scroll finishes.
        done = true;
    }

    public virtual void Click()
    {
        if (done)
        {
            Debug.Log("buttonclicked. done = " + done);
            if (!playcoucou)
                StartCoroutine(CountUp(false));
            else if (!online)
                StartCoroutine(AskCoucou());
            else
                StartCoroutine(AskOnlineCoucou());
        }

    }
    // Update is called once per frame
    public virtual void Update()
    {
        if (Input.GetKeyDown("space") && playcoucou)
            if (!online)
                StartCoroutine(AskCoucou());
        	else
                StartCoroutine(AskOnlineCoucou());
    }
}
