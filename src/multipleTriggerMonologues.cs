/*
 * Plays one of several indexed monologues into the shared subtitle Text when chooseMonologue is
 * called; the index selects the line, its per-character delay and its hold time from parallel
 * arrays. The box counts as busy while it has text or while barAppearing covers the bar animation.
 * A busy box blocks the call unless priority is set, in which case waitToStart holds it until the
 * box is free. monologueFlow animates the bar, fades the typing sound, types, holds, clears, and
 * raises monologueOver for one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class multipleTriggerMonologues : MonoBehaviour
{
    public string[] monologues;
    public bool priority;
    public float[] waitCharacterTime;
    public float[] waitTimeAfterFinish;

    public Text monologueTextBox;
    public Animator subtitleBoxAnimator;

    public float subtitleAppearenceAnimationDuration = 0.5f;
    public bool subtitleEnbaled;

    public bool monologueOver;

    public int gainVolumeFrames = 20;
    public int lossVolumeFrames = 20;
    public float maxVolume = 1;

    public AudioSource writingSource;

    public bool coroutineRunning = false;
    // The bar's animation leaves the box empty before the first character.
    bool barAppearing;
    public void chooseMonologue(int index)
    {
        if(monologueTextBox.text == "" && !barAppearing)
        {
            StartCoroutine("monologueFlow", index);
        }
        else if((monologueTextBox.text != "" || barAppearing) && priority && !coroutineRunning)
        {
            StartCoroutine("waitToStart", index);
        }
    }

    IEnumerator waitToStart(int index)
    {
        coroutineRunning = true;
        while (monologueTextBox.text != "" || barAppearing)
        {
            yield return new WaitForEndOfFrame();
        }

        StartCoroutine("monologueFlow", index);
        coroutineRunning = false;
    }

    IEnumerator monologueFlow(int index)
    {
        barAppearing = true;
        if (subtitleEnbaled && !subtitleBoxAnimator.GetBool("firstAppearence"))
        {
            subtitleBoxAnimator.SetBool("firstAppearence", true);
        }
        else if(subtitleEnbaled)
        {
            subtitleBoxAnimator.SetBool("monologueStart", true);
        }

        yield return new WaitForSeconds(subtitleAppearenceAnimationDuration);
        barAppearing = false;

        StartCoroutine("volumeUp");

        // index must be valid for monologues, waitCharacterTime and waitTimeAfterFinish alike;
        // bedSleepAwake uses 0, 1 and 2.
        for(int i = 0; i < monologues[index].Length; i++)
        {
            monologueTextBox.text += monologues[index][i];
            yield return new WaitForSeconds(waitCharacterTime[index]);
        }

        StartCoroutine("volumeDown");

        yield return new WaitForSeconds(waitTimeAfterFinish[index]);

        if(subtitleEnbaled)
        {
            subtitleBoxAnimator.SetBool("monologueEnd", true);
        }
        monologueTextBox.text = "";

        monologueOver = true;
        yield return new WaitForEndOfFrame();
        monologueOver = false;
    }

    IEnumerator volumeUp()
    {
        for (int i = 0; i < gainVolumeFrames; i++)
        {
            // Unlike the other monologue scripts, this ramp steps once per frame: with 20 frames
            // and maxVolume 1, it adds 0.05 each frame.
            writingSource.volume += maxVolume / gainVolumeFrames;
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator volumeDown()
    {
        for (int i = 0; i < lossVolumeFrames; i++)
        {
            writingSource.volume -= maxVolume / lossVolumeFrames;
            yield return new WaitForEndOfFrame();
        }
    }
}
