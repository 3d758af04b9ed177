/*
 * Drives a four-strip scrolling message board. Float message codes come in through
 * PushStripMessage and go into a 100-slot ring buffer, where the value 100 marks an empty slot. A
 * single ReadQueue coroutine drains that buffer, one message per scrollspeed seconds, and waits
 * while the board is paused. Each message shifts into the four-slot messages array, and
 * UpdateMessages turns those codes into strip textures and fill colours.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MboardMGMT : MonoBehaviour
{
    public Transform strip1;
    public Transform strip2;
    public Transform strip3;
    public Transform strip4;
    public Color32[] colorPlayers;
    public Color32[] colorFrames;
    public float scrollspeed;
    public Transform sono;
    public Transform voteShield;
    public Transform boardframe;
    public Transform smllNote;
    private AudioSource source;
    private int[] messages;
    private bool sticky2;
    private float[] messagesqueue;
    private int queuefill;
    private int queueread;
    private bool filling;
    private bool reading;
    private bool MboardPaused;
    private Renderer rend1;
    private Renderer rend2;
    private Renderer rend3;
    private Renderer rend4;
    private int mycol0;
    private int previousMessage;

    public MboardMGMT()
    {
        scrollspeed = 0.8f;
        mycol0 = 9;
    }

    public virtual IEnumerator Start()
    {
        yield return null;
        source = GetComponent<AudioSource>();
        rend1 = strip1.GetComponent<Renderer>();
        rend2 = strip2.GetComponent<Renderer>();
        rend3 = strip3.GetComponent<Renderer>();
        rend4 = strip4.GetComponent<Renderer>();
        yield return null;
        messages = new int[4];
        messages = new int[] { 101, 105, 101, 102 };
        UpdateMessages();
        messagesqueue = new float[100];
        resetMQ();
    }

    public virtual void ResetBoardMessages()
    {
        // StopAllCoroutines can end a reader or a push part-way, leaving reading or filling set to
        // true, so the flags and indices are cleared by hand. Otherwise no new reader would ever
        // start.
        StopAllCoroutines();
        messages = new int[] { 101, 105, 101, 102 };
        UpdateMessages();
        resetMQ();
        queuefill = 0;
        queueread = 0;
        reading = false;
        filling = false;
        MboardPaused = false;
        ShieldVote(false);
    }

    public virtual void resetMQ()
    {
        for (int i = 0; i < messagesqueue.Length; i++)
        {
            // 100 is the empty-slot marker that ends a ReadQueue pass.
            messagesqueue[i] = 100;
        }
    }

    public virtual void MyColIs(int thecol)
    {
        // Colours arrive offset by 2, so 3 becomes index 1. Until this runs, mycol0 is 9, which no
        // code modulo 4 can equal.
        mycol0 = thecol - 2;
        Renderer component = boardframe.GetComponent<Renderer>();
        component.sharedMaterial.SetColor("_Color4", colorFrames[mycol0]);
        smllNote.SendMessage("SlideTexture", mycol0);
    }

    public virtual IEnumerator PauseMboard(bool onoff)
    {
        if (!onoff)
        {
            // Pausing takes effect at once, but resuming waits one second; ReadQueue polls the
            // flag every 0.2 s.
            yield return new WaitForSeconds(1);
        }
        MboardPaused = onoff;
    }

    public virtual int ReadMC(float MessageCol)
    {
        int mainMessage = Mathf.FloorToInt(MessageCol);
        int col = Mathf.FloorToInt((MessageCol - mainMessage) * 10);
        // This is the integer part times four, plus the first decimal digit minus 2: 3.4 gives 3*4
        // + (4-2) = 14.
        return mainMessage * 4 + (col - 2);
    }

    public virtual IEnumerator PushStripMessage(float MessageCol)
    {
        // The filling flag keeps two pushes from writing at once. The write index wraps to 0 after
        // the last slot.
        while (filling)
        {
            yield return null;
        }
        filling = true;
        if (queuefill > messagesqueue.Length - 1)
        {
            queuefill = 0;
        }
        messagesqueue[queuefill] = MessageCol;
        Debug.Log("Filled StripMessage " + MessageCol);
        queuefill++;
        StartCoroutine(ReadQueue());
        filling = false;
    }

    public virtual IEnumerator ReadQueue()
    {
        // Only one reader runs at a time. A running reader also picks up anything pushed while it
        // waits.
        if (reading)
        {
            yield break;
        }
        reading = true;
        float nextmessage = messagesqueue[queueread];
        while (nextmessage != 100)
        {
            while (MboardPaused)
            {
                yield return new WaitForSeconds(0.2f);
            }
            PushStripMessageFromQueue(nextmessage);
            yield return new WaitForSeconds(scrollspeed);
            // A slot is cleared only after its display delay. The read index then wraps around and
            // reading goes on until it meets an empty slot.
            messagesqueue[queueread] = 100;
            queueread++;
            if (queueread > messagesqueue.Length - 1)
            {
                queueread = 0;
            }
            nextmessage = messagesqueue[queueread];
        }
        reading = false;
    }

    public virtual void ShieldVote(bool onoff)
    {
        if (onoff)
        {
            Vector3 shieldPos = voteShield.position;
            shieldPos.y = 0;
            voteShield.position = shieldPos;
        }
        else
        {
            Vector3 shieldPos = voteShield.position;
            shieldPos.y = 10f;
            voteShield.position = shieldPos;
        }
    }

    public virtual void PushStripMessageFromQueue(float MessageCol)
    {
        float subMessage = 0;
        // The first two decimals become subMessage: 12.5 gives scaled 1250, mainMessage 12 and
        // subMessage 50.
        int scaled = Mathf.FloorToInt(MessageCol * 100);
        int mainMessage = Mathf.FloorToInt(MessageCol);
        // A 90 that comes straight after another 90 is dropped with no redraw or sound.
        // previousMessage stays 90, so any run of 90s shows only once.
        if (mainMessage == 90 && previousMessage == 90)
        {
            return;
        }
        subMessage = scaled - mainMessage * 100;
        // A code with no decimals shifts the strips by one slot. Otherwise they shift by two and
        // take mainMessage then subMessage, so 12.5 leaves the slots as old third, old fourth, 12,
        // 50.
        if (!(subMessage >= 0.1f))
        {
            messages[0] = messages[1];
            messages[1] = messages[2];
            messages[2] = messages[3];
            messages[3] = mainMessage;
        }
        else
        {
            messages[0] = messages[2];
            messages[1] = messages[3];
            messages[2] = mainMessage;
            messages[3] = (int)subMessage;
        }
        UpdateMessages();
        if (mainMessage == 95)
        {
            sono.SendMessage("PlayCap");
        }
        else
        {
            source.Play();
        }
        if (mainMessage == 77)
        {
            transform.parent.SendMessage("ChangeVoteShield", true);
            // For code 77, the third decimal is the subject and the fourth is the sender's colour.
            // 77.0052 gives subject 5 and colSender 2, and since its first two decimals are 00 it
            // shifts the strips by one slot.
            float subject = MessageCol * 100 - Mathf.FloorToInt(MessageCol * 100);
            float colSender = MessageCol * 1000 - Mathf.FloorToInt(MessageCol * 1000);
            // The sender's digit follows the subject's: truncate, with room for the float's error.
            subject = Mathf.FloorToInt(subject * 10 + 0.05f);
            colSender = Mathf.RoundToInt(colSender * 10);
            Debug.Log("Mboard: mesagecol = " + MessageCol + " , sujet = " + subject + " , colsender: " + colSender);
            transform.parent.SendMessage("ChangeVoteShield", true);
            // colSender carries the same +2 offset as the argument to MyColIs. When the vote comes
            // from this player, the notice gets 10 instead of the subject.
            if (mycol0 != colSender - 2)
            {
                transform.parent.SendMessage("ChangeVoteNotice", (int)subject);
            }
            else
            {
                transform.parent.SendMessage("ChangeVoteNotice", 10);
            }
        }
        if (mainMessage == 78 || mainMessage == 79)
        {
            transform.parent.SendMessage("ChangeVoteShield", false);
        }
        previousMessage = mainMessage;
    }

    public virtual void UpdateMessages()
    {
        // For each strip, col is the code modulo 4. A code under 16 whose col matches this
        // player's gets that player's fill colour and moves up 4. A code from 16 to 55 gets fill
        // colour col and is rounded down to a multiple of 4. The second test sees the code after
        // the first has moved it, so with mycol0 1 the code 13 becomes 17 and then 16. Codes of 56
        // and above pass through unchanged, without setting a fill colour.
        int msg = messages[0];
        int col = msg % 4;
        if (msg < 16 && col == mycol0)
        {
            rend1.material.SetColor("_Fill", colorPlayers[col]);
            msg += 4;
        }
        if (msg > 15 && msg < 56)
        {
            rend1.material.SetColor("_Fill", colorPlayers[col]);
            msg -= col;
        }
        strip1.SendMessage("ScaleTexture", msg);

        msg = messages[1];
        col = msg % 4;
        if (msg < 16 && col == mycol0)
        {
            rend2.material.SetColor("_Fill", colorPlayers[col]);
            msg += 4;
        }
        if (msg > 15 && msg < 56)
        {
            rend2.material.SetColor("_Fill", colorPlayers[col]);
            msg -= col;
        }
        strip2.SendMessage("ScaleTexture", msg);

        msg = messages[2];
        col = msg % 4;
        if (msg < 16 && col == mycol0)
        {
            rend3.material.SetColor("_Fill", colorPlayers[col]);
            msg += 4;
        }
        if (msg > 15 && msg < 56)
        {
            rend3.material.SetColor("_Fill", colorPlayers[col]);
            msg -= col;
        }
        strip3.SendMessage("ScaleTexture", msg);

        msg = messages[3];
        col = msg % 4;
        if (msg < 16 && col == mycol0)
        {
            rend4.material.SetColor("_Fill", colorPlayers[col]);
            msg += 4;
        }
        if (msg > 15 && msg < 56)
        {
            rend4.material.SetColor("_Fill", colorPlayers[col]);
            msg -= col;
        }
        strip4.SendMessage("ScaleTexture", msg);
    }

    public virtual void ShowAndActivate()
    {
        // The shown and hidden states differ only in x position: 0 when shown, 10 when hidden.
        Vector3 boardPos = transform.position;
        boardPos.x = 0;
        transform.position = boardPos;
    }

    public virtual void HideAndMute()
    {
        Vector3 boardPos = transform.position;
        boardPos.x = 10f;
        transform.position = boardPos;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
