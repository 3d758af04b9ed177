/*
 * Moves and turns an object with sine motion around the position and rotation captured in Start.
 * Each frame, Update can run a continuous sway (autoAnim), start a damped one-off rotation wiggle
 * at random intervals (randomAnim), or start one on demand (testwiggle).
 * Both motions set the rotation relative to orirot.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class wiggleSin : MonoBehaviour
{
    public Vector3 latMove = Vector3.one;
    public float latSpeed = 1f;
    public Vector3 rotMove = Vector3.one;
    public float rotSpeed = 1f;
    public Color32 gizmoColor = new Color32(100, 20, 200, 100);
    public float gizmosize = 0.2f;
    public Vector2 randomWindow = new Vector2(3f, 10f);
    public bool autoAnim = true;
    public bool randomAnim;
    public bool testwiggle;
    private bool wiggling;
    private Vector3 oripos;
    private Quaternion orirot;
    private float elapsedtime;
    private float randomtime = 10f;
    
    public virtual void OnDrawGizmos (){
        Gizmos.color = gizmoColor;
        Gizmos.DrawSphere(transform.position, gizmosize);
    }
    
    public virtual void Start (){
        oripos = transform.position;
        orirot = transform.rotation;
        randomtime = randomWindow.y;
    }
    
    public virtual IEnumerator WiggleRotate ( Vector4 @params  ){
        // Clearing wiggling cancels a running wiggle; the two frame waits give the older loop a
        // chance to see the flag and exit before it is set again.
        if (wiggling) {
            wiggling = false;
            yield return null;
            yield return null;
        }
        wiggling = true;
        Vector3 rotMove;
        // The integer part of x picks the axis: 3 gives z, 2 gives y, anything else gives x. The
        // fractional part scales 360 degrees, so 3.009 turns about z by up to roughly 3.24
        // degrees.
        if ((@params.x > 2.999f)) {
            rotMove = new Vector3(0, 0, 360);
        }
        else if ((@params.x > 1.999f)) {
            rotMove = new Vector3(0, 360, 0);
        }
        else {
            rotMove = new Vector3(360, 0, 0);
        }
        rotMove *= @params.x - Mathf.FloorToInt(@params.x);
        float tick = 0;
        // The local rotSpeed shadows the field. The y component is the sine rate in radians per
        // second, z is the duration in seconds, and w is how much the amplitude fades by the end.
        var rotSpeed = @params.y;
        var end = @params.z;
        var dampenfactor = @params.w;
        var dampen = 1f;
        while ((tick < end)){
            if (!(wiggling)) {
                yield break;
            }
            var progress = tick / end;
            // Halfway through with dampenfactor 1, dampen is 0.5; with 0 the amplitude never
            // fades.
            dampen = 1 - (progress * dampenfactor);
            var anim = Mathf.Sin(tick * rotSpeed);
            Quaternion rotamp = Quaternion.Euler(rotMove * anim * dampen);
            transform.rotation = orirot * rotamp;
            tick += Time.deltaTime;
            yield return null;
        }
        // This restores the rotation from Start, not the rotation the object had before the
        // wiggle.
        transform.rotation = orirot;
        wiggling = false;
    }
    
    public virtual void Update (){
        
        // RANDOM
        if (randomAnim) {
            elapsedtime += Time.deltaTime;
            if (!((elapsedtime <= randomtime))) {
                elapsedtime = 0;
                // Later intervals are drawn from randomWindow, while the first one equals
                // randomWindow.y as set in Start.
                randomtime = UnityEngine.Random.Range(randomWindow.x, randomWindow.y);
                StartCoroutine(WiggleRotate(new Vector4(3.009f, 20, 1, 1)));
            }
        }
        
        //  MANUAL
        if (testwiggle) {
            testwiggle = false;
            StartCoroutine(WiggleRotate(new Vector4(3.009f, 80, 1, 1)));
        }
        
        // FOREVER
        if (autoAnim) {
            Vector3 newpos = Mathf.Sin(Time.time * latSpeed) * latMove;
            float anim = Mathf.Sin(Time.time * rotSpeed);
            // rotMove is scaled by 360 here, so the default Vector3.one swings up to 360 degrees
            // on each axis.
            Quaternion rotamp = Quaternion.Euler(rotMove * 360 * anim);
            transform.position = oripos + newpos;
            transform.rotation = orirot * rotamp;
        }
    }
    
    public virtual void Main (){
    }
}
