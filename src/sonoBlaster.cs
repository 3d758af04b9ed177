/*
 * Plays the "Capsulemove" animation on capsule while sending PlayOnce to hP, either with the
 * attached AudioSource or silently. A coroutine can repeat the silent version at random intervals.
 * Awake caches the components, so capsule must be assigned and carry an Animation. The inspector
 * flags testjam and stopjam start and stop the repetition from Update and then clear themselves.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class sonoBlaster : MonoBehaviour
{
    public Transform hP;
    public Transform capsule;
    public float periode = 1.8f;
    public Vector2 jamspeedminmax = new Vector2(0.3f, 0.7f);
    public bool testjam;
    public bool stopjam;
    private Animation anim;
    private AudioSource source;
    private bool playingHP;
    
    public virtual void Awake (){
        source = GetComponent<AudioSource>();
        anim = capsule.GetComponent<Animation>();
    }
    
    public virtual void Start (){
        // ClampForever holds the default clip on its last frame after playing, so each play below
        // rewinds it first.
        anim.clip.wrapMode = WrapMode.ClampForever;
    }
    
    public virtual void ResetMe (){
        
    }
    
    public virtual void PlayCap (){
        hP.SendMessage("PlayOnce");
        // Rewinding and resetting speed to 1 restarts the move from the beginning, even mid-play
        // or while held at its end.
        anim["Capsulemove"].normalizedTime = 0;
        anim["Capsulemove"].speed = 1;
        anim.Play("Capsulemove");
        source.Play();
    }
    
    public virtual void PlaySilent (){
        hP.SendMessage("PlayOnce");
        anim["Capsulemove"].normalizedTime = 0;
        anim["Capsulemove"].speed = 1;
        anim.Play("Capsulemove");
    }
    
    public virtual IEnumerator PlayHpRandom ( Vector2 jamspeed  ){
        // While one loop runs, playingHP makes a second call end at once, so only one loop
        // repeats.
        if (playingHP) {
            yield break;
        }
        playingHP = true;
        while (playingHP){
            PlaySilent();
            // Each wait is drawn anew between jamspeed.x and jamspeed.y seconds, 0.3 to 0.7 by
            // default. A stop takes effect only after the current wait ends.
            yield return new WaitForSeconds(UnityEngine.Random.Range(jamspeed.x, jamspeed.y));
        }
    }
    
    public virtual void StopHpRandom (){
        playingHP = false;
    }
    
    public virtual void Update (){
        if (testjam) {
            StartCoroutine(PlayHpRandom(jamspeedminmax));
            testjam = false;
        }
        if (stopjam) {
            StopHpRandom();
            stopjam = false;
        }
    }
    
    public virtual void Main (){
    }
}
