/*
 * Handles putting the held cloth on the portrait. When the portrait placeholder is interacted with
 * while the cloth is in hand, it swaps the objects, starts a monologue, plays a rustle, completes
 * the objective and makes the placeholder non-interactable. A coroutine then waits until the bed
 * animator's sleep flag is set. It enables the cloth-fall event and, a frame later, disables this
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class clothPlaceFirst : MonoBehaviour
{
    public Animator bedAnimator;
    public firstClothFallEvent firstClothFallScript;

    public InteractableObject portraitPlaceHolderInteractionScript;
    public GameObject clothOnPortriat;
    public GameObject clothInHand;
    public TriggerMonologue thatsBetterMonologue;

    //sound stuff
    public AudioSource oneShotFxAudioSource;
    public AudioClip clothRustle;

    public objectiveGiver putClothOnPortraitObjectiveScript;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The block runs only once, because clothInHand is hidden on its first pass and the
        // coroutine keeps waiting for sleep.
        if (portraitPlaceHolderInteractionScript.hasInteracted == true && clothInHand.activeInHierarchy == true){
            clothInHand.SetActive(false);
            clothOnPortriat.SetActive(true);
            thatsBetterMonologue.monologueTrigger = true;
            StartCoroutine("disableSelfAfterFrame");
            oneShotFxAudioSource.PlayOneShot(clothRustle);
            putClothOnPortraitObjectiveScript.objectiveComplete = true;
            portraitPlaceHolderInteractionScript.gameObject.GetComponent<objectID>().Interactable = false;
        }
    }
    IEnumerator disableSelfAfterFrame(){
        while(bedAnimator.GetBool("sleep") !=true){
            yield return new WaitForEndOfFrame();
        }
        firstClothFallScript.enabled = true;
        yield return new WaitForEndOfFrame();
        gameObject.GetComponent<clothPlaceFirst>().enabled = false;
    }
}
