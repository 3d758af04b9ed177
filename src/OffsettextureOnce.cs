/*
 * Moves the main texture offset of this object's material in response to calls. The moves are a
 * fixed step up or down, a jump to a set point or to zero, a timed vertical scroll, or a
 * horizontal step that alternates direction. Start places the texture at (U, V), and debugUV keeps
 * writing U and V every frame for tuning. Update writes the shared material, while all the other
 * methods use the renderer's material instance.
 */
using System.Runtime.CompilerServices;

using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine.UI;

[Serializable]
public class OffsettextureOnce : UnityEngine.MonoBehaviour
{
    public float scrollSpeed;

    public float scrollAmountV;

    public float U;

    public float V;

    public bool debugUV;

    /// <summary>
    /// Sign for ScrollU, flipped after every call.
    /// </summary>
    private int unsurdeux;

    public OffsettextureOnce()
    {
        this.scrollSpeed = 0.5f;
        this.scrollAmountV = 0.1f;
        this.unsurdeux = 1;
    }

    public virtual void Start()
    {
        this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset = new UnityEngine.Vector2(this.U, this.V);
        return;
    }

    public virtual void ScrollAmount(bool onoff)
    {
        if (onoff)
        {
            // Relative move: true shifts the offset up by scrollAmountV, and false shifts it back
            // down by the same amount, so a pair of calls cancels out.
            this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset = (this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset + new UnityEngine.Vector2(0f, this.scrollAmountV));
        }

        else
        {
            this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset = (this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset - new UnityEngine.Vector2(0f, this.scrollAmountV));
        }
    }

    public virtual void ScrollToPoint(bool onoff)
    {
        if (onoff)
        {
            // Absolute move: true sets (0, scrollAmountV) and false sets its mirror (0,
            // -scrollAmountV); any horizontal offset is dropped.
            this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset = new UnityEngine.Vector2(0f, this.scrollAmountV);
        }

        else
        {
            this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset = (-new UnityEngine.Vector2(0f, this.scrollAmountV));
        }
    }

    public virtual void ZeroOrPoint(bool onoff)
    {
        if (onoff)
        {
            this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset = new UnityEngine.Vector2(0f, this.scrollAmountV);
        }

        else
        {
            this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset = new UnityEngine.Vector2(0f, 0f);
        }
    }

    /// <summary>
    /// Coroutine scrolling vertically by offset, starting from the current vertical offset. x
    /// advances by a fixed 0.01 on each resume, so sec 1 takes about 100 waits, and at x 0.5 the
    /// offset is start + offset/2. The horizontal offset is held at U throughout. The last line
    /// lands exactly on start + offset, and sec 0 jumps there at once.
    /// </summary>
    public virtual System.Collections.IEnumerator ScrollV(float sec, float offset)
    {
        float startoffset = this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset.y;
        if (sec != 0)
        {
            float x = 0;
            while (x < sec)
            {
                float progress = (x / sec);
                float offsetV = (progress * offset);
                this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset = new UnityEngine.Vector2(this.U, (startoffset + offsetV));
                yield return (new UnityEngine.WaitForSeconds(0.01f));
                x += 0.01f;
            }
        }

        this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset = new UnityEngine.Vector2(this.U, (startoffset + offset));
    }

    public virtual void ScrollU(float offset)
    {
        // Alternates direction: the first call adds offset and the next subtracts it, returning to
        // the start.
        this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset = (this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset + new UnityEngine.Vector2((this.unsurdeux * offset), 0f));
        this.unsurdeux *= -1;
    }

    public virtual void Update()
    {
        if (this.debugUV)
        {
            this.GetComponent<UnityEngine.Renderer>().sharedMaterial.mainTextureOffset = new UnityEngine.Vector2(this.U, this.V);
        }
    }

    public virtual void Main()
    {
    }
}
