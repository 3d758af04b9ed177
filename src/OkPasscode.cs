/*
 * Assembles a three-digit code from digit wheels and checks it. Each UpdateTentativeCode message
 * carries one wheel's digit times its place value and is stored by size in the units, tens or
 * hundreds slot; tentativecode is their sum. AcceptOrReject compares the sum's string form with
 * targetcode, which AssignTargetCode sets. On a match the canvas switches to the join panel and,
 * if a match number was assigned, NWM is asked to join it; otherwise a bad-passcode panel shows
 * for two seconds.
 */
using System.Runtime.CompilerServices;

using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine.UI;

[Serializable]
public class OkPasscode : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject canvasmaster;

    public UnityEngine.GameObject badPassPanel;

    public UnityEngine.GameObject NWM;

    public int joinPanelIndex;

    private int tentativecode;

    private string targetcode;

    private int unite;

    private int dizaine;

    private int centaine;

    /// <summary>
    /// 999 means no match number has been assigned; only smaller values trigger a join.
    /// </summary>
    private int menuNumber;

    public OkPasscode()
    {
        this.joinPanelIndex = 3;
        this.tentativecode = 111;
        this.targetcode = "000";
        this.unite = 1;
        this.dizaine = 10;
        this.centaine = 100;
        this.menuNumber = 999;
    }

    public virtual void Start()
    {
        return;
    }

    /// <summary>
    /// For example, wheels reporting 400, 20 and 7 fill centaine, dizaine and unite, giving 427.
    /// </summary>
    public virtual void UpdateTentativeCode(int digit)
    {
        if (digit < 10)
        {
            this.unite = digit;
        }

        else
        {
            if (digit < 100)
            {
                this.dizaine = digit;
            }

            else
            {
                this.centaine = digit;
            }
        }

        this.tentativecode = ((this.centaine + this.dizaine) + this.unite);
        UnityEngine.Debug.Log("tentativecode updated");
    }

    public virtual void AcceptOrReject()
    {
        string tentative = System.Convert.ToString(this.tentativecode);
        // Convert.ToString of an int has no leading zeros, so 427 matches only the string "427".
        if (this.targetcode == tentative)
        {
            this.canvasmaster.SendMessage("SoloUIObj", this.joinPanelIndex);
            if (this.menuNumber < 999)
            {
                this.NWM.SendMessage("JoinMatchNumber", this.menuNumber);
                this.NWM.SendMessage("relayGameOptions", true);
            }
        }

        else
        {
            StartCoroutine(ShowBadPassPanel(2f));
        }
    }

    public virtual System.Collections.IEnumerator ShowBadPassPanel(float timeout)
    {
        this.badPassPanel.SetActive(true);
        yield return (new UnityEngine.WaitForSeconds(timeout));
        this.badPassPanel.SetActive(false);
    }

    public virtual void AssignmenuNumber(int thematchnum)
    {
        this.menuNumber = thematchnum;
    }

    public virtual void AssignTargetCode(string thecode)
    {
        this.targetcode = thecode;
        UnityEngine.Debug.Log("okbutton got targetcode");
    }

    public virtual void CreateMatchWithPass()
    {
        // Sends the current summed code as the argument of AskFullMatchListBeforeCreate.
        this.NWM.SendMessage("AskFullMatchListBeforeCreate", this.tentativecode);
        UnityEngine.Debug.Log("created match with passcode");
    }

    public virtual void Update()
    {
        return;
    }

    public virtual void Main()
    {
    }
}
