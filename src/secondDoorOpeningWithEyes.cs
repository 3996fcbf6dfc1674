/*
 * Scripts an event that starts once the player has stayed in bed long enough. The door opens on
 * its own, hallway eyes appear, a monologue plays, and the hallway barrier's line changes. The
 * countdown restarts whenever the player gets out of bed before it ends. Afterwards, interacting
 * with the door completes the close-door objective, removes the eyes and plays a second monologue.
 * Once the player sleeps again, it enables eyesStaringWithoutCloth and disables this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class secondDoorOpeningWithEyes : MonoBehaviour
{
    public doorOpenClose doorScript;
    public bedSleepAwake bedScript;
    public Animator bedAnimator;
    public float waitTimeAfterLayingDownToStartEvent; 
    public TriggerMonologue monologue;
    public TriggerMonologue eyesMonlogue;
    public objectiveGiver closeDoorObjectiveScirpt;

    public bool eventTriggered;
    public bool coroutineStarted;

    public GameObject loanerHallwayEyes;
    public bool alreadySaidEyesMonologue;
    public float doorAnimationLasting = 2.66f;

    public UnityEngine.UI.Text monologueTextBox;

    public hitInteractionMonologue hallwayBarrierMonologue;

    public eyesStaringWithoutCloth firstStaringScript; 

    void Start()
    {
        
    }

    void Update()
    {

        if(bedScript.bedAnimator.GetBool("sleep") && !coroutineStarted && !eventTriggered)
        {
            StartCoroutine("countdownToEvent");
            bedScript.bedAnimator.SetBool("layedDown", false);
            coroutineStarted = true;        
        }
        else if(!bedScript.bedAnimator.GetBool("sleep") && !bedScript.bedAnimator.GetBool("awake"))
        {
            StopCoroutine("countdownToEvent");
            coroutineStarted = false;
        }

        if (eventTriggered && doorScript.gameObject.GetComponent<InteractableObject>().hasInteracted && !alreadySaidEyesMonologue)
        {
            closeDoorObjectiveScirpt.objectiveComplete = true;
            StartCoroutine("disableSelfAfterCurrentFrame");
        }
    }

    public IEnumerator countdownToEvent()
    {
        yield return new WaitForSeconds(waitTimeAfterLayingDownToStartEvent);
        eventTriggered = true;
        loanerHallwayEyes.SetActive(true);
        hallwayBarrierMonologue.monologue = "I would rather not.";
        doorScript.OpenTheDoor();
        // Disabling the bed script stops its key handling, keeping the player in bed while the
        // scene plays out.
        bedScript.enabled = false;

        yield return new WaitForSeconds(doorAnimationLasting);
        monologue.monologueTrigger = true;

        // The short wait gives TriggerMonologue a chance to pick up the trigger before the box is
        // polled for emptiness.
        yield return new WaitForSeconds(0.1f);
        while (monologueTextBox.text != "")
            yield return new WaitForEndOfFrame();

        bedScript.enabled = true;
        while (!bedScript.bedAnimator.GetBool("sleep"))
            yield return new WaitForEndOfFrame();
        hallwayBarrierMonologue.monologue = "It's past bed time, I don't want to disturb the neighbours.";
    }

    public IEnumerator disableSelfAfterCurrentFrame()
    {
        // Set first so the door check in Update cannot start this coroutine again.
        alreadySaidEyesMonologue = true;
        yield return new WaitForSeconds(0.66f);
        
        loanerHallwayEyes.SetActive(false);
        eyesMonlogue.monologueTrigger = true;
        while (!bedAnimator.GetBool("sleep"))
            yield return new WaitForEndOfFrame();
        firstStaringScript.enabled = true;
        yield return new WaitForEndOfFrame();
        this.gameObject.GetComponent<secondDoorOpeningWithEyes>().enabled = false;
    }
}
