/*
 * Cycles a UI Text through the texts array, showing the next entry each time more than refreshtime
 * seconds have passed. Start waits one frame before caching the Text component.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[Serializable]
public class textanim : MonoBehaviour
{
    public string[] texts;
    public float refreshtime = 0.3f;
    private Text myfield;
    private int cursor;
    private float elapsed;
    
    // Use this for initialization
    public virtual IEnumerator Start (){
        yield return null;
        myfield = GetComponent<Text>();
    }
    
    public virtual void RefreshText (){
        // With an empty array, or before Start has cached the Text, nothing is shown and the cursor
        // stays put.
        if (texts.Length < 1 || myfield == null) {
            return;
        }
        // The cursor wraps before reading, so it stays in range even if texts shrinks; with three
        // texts the shown indices run 0, 1, 2, 0.
        if (cursor > texts.Length - 1) {
            cursor = 0;
        }
        myfield.text = texts[cursor];
        cursor = cursor+1;
    }
    
    // Update is called once per frame
    public virtual void Update (){
        elapsed += Time.deltaTime;
        if (!((elapsed <= refreshtime))) {
            // Resetting to 0 drops the leftover time, so each interval runs slightly past
            // refreshtime.
            elapsed = 0;
            RefreshText();
        }
    }
    
    public virtual void Main (){
    }
}
