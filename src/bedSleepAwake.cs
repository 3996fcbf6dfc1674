/*
 * Runs the bed. Interacting with it lays the player down only when the candle is not in hand and
 * the door is closed; every other combination plays one of three refusal lines through
 * multipleTriggerMonologues. Once in bed, activateBedCam switches to the bed camera and hides the
 * player objects, then keys toggle the animator between sleep and awake. Space gets up and
 * reverses the camera switch. secondDoorOpeningWithEyes also reads the animator's sleep and awake
 * bools, and cinematic blocks all input here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bedSleepAwake : MonoBehaviour
{
    public Animator bedAnimator;

    public float animatonLasting;

    public UnityEngine.UI.Image cursor;

    public InteractableObject bedInteractionScript;

    public GameObject[] playerSet;
    public GameObject bedCam;
    public int sleeptTimes;
    public GameObject candleInHand;
    public doorOpenClose doorScript;

    public multipleTriggerMonologues monologuesForForbidenBed;

    public PlayerMovement movementScript; 

    public bool cinematic;
    void Start()
    {
        
    }

    void Update()
    {
        // Index 0 means candle in hand with the door open, 1 means candle in hand with the door
        // closed, and 2 means no candle with the door open.
        if(bedInteractionScript.hasInteracted && !candleInHand.activeInHierarchy && doorScript.doorAnimator.GetBool("Closed") && !cinematic)
        {
            layDown();
        }
        else if(bedInteractionScript.hasInteracted && candleInHand.activeInHierarchy && !doorScript.doorAnimator.GetBool("Closed") && !cinematic)
        {
            monologuesForForbidenBed.chooseMonologue(0);
        }
        else if (bedInteractionScript.hasInteracted && candleInHand.activeInHierarchy && doorScript.doorAnimator.GetBool("Closed") && !cinematic)
        {
            monologuesForForbidenBed.chooseMonologue(1);
        }
        else if (bedInteractionScript.hasInteracted && !candleInHand.activeInHierarchy && !doorScript.doorAnimator.GetBool("Closed") && !cinematic)
        {
            monologuesForForbidenBed.chooseMonologue(2);
        }

        // O wakes the player only from sleep; C and Space act only while awake.
        if(bedAnimator.GetBool("sleep") && Input.GetKeyDown(KeyCode.O) && !cinematic)
        {
            openEyes();
        }

        if (bedAnimator.GetBool("awake") && Input.GetKeyDown(KeyCode.C) && !cinematic)
        {
            closeEyes();
        }
        else if (bedAnimator.GetBool("awake") && Input.GetKeyDown(KeyCode.Space) && !cinematic)
        {
            getUp();
        }
    }

    public void layDown()
    {
        bedAnimator.SetBool("layedDown", true);
        // A disabled InteractableObject stops updating hasInteracted, so it is cleared by hand;
        // otherwise the stale true would call layDown again every frame.
        bedInteractionScript.enabled = false;
        StartCoroutine("activateBedCam");
        bedInteractionScript.hasInteracted = false;
    }

    public void openEyes()
    {
        bedAnimator.SetBool("awake", true);
        bedAnimator.SetBool("sleep", false);
        bedAnimator.SetBool("openEyes", true);
        // The openEyes, closeEyes and getUp bools work as one-shot animator signals: each is set
        // here and cleared at the end of the frame by its reset coroutine.
        StartCoroutine("resetOpenEyesBool");
    }

    public void closeEyes()
    {
        bedAnimator.SetBool("awake", false);
        bedAnimator.SetBool("sleep", true);
        bedAnimator.SetBool("closeEyes", true);
        StartCoroutine("resetCloseEyesBool");
    }

    public void getUp()
    {
        bedCam.SetActive(false);
        setPlayersObjectsTo(true);
        movementScript.enabled = true;
        bedAnimator.SetBool("getUp", true);
        StartCoroutine("resetGetUpBool");
        bedAnimator.SetBool("awake", false);
        cursor.enabled = true;
        bedInteractionScript.enabled = true;
    }

    void setPlayersObjectsTo(bool active)
    {
        for(int i = 0; i < playerSet.Length; i++)
        {
            playerSet[i].SetActive(active);
        }
    }

    /// <summary>
    /// Waits animatonLasting for the lay-down animation before swapping cameras; sleeptTimes counts
    /// each completed lay-down.
    /// </summary>
    IEnumerator activateBedCam()
    {
        yield return new WaitForSeconds(animatonLasting);
        bedCam.SetActive(true);
        setPlayersObjectsTo(false);
        movementScript.enabled = false;
        bedAnimator.SetBool("layedDown", false);
        bedAnimator.SetBool("sleep", true);
        cursor.enabled = false;
        sleeptTimes++;
    }

    IEnumerator resetOpenEyesBool()
    {
        yield return new WaitForEndOfFrame();
        bedAnimator.SetBool("openEyes", false);
    }

    IEnumerator resetCloseEyesBool()
    {
        yield return new WaitForEndOfFrame();
        bedAnimator.SetBool("closeEyes", false);
    }

    IEnumerator resetGetUpBool()
    {
        yield return new WaitForEndOfFrame();
        bedAnimator.SetBool("getUp", false);
    }
}
