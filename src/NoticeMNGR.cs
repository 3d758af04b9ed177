/*
 * Drives a single pinned notice card. Every Ready method except ReadyVoteNotice puts the card into
 * one state: it enables one of the four pin objects, switches on the matching buttons, toggles the
 * sticky box object and writes the title and body text. The pin shown for that state gets a fresh
 * random pair of shader colors through RandomPinColor. In the editor, OnValidate replays one of
 * five states chosen by previewNotice, so the card can be checked without running the game, and
 * previewColor feeds the add and remove votes.
 */
using System.Runtime.CompilerServices;

using System;
using Boo.Lang.Runtime;
using UnityEngine.UI;

[Serializable]
public class NoticeMNGR : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// The four pins are alternative decorations; each full Ready method below turns one on and the
    /// other three off.
    /// </summary>
    public UnityEngine.GameObject pinVote;

    public UnityEngine.GameObject pinOk;

    public UnityEngine.GameObject pinDontQuit;

    public UnityEngine.GameObject pinDeco;

    public UnityEngine.Color32 colorRed;

    public UnityEngine.Color32 colorBlue;

    public UnityEngine.Color32 colorYellow;

    public UnityEngine.Color32 colorGreen;

    public UnityEngine.GameObject titleText;

    public UnityEngine.GameObject bodyText;

    public UnityEngine.GameObject boutonYes;

    public UnityEngine.GameObject boutonNo;

    public UnityEngine.GameObject boutonQuit;

    public UnityEngine.GameObject boutonStay;

    public UnityEngine.GameObject boutonAww;

    /// <summary>
    /// Shown only for the host warning and the two disconnect notices; DesactiveSticky can hide it
    /// on its own.
    /// </summary>
    public UnityEngine.GameObject stickyBoxCol;

    /// <summary>
    /// Editor-only selector read by OnValidate: 1 add vote, 2 remove vote, 3 vote cast, 4 host
    /// warning, 5 disconnect. The reset, disconnect-win and ReadyVoteNotice texts have no preview
    /// value.
    /// </summary>
    [UnityEngine.RangeAttribute(1, 5)]
    public int previewNotice;

    /// <summary>
    /// Color code passed to the add and remove previews: 2 red, 3 blue, 4 yellow, and 5 (like any
    /// other value) green.
    /// </summary>
    [UnityEngine.RangeAttribute(2, 5)]
    public int previewColor;

    public bool refreshPinColors;

    private UnityEngine.Color32 pColor;

    public NoticeMNGR()
    {
        this.colorRed = new UnityEngine.Color32(200, 50, 100, 255);
        this.colorBlue = new UnityEngine.Color32(50, 100, 200, 255);
        this.colorYellow = new UnityEngine.Color32(200, 150, 10, 255);
        this.colorGreen = new UnityEngine.Color32(50, 200, 100, 255);
        this.previewNotice = 1;
        this.previewColor = 2;
        this.pColor = new UnityEngine.Color32(200, 20, 100, 255);
    }

    /// <summary>
    /// Runs in the editor whenever an inspector value changes. Only the two text objects are
    /// null-checked, so every pin, button and sticky box field must be assigned before a preview
    /// runs, or the Ready call throws.
    /// </summary>
    public virtual void OnValidate()
    {
        if (this.pinVote != null)
        {
            // Rerolls pinVote's colors on every inspector edit, even when another notice is being
            // previewed.
            RandomPinColor(this.pinVote);
        }

        if (this.titleText != null && this.bodyText != null)
        {
            // The values are mutually exclusive, so at most one preview runs. Each previewed
            // method sets all pins, all buttons and the sticky box, so nothing is left over from
            // the previous preview.
            if (this.previewNotice == 1)
            {
                ReadyAddNotice(this.previewColor);
            }

            if (this.previewNotice == 2)
            {
                ReadyRemoveNotice(this.previewColor);
            }

            if (this.previewNotice == 3)
            {
                ReadyVotedNotice();
            }

            if (this.previewNotice == 4)
            {
                ReadyHostNotice();
            }

            if (this.previewNotice == 5)
            {
                ReadyDecoNotice();
            }
        }
    }

    public virtual void Start()
    {
        return;
    }

    /// <summary>
    /// Prepares a yes/no vote on adding a CPU player. For example, addcolor 3 takes the second
    /// branch and the body asks about a blue one; 7 falls through to green, just as 5 does.
    /// </summary>
    public virtual void ReadyAddNotice(int addcolor)
    {
        this.pinOk.SetActive(false);
        this.pinDontQuit.SetActive(false);
        this.pinDeco.SetActive(false);
        // Only the vote pin stays visible, and it gets new colors each time the notice is
        // prepared.
        this.pinVote.SetActive(true);
        RandomPinColor(this.pinVote);
        // Vote notices hide the sticky box object; only the host and disconnect notices show it.
        this.stickyBoxCol.SetActive(false);
        this.boutonQuit.SetActive(false);
        this.boutonStay.SetActive(false);
        this.boutonAww.SetActive(false);
        this.boutonYes.SetActive(true);
        this.boutonNo.SetActive(true);
        Text title = this.titleText.GetComponent<UnityEngine.UI.Text>();
        title.text = "vote:";
        Text body = this.bodyText.GetComponent<UnityEngine.UI.Text>();
        if (addcolor == 2)
        {
            body.text = " do you want to \n add a red cpu?";
        }

        else
        {
            if (addcolor == 3)
            {
                body.text = " do you want to \n add a blue cpu?";
            }

            else
            {
                if (addcolor == 4)
                {
                    body.text = " do you want to \n add a yellow cpu?";
                }

                else
                {
                    body.text = " do you want to \n add a green cpu?";
                }
            }
        }
    }

    /// <summary>
    /// Same layout and color codes as ReadyAddNotice, but the question is about removing a CPU
    /// player.
    /// </summary>
    public virtual void ReadyRemoveNotice(int addcolor)
    {
        this.pinOk.SetActive(false);
        this.pinDontQuit.SetActive(false);
        this.pinDeco.SetActive(false);
        this.pinVote.SetActive(true);
        RandomPinColor(this.pinVote);
        this.stickyBoxCol.SetActive(false);
        this.boutonQuit.SetActive(false);
        this.boutonStay.SetActive(false);
        this.boutonAww.SetActive(false);
        this.boutonYes.SetActive(true);
        this.boutonNo.SetActive(true);
        Text title = this.titleText.GetComponent<UnityEngine.UI.Text>();
        title.text = "vote:";
        Text body = this.bodyText.GetComponent<UnityEngine.UI.Text>();
        if (addcolor == 2)
        {
            body.text = " do you want to \n remove a red cpu?";
        }

        else
        {
            if (addcolor == 3)
            {
                body.text = " do you want to \n remove a blue cpu?";
            }

            else
            {
                if (addcolor == 4)
                {
                    body.text = " do you want to \n remove a yellow cpu?";
                }

                else
                {
                    body.text = " do you want to \n remove a green cpu?";
                }
            }
        }
    }

    /// <summary>
    /// Same vote layout with a fixed question, so it takes no color argument.
    /// </summary>
    public virtual void ReadyResetNotice()
    {
        this.pinOk.SetActive(false);
        this.pinDontQuit.SetActive(false);
        this.pinDeco.SetActive(false);
        this.pinVote.SetActive(true);
        RandomPinColor(this.pinVote);
        this.stickyBoxCol.SetActive(false);
        this.boutonQuit.SetActive(false);
        this.boutonStay.SetActive(false);
        this.boutonAww.SetActive(false);
        this.boutonYes.SetActive(true);
        this.boutonNo.SetActive(true);
        Text title = this.titleText.GetComponent<UnityEngine.UI.Text>();
        title.text = "vote:";
        Text body = this.bodyText.GetComponent<UnityEngine.UI.Text>();
        body.text = " do you want to \n reset the game?";
    }

    /// <summary>
    /// Confirmation after a vote: swaps the vote pin for the ok pin and replaces the yes/no pair
    /// with the single dismiss button.
    /// </summary>
    public virtual void ReadyVotedNotice()
    {
        this.pinOk.SetActive(true);
        this.pinDontQuit.SetActive(false);
        this.pinDeco.SetActive(false);
        this.pinVote.SetActive(false);
        RandomPinColor(this.pinOk);
        this.stickyBoxCol.SetActive(false);
        this.boutonQuit.SetActive(false);
        this.boutonStay.SetActive(false);
        this.boutonAww.SetActive(true);
        this.boutonYes.SetActive(false);
        this.boutonNo.SetActive(false);
        Text title = this.titleText.GetComponent<UnityEngine.UI.Text>();
        title.text = "thanks!";
        Text body = this.bodyText.GetComponent<UnityEngine.UI.Text>();
        body.text = " your vote has been cast\n:)";
    }

    /// <summary>
    /// Warning shown to the host before leaving: shows the quit and stay buttons together with the
    /// sticky box object.
    /// </summary>
    public virtual void ReadyHostNotice()
    {
        this.pinOk.SetActive(false);
        this.pinDontQuit.SetActive(true);
        this.pinDeco.SetActive(false);
        this.pinVote.SetActive(false);
        RandomPinColor(this.pinDontQuit);
        this.stickyBoxCol.SetActive(true);
        this.boutonQuit.SetActive(true);
        this.boutonStay.SetActive(true);
        this.boutonAww.SetActive(false);
        this.boutonYes.SetActive(false);
        this.boutonNo.SetActive(false);
        Text title = this.titleText.GetComponent<UnityEngine.UI.Text>();
        title.text = "wait!";
        Text body = this.bodyText.GetComponent<UnityEngine.UI.Text>();
        body.text = " as you\'re the host, \n quitting will stop \n everyone\'s game.";
    }

    /// <summary>
    /// Lost-connection notice; ReadyDecoWinNotice uses the same layout and differs only in body
    /// text.
    /// </summary>
    public virtual void ReadyDecoNotice()
    {
        this.pinOk.SetActive(false);
        this.pinDontQuit.SetActive(false);
        this.pinDeco.SetActive(true);
        this.pinVote.SetActive(false);
        RandomPinColor(this.pinDeco);
        this.stickyBoxCol.SetActive(true);
        this.boutonQuit.SetActive(false);
        this.boutonStay.SetActive(false);
        this.boutonAww.SetActive(true);
        this.boutonYes.SetActive(false);
        this.boutonNo.SetActive(false);
        Text title = this.titleText.GetComponent<UnityEngine.UI.Text>();
        title.text = "sorry!";
        Text body = this.bodyText.GetComponent<UnityEngine.UI.Text>();
        body.text = " the connection \n to the host was lost. \n returning to lobby :(";
    }

    public virtual void ReadyDecoWinNotice()
    {
        this.pinOk.SetActive(false);
        this.pinDontQuit.SetActive(false);
        this.pinDeco.SetActive(true);
        this.pinVote.SetActive(false);
        RandomPinColor(this.pinDeco);
        this.stickyBoxCol.SetActive(true);
        this.boutonQuit.SetActive(false);
        this.boutonStay.SetActive(false);
        this.boutonAww.SetActive(true);
        this.boutonYes.SetActive(false);
        this.boutonNo.SetActive(false);
        Text title = this.titleText.GetComponent<UnityEngine.UI.Text>();
        title.text = "sorry!";
        Text body = this.bodyText.GetComponent<UnityEngine.UI.Text>();
        body.text = " the host player \n chose not to replay. \n returning to lobby!";
    }

    /// <summary>
    /// Hides only the sticky box object; pins, buttons and text keep their current state.
    /// </summary>
    public virtual void DesactiveSticky()
    {
        this.stickyBoxCol.SetActive(false);
    }

    /// <summary>
    /// Writes two independent random colors into the _Color3 and _Color4 properties of the target's
    /// shared material. Hue covers the whole wheel, saturation runs 0.6 to 0.7, value 0.6 to 0.8,
    /// and alpha is fixed at 1. Because the shared material is changed, every renderer using that
    /// material changes too. The target must carry a Renderer.
    /// </summary>
    public virtual void RandomPinColor(UnityEngine.GameObject target)
    {
        UnityEngine.Renderer rend = target.GetComponent<UnityEngine.Renderer>();
        UnityEngine.Color thecolor = UnityEngine.Random.ColorHSV(0f, 1f, 0.6f, 0.7f, 0.6f, 0.8f, 1f, 1f);
        rend.sharedMaterial.SetColor("_Color3", thecolor);
        thecolor = UnityEngine.Random.ColorHSV(0f, 1f, 0.6f, 0.7f, 0.6f, 0.8f, 1f, 1f);
        rend.sharedMaterial.SetColor("_Color4", thecolor);
    }

    /// <summary>
    /// Rewrites only the two texts; pins, buttons and sticky box keep whatever state the previous
    /// Ready call left.
    /// </summary>
    public virtual void ReadyVoteNotice()
    {
        Text title = this.titleText.GetComponent<UnityEngine.UI.Text>();
        title.text = "yeah:";
        Text body = this.bodyText.GetComponent<UnityEngine.UI.Text>();
        body.text = " hoho \n haha ";
    }

    public virtual void Update()
    {
        return;
    }

    public virtual void Main()
    {
    }
}
