/*
 * Types a single monologue into a shared subtitle Text, one character at a time, when the linked
 * InteractableObject reports an interaction. An empty textBox means no monologue is showing. A
 * busy box blocks the start unless priority is set; in that case waitToStart holds the request
 * until the box is cleared. writeText drives the subtitle bar animator, fades a typing sound in
 * and out through volumeUp and volumeDown, and briefly raises monologueOver when done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InteractionMonologue : MonoBehaviour
{
    public bool finnished = true;
    public string monologue;
    public bool priority;
    public Text textBox;
    public InteractableObject objectInteractionScript;

    public int writingGainFrames = 20;
    public int writingLossFrames = 20;

    public float writingVolMax = 1;

    public float timePerCharacter = 0.03f;
    public float timeAfterFinnishing = 2;

    public bool monologueOver;

    public AudioSource writingSource;

    public float barAnimatonLasting = 0.5f;
    public Animator subtitleBoxAnimator;

    void Update()
    {
        // finnished stays false for the whole of writeText, so a second press while typing starts
        // nothing.
        if (objectInteractionScript.hasInteracted && finnished && textBox.text == "")
        {
            StartCoroutine("writeText");
        }
        else if (objectInteractionScript.hasInteracted && finnished && textBox.text != "" && priority)
        {
            StartCoroutine("waitToStart");
        }
    }

    IEnumerator waitToStart()
    {
        while (textBox.text != "")
        {
            yield return new WaitForEndOfFrame();
        }

        StartCoroutine("writeText");
    }

    IEnumerator writeText()
    {
        finnished = false;
        if (!subtitleBoxAnimator.GetBool("firstAppearence"))
        {
            subtitleBoxAnimator.SetBool("firstAppearence", true);
        }
        else
        {
            subtitleBoxAnimator.SetBool("monologueStart", true);
        }

        yield return new WaitForSeconds(barAnimatonLasting);

        StartCoroutine("volumeUp");

        // The first character is read before the loop, so monologue must not be empty.
        textBox.text += monologue[0];
        yield return new WaitForSeconds(timePerCharacter);

        for (int i = 1; i < monologue.Length; i++)
        {
            // The last character breaks out without a wait: a 20-character text at 0.03 s each
            // waits 19 times, about 0.57 s of typing.
            if (i == monologue.Length - 1)
            {
                textBox.text += monologue[i];
                break;
            }
            textBox.text += monologue[i];
            yield return new WaitForSeconds(timePerCharacter);
        }

        StartCoroutine("volumeDown");
        yield return new WaitForSeconds(timeAfterFinnishing);
        textBox.text = "";
        finnished = true;
        subtitleBoxAnimator.SetBool("monologueEnd", true);
        monologueOver = true;

        // monologueOver stays true across three end-of-frame waits so that scripts polling it in
        // Update can see the end.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        monologueOver = false;
    }

    IEnumerator volumeUp()
    {
        for (int i = 0; i < writingGainFrames; i++)
        {
            // Each step adds writingVolMax / writingGainFrames, so starting from zero the volume
            // reaches writingVolMax after writingGainFrames steps, e.g. 1 / 20 = 0.05 per step.
            writingSource.volume += writingVolMax / writingGainFrames;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    IEnumerator volumeDown()
    {
        for (int i = 0; i < writingLossFrames; i++)
        {
            writingSource.volume -= writingVolMax / writingLossFrames;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }
}
