/*
 * Handles clicks on a board object: depending on actionType it tells gameMGMT to show the join or
 * the create screen, then prepares that screen's canvas. The main camera's distance to
 * onlineCamPos chooses between two cases: far away, the canvas is reset; already there,
 * NetworkMGMT is switched on and one UI element is shown, and for joining a match list is
 * requested a second later. All calls go out through SendMessage by method name, so the receiving
 * objects must define those methods.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class onlineboard : MonoBehaviour
{
    public int actionType;
    public Transform gameMGMT;
    public Transform NetworkMGMT;
    public Transform joinCanvas;
    public Transform createCanvas;
    public Transform onlineCamPos;
    
    public virtual void Start (){
        
    }
    
    public virtual void ExitfromJoin (){
        // With DontRequireReceiver an unhandled GoToJoin passes silently, while ResetCanvas must
        // be handled by joinCanvas.
        gameMGMT.SendMessage("GoToJoin", SendMessageOptions.DontRequireReceiver);
        joinCanvas.SendMessage("ResetCanvas");
    }
    
    public virtual void ExitfromCreate (){
        
    }
    
    public virtual IEnumerator OnMouseDown (){
        var atBoard = true;
        // The camera counts as already at the online position within 0.1 units; a distance of
        // 0.05, for example, sets atBoard to false.
        var camFromOCP = Vector3.Distance(Camera.main.transform.position, onlineCamPos.position);
        if ((camFromOCP < 0.100f)) {
            atBoard = false;
        }
        // A value of 1 opens join, 0 opens create, and any other value only logs.
        if (actionType == 1) {
            gameMGMT.SendMessage("GoToJoin", SendMessageOptions.DontRequireReceiver);
            if (atBoard) {
                joinCanvas.SendMessage("ResetCanvas");
            }
            else {
                NetworkMGMT.SendMessage("SwitchOnMM");
                joinCanvas.SendMessage("SoloUIObj", 1);
                // OnMouseDown runs as a coroutine here, so AskMatchList goes out one second after
                // the other messages rather than in the same frame.
                yield return new WaitForSeconds(1);
                NetworkMGMT.SendMessage("AskMatchList", (object)0);
            }
        }
        else if (actionType == 0) {
            gameMGMT.SendMessage("GoToCreate", SendMessageOptions.DontRequireReceiver);
            if (atBoard) {
                createCanvas.SendMessage("ResetCanvas");
            }
            else {
                NetworkMGMT.SendMessage("SwitchOnMM");
                createCanvas.SendMessage("SoloUIObj", 1);
            }
        }
        else {
            print((("clicked on" + transform.name) + " - (default switch) "));
        }
    }
    
    public virtual void Update (){
        
    }
    
    public virtual void Main (){
    }
}
