/*
 * Plays the map character's attack pose by setting the Animator flag isTouch00 together with a
 * one-shot sound, and clears the flag when finished. Start must run first to cache both
 * components.
 */
using UnityEngine;

public class Juliett : MonoBehaviour {
    Animator anim;
    public AudioClip soundEffect;
    AudioSource audioSource;
    
	void Start () {
        anim = gameObject.GetComponent<Animator>();
        audioSource = this.gameObject.GetComponent<AudioSource> ();
    }
	void Update () {
    }
    public void AttackAnimationStart () {
        anim.SetBool("isTouch00", true);
        audioSource.PlayOneShot (soundEffect);
    }
    void AttackAnimationFinish () {
        anim.SetBool("isTouch00", false);
    }   
}
