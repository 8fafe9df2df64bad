/*
 * Swaps between two finger objects, a pointing one and a tapping one, either when a collider
 * enters or leaves this object's trigger or on a timed loop. AutoAnimateForTutorial sets
 * shouldAnimate and restarts the loop, and while that flag is set the trigger handlers do nothing.
 * DestroyTutorial clears the flag, shrinks both fingers and destroys the object once the pointing
 * finger's tween ends.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class TutorialHandController : MonoBehaviour {

    public GameObject tutorialFinger; //used to guide use
    public GameObject tutorialFingerTap; //used to guide use to tap

    private bool shouldAnimate;

    // Use this for initialization
    void Start () {
         tutorialFinger.SetActive(true);
         tutorialFingerTap.SetActive(false);
    }

    public void DisableAutoAnimation(){
        shouldAnimate = false;
    }

    public void AutoAnimateForTutorial(){ //call this in the trigger boxes for callouts etc if you need the finger to start animating
        shouldAnimate = true;
        // Stopping by name first keeps repeated calls from running two loops at once.
        StopCoroutine("AnimatingTap");
        StartCoroutine("AnimatingTap");
    }

    void Tap(){ 
        tutorialFinger.SetActive(false);
        tutorialFingerTap.SetActive(true);
    }
    void TapOff(){ 
        tutorialFinger.SetActive(true);
        tutorialFingerTap.SetActive(false);
    }

    void OnTriggerEnter (Collider other) {
		if(shouldAnimate) return;
        Tap(); 
	}

    void OnTriggerExit (Collider other) { 
		if(shouldAnimate) return;
        TapOff();
	}

    public void DestroyTutorial(){
        shouldAnimate = false;
        // Only this 0.25s tween triggers destruction, so the 0.2s tap tween finishes before the
        // object goes.
        tutorialFinger.transform.DOScale(Vector3.zero,0.25f).OnComplete(DestroySelf);
        tutorialFingerTap.transform.DOScale(Vector3.zero,0.2f);
    }

    void DestroySelf(){
        Destroy(gameObject);
    }

    IEnumerator AnimatingTap(){
        // The flag is checked once per two-second cycle, so clearing it lets the current cycle run
        // to its end.
        while(shouldAnimate){
            yield return new WaitForSeconds(1);
            tutorialFinger.SetActive(false);
            tutorialFingerTap.SetActive(true);
            yield return new WaitForSeconds(.5f);
            tutorialFinger.SetActive(true);
            tutorialFingerTap.SetActive(false);
            yield return new WaitForSeconds(.5f);
        }
    }
}
