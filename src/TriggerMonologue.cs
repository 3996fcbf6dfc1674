/*
 * Plays a sequence of lines into a shared subtitle Text when another script sets monologueTrigger.
 * Each line is typed character by character with its own delay from waitForCharacterTimes, held
 * for the matching entry of waitTimesBetween, then cleared before the next line starts. The last
 * line is held for waitTimeAfterFinish instead. Like the other monologue scripts, it treats an
 * empty text box as free, waits for the box when priority is set, and raises monologueOver briefly
 * at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TriggerMonologue : MonoBehaviour
{
    public string[] monologue;
    public bool priority;
    public Text monologueTextBox;

    public bool subtitle;
    public Animator subtitleBoxAnimator;
    public float subtitleBoxAnimationLasting = 0.5f;

    public AudioSource writingSource;
    public int gainFramesAudio = 20;
    public int lossFramesAudio = 20;
    public float maxVolume = 1;

    public float waitTimeAfterFinish = 2f;
    public bool monologueTrigger;
    public bool monologueOver;
    public bool monologueOverLocal;

    public float[] waitForCharacterTimes;
    public float[] waitTimesBetween;
    void Start()
    {
        
    }

    void Update()
    {
        // !monologueOver keeps a new run from starting during the brief end signal of the previous
        // one.
        if (monologueTrigger && !monologueOver && monologueTextBox.text == "")
        {
            StartCoroutine("writeMonologue");
            return;
        }

        if (monologueTrigger && !monologueOver && monologueTextBox.text != "" && priority)
        {
            StartCoroutine("waitToStart");
            // Clearing the trigger here stops later frames from starting more waiters while this
            // one is pending.
            monologueTrigger = false;
        }
    }

    IEnumerator waitToStart()
    {
        while (monologueTextBox.text != "")
        {
            yield return new WaitForEndOfFrame();
        }

        StartCoroutine("writeMonologue");
    }

    IEnumerator writeMonologue()
    {
        monologueTrigger = false;
        if (!subtitleBoxAnimator.GetBool("firstAppearence") && subtitle)
        {
            subtitleBoxAnimator.SetBool("firstAppearence", true);
            yield return new WaitForSeconds(subtitleBoxAnimationLasting);
        }
        else if(subtitle)
        {
            subtitleBoxAnimator.SetBool("monologueStart", true);
            yield return new WaitForSeconds(subtitleBoxAnimationLasting);
        }

        // waitForCharacterTimes needs an entry for every line, and waitTimesBetween needs one for
        // every line but the last. For example, with lines {"Hi","Ok"}, character times {0.1,
        // 0.05} and between {1}, "Hi" takes 0.2 s, stays 1 s and is cleared, then "Ok" takes 0.1
        // s.
        for(int i = 0; i < monologue.Length; i++)
        {
            StartCoroutine("volumeUp");
            for(int j = 0; j < monologue[i].Length; j++)
            {
                monologueTextBox.text += monologue[i][j];
                yield return new WaitForSeconds(waitForCharacterTimes[i]);
            }
            StartCoroutine("volumeDown");

            // The last line breaks out here, so it is held for waitTimeAfterFinish rather than a
            // between-line wait.
            if (monologue.Length <= 1 || i == monologue.Length - 1)
            {
                break;
            }
            else
            {
                yield return new WaitForSeconds(waitTimesBetween[i]);
                monologueTextBox.text = "";
            }
        }
        
        yield return new WaitForSeconds(waitTimeAfterFinish);
        monologueTextBox.text = "";
        if (subtitle)
        {
            subtitleBoxAnimator.SetBool("monologueEnd", true);
        }

        monologueOver = true;
        // monologueOver stays true for one wait of Time.deltaTime, a short signal that
        // triggerObjectiveViaTheEndOfATriggerMonologue polls for.
        yield return new WaitForSeconds(Time.deltaTime);
        monologueOver = false;
    }

    IEnumerator volumeUp()
    {
        for (int i = 0; i < gainFramesAudio; i++)
        {
            writingSource.volume += maxVolume / gainFramesAudio;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    IEnumerator volumeDown()
    {
        for (int i = 0; i < lossFramesAudio; i++)
        {
            writingSource.volume -= maxVolume / lossFramesAudio;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    /// <summary>
    /// The arrays are stored by reference, not copied, and must follow the length rules of
    /// writeMonologue.
    /// </summary>
    public void changeMonologue(string[] monologues, float[] characterWaitTimes, float[] betweenWaitTimes, float finnishWaitTime, bool hasPriority, bool subs)
    {
        monologue = monologues;
        waitForCharacterTimes = characterWaitTimes;
        waitTimesBetween = betweenWaitTimes;
        waitTimeAfterFinish = finnishWaitTime;
        priority = hasPriority;
        subtitle = subs;
    }
}
