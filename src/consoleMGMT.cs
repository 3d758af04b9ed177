/*
 * Keeps a short on-screen log. PushMessage moves each Text's content to the slot before it,
 * discarding the content of index 0, and writes the new message into the last slot, which
 * therefore always shows the newest line.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class consoleMGMT : MonoBehaviour
{
    public GameObject[] textObjs;

    public virtual void PushMessage(string themessage)
    {
        int i = 0;
        for (; i < textObjs.Length - 1; i++)
        {
            Text me = textObjs[i].GetComponent<Text>();
            Text previous = textObjs[i + 1].GetComponent<Text>();
            me.text = previous.text;
        }

        Text first = textObjs[textObjs.Length - 1].GetComponent<Text>();
        first.text = themessage;
    }

    // Use this for initialization
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }
}
