/*
 * Marks a strip of length longueur, drawn as a gizmo box. Activate moves the sling object to one
 * end of the strip, switches the sling on and asks the parent to place a stone. From then on, each
 * left mouse press is forwarded to the sling as a Clicked message, until Deactivate clears the
 * flag.
 */
using System.Runtime.CompilerServices;

using System;
using Boo.Lang.Runtime;
using UnityEngine.UI;

[Serializable]
public class ObjClick : UnityEngine.MonoBehaviour
{
    public UnityEngine.Color gizmoColor;

    public float longueur;

    public UnityEngine.Transform slingObject;

    public UnityEngine.Vector3 stonePos;

    private bool imactive;

    public ObjClick()
    {
        this.gizmoColor = UnityEngine.Color.grey;
        this.longueur = 4;
        this.stonePos = new UnityEngine.Vector3(0f, 0f, -2.5f);
    }

    public virtual void OnDrawGizmos()
    {
        UnityEngine.Gizmos.color = this.gizmoColor;
        UnityEngine.Gizmos.DrawCube(this.transform.position, new UnityEngine.Vector3(0.4f, 0.05f, this.longueur));
    }

    public virtual void Deactivate()
    {
        // Only clears the flag and the gizmo color; the sling is not switched off here.
        this.imactive = false;
        this.gizmoColor = UnityEngine.Color.grey;
    }

    public virtual void Activate()
    {
        this.gizmoColor = new UnityEngine.Color(0.8f, 0f, 0.3f, 0.5f);
        // Puts the sling half the strip length from the center along world -Z; with longueur 4
        // that is 2 units back.
        this.slingObject.position = (this.transform.position + (UnityEngine.Vector3.forward * this.longueur * -0.5f));
        this.slingObject.SendMessage("SwitchSling", true);
        // The stone goes at this object's position plus stonePos, by default 2.5 units along -Z.
        this.transform.parent.SendMessage("PlacePlayStone", (this.transform.position + this.stonePos));
        this.imactive = true;
    }

    public virtual void Start()
    {
        return;
    }

    public virtual void Update()
    {
        if (this.imactive && UnityEngine.Input.GetMouseButtonDown(0))
        {
            this.slingObject.SendMessage("Clicked");
        }
    }

    public virtual void Main()
    {
    }
}
