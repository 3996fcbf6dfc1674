/*
 * Plays the final first-half cinematic once it is enabled. With the bed script in cinematic mode,
 * eyes appear through the cloth while the eyes open and close, and a bass sound fades in and out.
 * Then the loaner appears with the bag, and the bass fades in again to a higher target. The scene
 * then switches to morning: the bass stops, ambience starts, the listed objects are toggled and
 * the bag is left on the ground. A monologue plays, and cinematic mode ends when that monologue is
 * over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class finalEventFirstHalf : MonoBehaviour
{
    public bool startedEvent;
    public bedSleepAwake bedScript;
    public float openCloseEyesDuration;
    public float waitTimeBeforeEyesThroughCloth;
    public float waitWhilClothEyesStaring;
    public float waitTimeBetweenEyesThroughClothAndLoanerWithBagOfDucats;
    public float waitTimeWhileLoanerWithBag;
    public TriggerMonologue finalFirstHalfMonologue;

    public AudioSource bassSource;
    public AudioClip bassSoundEffect;
    public float gainTimeFrames;
    public float lossTimeFrames;
    public float volumeTarget;
    public float volumeLargener;

    public GameObject eyesThroughCloth;
    public GameObject loanerWithBagOfDucats;
    public GameObject bagOfDucatsOnGround;

    public List<GameObject> thingsToDisable;
    public List<GameObject> thingsToEnbale;

    public AudioSource ambientMorningSource;

    public hitInteractionMonologue flatDoorBarierMonologue;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (startedEvent == false){
            StartCoroutine(finalEvent());
            startedEvent = true;
        }
    }
    IEnumerator finalEvent(){
        bedScript.cinematic = true;
        yield return new WaitForSeconds(waitTimeBeforeEyesThroughCloth);
        eyesThroughCloth.SetActive(true);
        bedScript.openEyes();
        bassSource.PlayOneShot(bassSoundEffect);
        StartCoroutine(volumeUpBassSource());
        // The wait is the stare time plus openCloseEyesDuration, which matches the separate
        // closing wait below.
        yield return new WaitForSeconds(waitWhilClothEyesStaring + openCloseEyesDuration);
        bedScript.closeEyes();
        StartCoroutine(volumeDownBassSource());
        yield return new WaitForSeconds(openCloseEyesDuration);
        eyesThroughCloth.SetActive(false);
        loanerWithBagOfDucats.SetActive(true);
        // Raising volumeTarget before the second fade-in makes that fade add more than the first.
        // For example, a target of 0.5 with a largener of 0.3 takes the volume from 0 to 0.5, back
        // to 0, then to 0.8.
        volumeTarget += volumeLargener;
        yield return new WaitForSeconds(waitTimeBetweenEyesThroughClothAndLoanerWithBagOfDucats);
        StartCoroutine(volumeUpBassSource());
        bedScript.openEyes();
        yield return new WaitForSeconds(waitTimeWhileLoanerWithBag + openCloseEyesDuration);
        bassSource.Stop();
        ambientMorningSource.Play();
        // The door barrier's monologue text is replaced as part of the switch to morning.
        flatDoorBarierMonologue.monologue = "I'm not ready yet.";
        for(int i = 0; i < thingsToDisable.Count; i++){
            thingsToDisable[i].SetActive(false);
        }
        for(int i = 0; i < thingsToEnbale.Count; i++){
            thingsToEnbale[i].SetActive(true);
        }
        loanerWithBagOfDucats.SetActive(false);
        bagOfDucatsOnGround.SetActive(true);
        yield return new WaitForSeconds(2f);
        finalFirstHalfMonologue.monologueTrigger = true;
        while(finalFirstHalfMonologue.monologueOver != true){
            yield return new WaitForEndOfFrame();
        }
        bedScript.cinematic = false;
    }
    IEnumerator volumeUpBassSource(){
        // Each frame adds volumeTarget/gainTimeFrames. When gainTimeFrames is a whole number, the
        // total added equals volumeTarget; a fractional count runs one extra step.
        for(int i = 0; i < gainTimeFrames; i++){
            bassSource.volume += volumeTarget/gainTimeFrames;
            yield return new WaitForEndOfFrame();
        }
    }
    IEnumerator volumeDownBassSource(){
        for(int i = 0; i < lossTimeFrames; i++){
            // This mirrors the fade-in with lossTimeFrames, taking away the current volumeTarget
            // in total.
            bassSource.volume -= volumeTarget/lossTimeFrames;
            yield return new WaitForEndOfFrame();
        }
    }
}
