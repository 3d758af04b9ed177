/*
 * Shows the float it is given as text on this object's TextMesh.
 */
using System;
using UnityEngine;

[Serializable]
public class texthelper : MonoBehaviour
{
    
    // Use this for initialization
    public virtual void Start (){
        
    }
    
    public virtual void ShowZpos ( float lez  ){
        // The TextMesh is looked up on every call, and ToString formats the number by the current
        // culture.
        var tm = GetComponent<TextMesh>();
        tm.text = lez.ToString();
    }
    
    // Update is called once per frame
    public virtual void Update (){
        
    }
    
    public virtual void Main (){
    }
}
