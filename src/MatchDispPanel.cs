/*
 * Shows one page of a match list in a fixed set of text slots and runs its paging arrows. Paging
 * changes nowpage, refreshes the "n/max" label and asks NWM for that page through AskMatchList.
 * The page is then expected back in DisplayMatches, which greys the next arrow until
 * NextPageExists re-enables it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MatchDispPanel : MonoBehaviour
{
    public GameObject NWM;
    public GameObject[] textObjs;
    public Color32 colorOpenMatch;
    public Color32 colorPrivateMatch;
    public GameObject nextPageButton;
    public GameObject prevPageButton;
    public GameObject pagenumbertext;
    public Sprite rArrowActive;
    public Sprite lArrowActive;
    public Sprite rArrowSleep;
    public Sprite lArrowSleep;
    private int nowpage;
    private int maxpage;

    public MatchDispPanel()
    {
        maxpage = 1;
    }

    public virtual void Start()
    {
    }

    /// <summary>
    /// Goes back to the first page and greys out both arrows. maxpage is reset here and nowhere
    /// else, and the panel is then shown or hidden as requested.
    /// </summary>
    public virtual void CanvaReset(bool returntostate)
    {
        nowpage = 0;
        maxpage = 1;
        AffectSpriteToButton(prevPageButton, lArrowSleep);
        EnableButton(prevPageButton, false);
        AffectSpriteToButton(nextPageButton, rArrowSleep);
        EnableButton(nextPageButton, false);
        refreshPageTracker();
        transform.gameObject.SetActive(returntostate);
    }

    public virtual void DisplayMatches(string[] matchesArray)
    {
        AffectSpriteToButton(nextPageButton, rArrowSleep);
        EnableButton(nextPageButton, false);
        if (nowpage == 0)
        {
            AffectSpriteToButton(prevPageButton, lArrowSleep);
            EnableButton(prevPageButton, false);
        }
        else
        {
            AffectSpriteToButton(prevPageButton, lArrowActive);
            EnableButton(prevPageButton, true);
        }
        // Only slots that have an entry are rewritten; when the array is shorter than textObjs,
        // the remaining slots keep what they showed before.
        int shown = Mathf.Min(textObjs.Length, matchesArray.Length);
        for (int i = 0; i < shown; i++)
        {
            Text component = textObjs[i].GetComponent<Text>();
            string text = "........0000";
            if (matchesArray[i] != null)
            {
                text = matchesArray[i];
            }
            if (text == String.Empty)
            {
                text = "........0000";
            }
            // The passcode is the last three characters, the player digit is read at index 8, and
            // the name is everything before the last four. With 12 characters, index 8 is the
            // first of those four, so the fallback "........0000" gives name "........", players
            // "0" and passcode "000".
            string passcode = text.Remove(0, text.Length - 3);
            string players = text.Substring(8, 1);
            text = text.Substring(0, text.Length - 4);
            if (players == "0")
            {
                textObjs[i].transform.parent.SendMessage("AffectButtonSprite", (object)0);
            }
            else if (players == "1")
            {
                textObjs[i].transform.parent.SendMessage("AffectButtonSprite", 1);
            }
            else if (players == "2")
            {
                textObjs[i].transform.parent.SendMessage("AffectButtonSprite", 2);
            }
            else if (players == "3")
            {
                textObjs[i].transform.parent.SendMessage("AffectButtonSprite", 3);
            }
            else
            {
                // Any player digit other than 0 to 3 gets sprite 4 and a forced passcode of "001",
                // so the entry is drawn in the private colour.
                textObjs[i].transform.parent.SendMessage("AffectButtonSprite", 4);
                passcode = "001";
            }
            // The parent receives the name joined to the passcode, without the player digit.
            textObjs[i].transform.parent.SendMessage("AssignOriginalName", text + passcode);
            if (passcode == "000")
            {
                component.text = text;
                component.color = colorOpenMatch;
            }
            else
            {
                component.text = text;
                component.color = colorPrivateMatch;
            }
        }
    }

    /// <summary>
    /// Meant to be called after DisplayMatches, which greys the next arrow on every call, to
    /// re-enable it when a further page is known.
    /// </summary>
    public virtual void NextPageExists()
    {
        AffectSpriteToButton(nextPageButton, rArrowActive);
        EnableButton(nextPageButton, true);
    }

    public virtual void GoToNextPage()
    {
        // There is no upper bound here; forward paging is limited only by the next arrow being
        // interactable.
        nowpage++;
        refreshPageTracker();
        NWM.SendMessage("AskMatchList", nowpage);
    }

    public virtual void GoToPrevPage()
    {
        if (nowpage > 0)
        {
            nowpage--;
            refreshPageTracker();
            NWM.SendMessage("AskMatchList", nowpage);
        }
    }

    public virtual void AffectSpriteToButton(GameObject thebutton, Sprite thesprite)
    {
        Image component = thebutton.GetComponent<Image>();
        component.sprite = thesprite;
    }

    public virtual void EnableButton(GameObject thebutton, bool onoff)
    {
        Button component = thebutton.GetComponent<Button>();
        component.interactable = onoff;
    }

    public virtual void refreshPageTracker()
    {
        Text component = pagenumbertext.GetComponent<Text>();
        int pagenum = nowpage + 1;
        // maxpage only grows. Visiting page index 2 shows "3/3", and going back to index 0
        // afterwards shows "1/3".
        if (maxpage < pagenum)
        {
            maxpage = pagenum;
        }
        component.text = pagenum + "/" + maxpage;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
