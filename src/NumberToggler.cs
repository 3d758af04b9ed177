/*
 * One digit wheel of a numeric code. It cycles a displayed integer between min and max, writes it
 * into the Text on the same object, and reports the value times magnitude to okCheck through an
 * UpdateTentativeCode message. Start seeds the displayed value from min and sends the first
 * report.
 */
using System.Runtime.CompilerServices;

using System;
using Boo.Lang.Runtime;
using UnityEngine.UI;

[Serializable]
public class NumberToggler : UnityEngine.MonoBehaviour
{
    public int min;

    public int max;

    /// <summary>
    /// Place value of this wheel: the receiver gets the displayed digit multiplied by this, so 7
    /// with magnitude 100 is sent as 700.
    /// </summary>
    public int magnitude;

    public UnityEngine.GameObject okCheck;

    private int nowdisplayed;

    public NumberToggler()
    {
        this.max = 9;
        this.magnitude = 1;
    }

    public virtual void OnEnabled()
    {
        return;
    }

    public virtual void Start()
    {
        this.nowdisplayed = this.min;
        Text tex = this.GetComponent<UnityEngine.UI.Text>();
        tex.text = System.Convert.ToString(this.min);
        this.okCheck.SendMessage("UpdateTentativeCode", (this.nowdisplayed * this.magnitude));
        return;
    }

    public virtual void toggleup()
    {
        // Wraps around: with min 0 and max 9, stepping up from 9 gives 0; toggledown mirrors this,
        // taking 0 to 9.
        ++this.nowdisplayed;
        if (this.nowdisplayed > this.max)
        {
            this.nowdisplayed = this.min;
        }

        Text tex = this.GetComponent<UnityEngine.UI.Text>();
        tex.text = System.Convert.ToString(this.nowdisplayed);
        this.okCheck.SendMessage("UpdateTentativeCode", (this.nowdisplayed * this.magnitude));
    }

    public virtual void toggledown()
    {
        --this.nowdisplayed;
        if (this.nowdisplayed < this.min)
        {
            this.nowdisplayed = this.max;
        }

        Text tex = this.GetComponent<UnityEngine.UI.Text>();
        tex.text = System.Convert.ToString(this.nowdisplayed);
        this.okCheck.SendMessage("UpdateTentativeCode", (this.nowdisplayed * this.magnitude));
    }

    public virtual int getdisplayednum()
    {
        return this.nowdisplayed;
    }

    public virtual void Update()
    {
        return;
    }

    public virtual void Main()
    {
    }
}
