/*
 * Types a monologue into the shared subtitle Text when the hitInteractableObject trigger fires.
 * processStarted is raised when a run or a priority wait begins and is cleared only at the end of
 * subtitleBarDissapear, so only one run happens at a time. writeText shows the bar, fades the
 * typing sound in, types each character, fades out, clears the text, then hides the bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class hitInteractionMonologue : MonoBehaviour
{
    /// <summary>
    /// secondDoorOpeningWithEyes replaces this text at points during its event.
    /// </summary>
    public string monologue;
    public bool priority;
    public Text textBox;
    public hitInteractableObject hitInteractionScript;

    public float timePerCharacter;
    public float timeAfterFinnishing;

    public int writingGainFrames = 60;
    public int writingLossFrames = 60;

    public bool processStarted;

    public AudioSource writingSource;
    public float writingVolMax;

    public float barAnimatonLasting = 0.5f;
    public Animator subtitleBarAnimator;

    void Start()
    {

    }

    void Update()
    {
        // An empty box means no other monologue is showing; with priority set, a busy box only
        // delays the start.
        if (hitInteractionScript.hasInteracted && !processStarted && textBox.text == "")
        {
            StartCoroutine("writeText");
            processStarted = true;
        }
        else if (hitInteractionScript.hasInteracted && priority && textBox.text != "" && !processStarted)
        {
            StartCoroutine("waitToStart");
            processStarted = true;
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

    /// <summary>
    /// The first showing sets firstAppearence; later showings send monologueStart, which
    /// boolResetForSubtitleBarAnimation clears.
    /// </summary>
    public void subtitleBarAppear()
    {
        if (!subtitleBarAnimator.GetBool("firstAppearence"))
        {
            subtitleBarAnimator.SetBool("firstAppearence", true);
        }
        else
        {
            subtitleBarAnimator.SetBool("monologueStart", true);
        }
    }

    IEnumerator subtitleBarDissapear()
    {
        subtitleBarAnimator.SetBool("monologueEnd", true);
        yield return new WaitForSeconds(barAnimatonLasting);
        processStarted = false;
    }

    IEnumerator writeText()
    {
        subtitleBarAppear();

        yield return new WaitForSeconds(barAnimatonLasting);
        StartCoroutine("volumeUp");
        // Every character, the last included, is followed by a wait: 10 characters at 0.05 s take
        // 0.5 s.
        for (int i = 0; i < monologue.Length; i++)
        {
            textBox.text += monologue[i];
            yield return new WaitForSeconds(timePerCharacter);
        }
        StartCoroutine("volumeDown");
        yield return new WaitForSeconds(timeAfterFinnishing);
        textBox.text = "";
        StartCoroutine("subtitleBarDissapear");
    }

    IEnumerator volumeUp()
    {
        for (int i = 0; i < writingGainFrames; i++)
        {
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
