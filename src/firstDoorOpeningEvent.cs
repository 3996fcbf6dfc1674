/*
 * Starts the first door-opening event after the player has lain in bed for a set time. A countdown
 * coroutine opens the door, triggers a monologue and keeps the bed script off until the monologue
 * text box is empty. Leaving bed before the countdown ends cancels it. Once the event has run and
 * the door is interacted with, the close-door objective completes, the second door event is
 * enabled, and this component turns itself off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class firstDoorOpeningEvent : MonoBehaviour
{
    public doorOpenClose doorScript;
    public bedSleepAwake bedScript;
    public float waitTimeAfterLayingDownToStartEvent;
    public TriggerMonologue monologue;
    public objectiveGiver closeDoorObjectiveScirpt;
    public bool eventTriggered;
    public bool coroutineStarted;

    public secondDoorOpeningWithEyes secondEventScript;

    public Text monologueTextBox;
    public float doorAnimationLasting = 2.66f;
    // Start is called before the first frame update
    void Start(){
        
    }
    // Update is called once per frame
    void Update()
    {
        // coroutineStarted stops a new countdown from starting on every frame that sleep stays
        // true.
        if(bedScript.bedAnimator.GetBool("sleep") == true && coroutineStarted == false){
            StartCoroutine("countdownToEvent");
            bedScript.bedAnimator.SetBool("layedDown", false);
            coroutineStarted = true;
        } else if(bedScript.bedAnimator.GetBool("sleep") == false && bedScript.bedAnimator.GetBool("awake") == false){
            StopCoroutine("countdownToEvent");
            coroutineStarted = false;
        }
        // eventTriggered makes sure that interacting with the door before the event counts for
        // nothing.
        if (eventTriggered == true && doorScript.gameObject.GetComponent<InteractableObject>().hasInteracted == true){
            closeDoorObjectiveScirpt.objectiveComplete = true;
            StartCoroutine("disableSelfAfterCurrentFrame");
        }
    }
    public IEnumerator countdownToEvent(){
        yield return new WaitForSeconds(waitTimeAfterLayingDownToStartEvent);
        eventTriggered = true;
        bedScript.enabled = false;
        doorScript.OpenTheDoor();
        yield return new WaitForSeconds(doorAnimationLasting);
        monologue.monologueTrigger = true;
        yield return new WaitForSeconds(0.1f);
        // The bed script stays off until the monologue text box is empty again.
        while(monologueTextBox.text != ""){
            yield return new WaitForEndOfFrame();
        }
        bedScript.enabled = true;
    }
    public IEnumerator disableSelfAfterCurrentFrame(){
        secondEventScript.enabled = true;
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<firstDoorOpeningEvent>().enabled = false;
    }
}
