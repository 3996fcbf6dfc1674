/*
 * Runs the staring-eyes event once after being enabled. It shows the eyes and turns the bed script
 * off, then after a delay makes the portrait placeholder interactable and plays a monologue. When
 * the monologue ends the bed script comes back on. Once sleep is false, the whispering fades in
 * and the table cloth becomes interactable. When getUp is set, the whispering is muted and the
 * eyes are hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class eyesStaringWithoutCloth : MonoBehaviour
{
    public GameObject eyes;

    public Animator bedAnimator;
    public AudioSource whisperingSource;
    public int gainFramesSpookyBreathing;
    public float maxVolume;

    public bedSleepAwake bedScript;
    public TriggerMonologue monologueForIntenseStare;

    public float waitTimeForEvent;
    public bool processStarted;

    public InteractableObject clothOnTable;

    public objectID clothOnTableID;
    public objectID portraitPlaceHolderID;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (processStarted == false){
            bedScript.enabled = false;
            eyes.SetActive(true);
            StartCoroutine("waitTimeToStartTriggerMonologue");
            processStarted = true;
        } else {return;}
        
    }
    IEnumerator waitTimeToStartTriggerMonologue(){
        yield return new WaitForSeconds(waitTimeForEvent);
        portraitPlaceHolderID.Interactable = true;
        monologueForIntenseStare.monologueTrigger = true;
        // The bed script is turned off again here, because it may have been enabled during the
        // delay.
        bedScript.enabled = false;
        while(monologueForIntenseStare.monologueOver != true){
            yield return new WaitForEndOfFrame();
        }
        bedScript.enabled = true;
        while(bedAnimator.GetBool("sleep") != false){
            yield return new WaitForEndOfFrame();
        }
        StartCoroutine("gainSpookyBreathing");
        clothOnTableID.Interactable = true;
        clothOnTable.enabled = true;
        while(bedAnimator.GetBool("getUp") != true){
            yield return new WaitForEndOfFrame();
        }
        whisperingSource.volume = 0;
        eyes.SetActive(false);
    }
    IEnumerator gainSpookyBreathing(){
        whisperingSource.Play();
        // Each frame adds maxVolume/gainFramesSpookyBreathing, so the total gain is maxVolume; for
        // example, 0.6 over 30 frames adds 0.02 per frame. A count of zero or less skips the fade.
        for (int i = 0; i < gainFramesSpookyBreathing; i++){
            whisperingSource.volume += maxVolume/gainFramesSpookyBreathing;
            yield return new WaitForEndOfFrame();
        }
    }
}
