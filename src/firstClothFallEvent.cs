/*
 * Drives the cloth-falling sequence that follows the first placement. The bed script is held off
 * while a rustle plays and the cloth disappears from the portrait, and the player must pick it up
 * from the floor and put it back on the portrait placeholder. Entering a second trigger repeats
 * the fall with the cloth closer, and the same pick-up and placement follow. Each stage polls
 * flags on other components once per frame, and monologues 0 to 4 are chosen in order. When the
 * bed animator reports sleep, the bed script is disabled and the coin-fall event is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PlayerLoop;

public class firstClothFallEvent : MonoBehaviour
{
    public bedSleepAwake bedScript;
    public bool disabledWakingUp;
    public GameObject clothOnPortrait;
    public GameObject clothOnGroundFurther;
    public GameObject clothOnGroundCloser;
    public GameObject clothInHand;
    public multipleTriggerMonologues monologuesForFalling;

    public InteractableObject clothOnGroundFurtherInteractionScript;
    public InteractableObject clothOnPortraitPlaceHolderInteractionScript;
    public objectiveGiver getClothObjective;

    public triggerDetect secondFallingTriggerDetect;

    public float waitTimeForEventToStart;
    public float clothSoundEffectDuration;
    public AudioSource clothRustleSoundEffectSource;
    public AudioSource clothCloserSoundEffectSource;
    public AudioSource clothOnPortraitSource;
    public AudioClip clothRustle;
    public ducatFallScript coinFallScript;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // disabledWakingUp is set right after the coroutine starts, so the sequence begins only
        // once. The bed script stays off until the first monologue ends.
        if(disabledWakingUp == false){
            bedScript.enabled = false;
            StartCoroutine("startEvent");
            disabledWakingUp = true;
        }
    }
    IEnumerator startEvent(){
        yield return new WaitForSeconds(waitTimeForEventToStart);
        clothRustleSoundEffectSource.PlayOneShot(clothRustle);
        yield return new WaitForSeconds(clothSoundEffectDuration);
        clothOnPortrait.SetActive(false);
        monologuesForFalling.chooseMonologue(0);
        while(monologuesForFalling.monologueOver != true){
            yield return new WaitForEndOfFrame();
        }
        getClothObjective.triggerObjective = true;
        bedScript.enabled = true;
        clothOnGroundFurther.SetActive(true);
        while (clothOnGroundFurtherInteractionScript.hasInteracted != true){
            yield return new WaitForEndOfFrame();
        }
        monologuesForFalling.chooseMonologue(1);
        // The floor cloth is hidden through its InteractableObject's own game object, and the
        // cloth in hand is shown in its place.
        clothOnGroundFurtherInteractionScript.gameObject.SetActive(false);
        clothInHand.SetActive(true);
        clothRustleSoundEffectSource.PlayOneShot(clothRustle);
        // The placeholder is interactable only while the cloth is in hand, and each placement
        // turns it off again.
        clothOnPortraitPlaceHolderInteractionScript.gameObject.GetComponent<objectID>().Interactable = true;
        while (clothOnPortraitPlaceHolderInteractionScript.hasInteracted != true){
            yield return new WaitForEndOfFrame();
        }
        clothInHand.SetActive(false);
        clothOnPortrait.SetActive(true);
        clothOnPortraitSource.PlayOneShot(clothRustle);
        getClothObjective.objectiveComplete = true;
        monologuesForFalling.chooseMonologue(2);
        clothOnPortraitPlaceHolderInteractionScript.gameObject.GetComponent<objectID>().Interactable = false;
        // The trigger object is activated only here, so the second fall cannot happen before the
        // first placement is done.
        secondFallingTriggerDetect.gameObject.SetActive(true);
        while (secondFallingTriggerDetect.enter != true){
            yield return new WaitForEndOfFrame();
        }
        clothOnGroundCloser.SetActive(true);
        clothOnPortrait.SetActive(false);
        clothCloserSoundEffectSource.PlayOneShot(clothRustle);
        monologuesForFalling.chooseMonologue(3);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        while(monologuesForFalling.monologueOver != true){
            yield return new WaitForEndOfFrame();
        }
        // The suffix is appended to the stored objectiveText, so the retriggered objective is
        // written with " again" at the end.
        getClothObjective.objectiveText += " again";
        getClothObjective.triggerObjective = true;
        
        // The closer cloth is active from the second fall onward, so its InteractableObject can be
        // read here.
        while(clothOnGroundCloser.GetComponent<InteractableObject>().hasInteracted != true){
            yield return new WaitForEndOfFrame();
        }
        clothOnGroundCloser.SetActive(false);
        clothCloserSoundEffectSource.PlayOneShot(clothRustle);
        clothInHand.SetActive(true);
        clothOnPortraitPlaceHolderInteractionScript.gameObject.GetComponent<objectID>().Interactable = true;
        while (clothOnPortraitPlaceHolderInteractionScript.hasInteracted != true){
            yield return new WaitForEndOfFrame();
        }
        clothInHand.SetActive(false);
        clothOnPortrait.SetActive(true);
        clothOnPortraitSource.PlayOneShot(clothRustle);
        getClothObjective.objectiveComplete = true;
        monologuesForFalling.chooseMonologue(4);
        clothOnPortraitPlaceHolderInteractionScript.gameObject.GetComponent<objectID>().Interactable = false;
        while(bedScript.bedAnimator.GetBool("sleep") !=true){
            yield return new WaitForEndOfFrame();
        }
        // The bed script is turned off before the coin event starts; ducatFallScript turns it back
        // on after its own first monologue.
        bedScript.enabled = false;
        coinFallScript.enabled = true;
    }

}
