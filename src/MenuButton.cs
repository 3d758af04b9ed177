/*
 * A menu button that reports hover changes to its parent as ImOn or ImOff together with monNum.
 * When clicked, it acts on actionType: 2 quits the application, 1 sends GoToGame to gameMGMT, and
 * 0 only logs.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuButton : MonoBehaviour
{
    public Transform gameMGMT;
    public byte actionType;
    public int monNum;
    private bool resulting;
    private bool deactivclick;

    public virtual void Start()
    {
    }

    public virtual void Activate()
    {
        resulting = false;
        transform.parent.SendMessage("ImOn", monNum, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Deactivate()
    {
        if (deactivclick)
        {
            deactivclick = !deactivclick;
            return;
        }
        transform.parent.SendMessage("ImOff", monNum, SendMessageOptions.DontRequireReceiver);
    }

    public virtual IEnumerator Click()
    {
        if (resulting)
        {
            yield break;
        }
        // resulting stays set after every branch, so further clicks are ignored until Activate
        // clears it.
        resulting = true;
        if (actionType == 2)
        {
            // Deactivate sends ImOff first. deactivclick is set afterwards, so the next outside
            // Deactivate call is swallowed once and ImOff is not sent a second time.
            Deactivate();
            deactivclick = true;
            Application.Quit();
        }
        else if (actionType == 1)
        {
            gameMGMT.SendMessage("GoToGame", SendMessageOptions.DontRequireReceiver);
            Deactivate();
            deactivclick = true;
            yield return new WaitForSeconds(1);
        }
        else if (actionType == 0)
        {
            MonoBehaviour.print("clicked on" + transform.name + " , No action");
            Deactivate();
            deactivclick = true;
            yield return new WaitForSeconds(1);
        }
        else
        {
            MonoBehaviour.print("clicked on" + transform.name + " - (default switch) ");
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
