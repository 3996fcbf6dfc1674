/*
 * Runs a timed coin event once this component is enabled. After a delay a coin drops with a sound
 * and a monologue plays; then the objective appears and the bed script is enabled again. When the
 * coin is interacted with, the objective completes, the monologue is swapped for the after-pickup
 * lines and replayed, and the coin is hidden. Once the bed animator reports sleep, the final
 * first-half event is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ducatFallScript : MonoBehaviour
{
    public bedSleepAwake bedScript;
    public GameObject coinOnFloor;
    public AudioSource coinFallAS;
    public AudioClip coinFallClip;
    public TriggerMonologue coinFallMonologue;
    public objectiveGiver investigateCoinObjective;

    public float coinFallAudioDuration;
    public float waitTimeBeforeEvent;
    public bool activatedEvent;

    public finalEventFirstHalf finalEventFirstHalfScript;

    [Header("Monologue After Coin Pick Up")]
    public string[] monologueAfterPickingCoin;
    public float[] monologueAfterPickingCoinCharacterWaitTime;
    public float[] monologueAfterPickingCoinWaitTimeBetween;
    public float monologueAfterPickingCoinWaitTimeAfterFinish;
    // Update is called once per frame
    void Update()
    {
        // activatedEvent is never reset here, so turning the component off and on again does not
        // restart the sequence.
        if (activatedEvent == false){
            StartCoroutine("ducatEvent");
            activatedEvent = true;
        }
    }
    IEnumerator ducatEvent(){
        yield return new WaitForSeconds(waitTimeBeforeEvent);
        coinFallAS.PlayOneShot(coinFallClip);
        coinOnFloor.SetActive(true);
        yield return new WaitForSeconds(coinFallAudioDuration);
        coinFallMonologue.monologueTrigger = true;
        while(coinFallMonologue.monologueOver == false){
            yield return new WaitForEndOfFrame();
        }
        investigateCoinObjective.triggerObjective = true;
        bedScript.enabled = true;
        // The coin's InteractableObject is polled while the coin is still active; the coin is
        // hidden only after the interaction has been seen.
        while(coinOnFloor.GetComponent<InteractableObject>().hasInteracted == false){
            yield return new WaitForEndOfFrame();
        }
        investigateCoinObjective.objectiveComplete = true;
        coinFallMonologue.changeMonologue(monologueAfterPickingCoin, monologueAfterPickingCoinCharacterWaitTime, monologueAfterPickingCoinWaitTimeBetween, monologueAfterPickingCoinWaitTimeAfterFinish, true, true);
        coinOnFloor.SetActive(false);
        yield return new WaitForEndOfFrame();
        coinFallMonologue.monologueTrigger = true;
        while(bedScript.bedAnimator.GetBool("sleep") !=true){
            yield return new WaitForEndOfFrame();
        }
        finalEventFirstHalfScript.enabled = true;
    }
}
