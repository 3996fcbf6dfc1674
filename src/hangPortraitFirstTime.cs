/*
 * Hangs the portrait the first time the nail is interacted with. The portrait moves from hand to
 * wall, the placeholder appears but stays non-interactable, and the nail is switched off. A sound
 * plays, the objective completes, and the bed becomes interactable. alreadyHangedForTheFirstTime
 * limits this block to a single run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class hangPortraitFirstTime : MonoBehaviour
{
    public GameObject portraitInHand;
    public GameObject portraitOnWall;
    public GameObject portraitPlaceHolder;
    public InteractableObject nailInteractionObject;
    public bool alreadyHangedForTheFirstTime;
    public Animator portraitOnWallAnimator;
    public AudioSource nailSource;
    public objectiveGiver hangPortraitFirstTimeObjectiveGiverScript;
    public objectID bedId;
    public InteractableObject bedInteractionScript;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // The nail's hasInteracted is cleared shortly afterwards, so only this first interaction
        // triggers the block.
        if (nailInteractionObject.hasInteracted == true && alreadyHangedForTheFirstTime != true){

            portraitInHand.SetActive(false);
            portraitOnWall.SetActive(true);
            portraitPlaceHolder.SetActive(true);
            portraitPlaceHolder.GetComponent<objectID>().Interactable = false;
            portraitOnWallAnimator.SetBool("clickedNail", true);
            nailInteractionObject.gameObject.GetComponent<objectID>().Interactable = false;
            alreadyHangedForTheFirstTime = true;
            nailSource.Play();
            hangPortraitFirstTimeObjectiveGiverScript.objectiveComplete = true;
            StartCoroutine("disableInteractionBoolean");
            bedId.Interactable = true;
            bedInteractionScript.enabled = true;
        }
    }
    IEnumerator disableInteractionBoolean(){
        // Waits about one frame's length, then clears the flag so it does not stay set on the
        // nail.
        yield return new WaitForSeconds(Time.deltaTime);
        nailInteractionObject.hasInteracted = false;
    }
}
