/*
 * Opens or closes a door on each interaction, with the animator's Closed bool deciding whether
 * OpenTheDoor or CloseTheDoor runs. Each method sets the state bools, plays a sound, fires a
 * one-frame Opening or Closing bool, and blocks further interaction while the door moves.
 * OpenTheDoor is public and is also called directly by secondDoorOpeningWithEyes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class doorOpenClose : MonoBehaviour
{
    public AudioSource doorSource;
    public AudioClip doorOpenClip;
    public AudioClip doorCloseClip;

    public InteractableObject doorInteractionScript;
    public objectID objectIdScript;
    public Animator doorAnimator;
    void Start()
    {
        
    }

    void Update()
    {
        if (doorInteractionScript.hasInteracted && doorAnimator.GetBool("Closed"))
        {
            OpenTheDoor();
            
        }
        else if(doorInteractionScript.hasInteracted)
        {
            CloseTheDoor();
        }
    }

    IEnumerator doorInteractionDelay(float delay)
    {
        // The short wait lets the InteractableObject run another Update and clear its one-frame
        // hasInteracted before disabling freezes it; setting Interactable to false also turns the
        // crosshair white.
        yield return new WaitForSeconds(.02f);
        doorInteractionScript.enabled = false;
        objectIdScript.Interactable = false;
        yield return new WaitForSeconds(delay);
        doorInteractionScript.enabled = true;
        objectIdScript.Interactable = true;
    }

    IEnumerator resetOpeningBool()
    {
        yield return new WaitForEndOfFrame();
        doorAnimator.SetBool("Opening", false);
    }

    IEnumerator resetClosingBool()
    {
        yield return new WaitForEndOfFrame();
        doorAnimator.SetBool("Closing", false);
    }

    public void OpenTheDoor()
    {
        doorAnimator.SetBool("Opening", true);
        doorAnimator.SetBool("Closed", false);
        doorAnimator.SetBool("Opened", true);
        doorSource.PlayOneShot(doorOpenClip);
        // Blocking for 2.7 s when opening and 0.9 s when closing keeps the door from being toggled
        // mid-animation.
        StartCoroutine("doorInteractionDelay", 2.7f);
        StartCoroutine("resetOpeningBool");
    }

    public void CloseTheDoor()
    {
        doorAnimator.SetBool("Closing", true);
        doorAnimator.SetBool("Closed", true);
        doorAnimator.SetBool("Opened", false);
        doorSource.PlayOneShot(doorCloseClip);
        StartCoroutine("doorInteractionDelay", 0.9f);
        StartCoroutine("resetClosingBool");
    }
}
