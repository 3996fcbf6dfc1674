/*
 * Shows objectives in a UI text bar. Setting triggerObjective types objectiveText into the bar one
 * character per characterWriteTime while a writing sound fades in, and the sound fades out
 * afterwards. Setting objectiveComplete sets the text animator's completed flag. Both flags are
 * cleared once handled, so other scripts use them as one-shot requests.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class objectiveGiver : MonoBehaviour
{
    public bool triggerObjective;
    public bool objectiveComplete;
    public float characterWriteTime = 0.030f;
    public string objectiveText;
    public Text objectiveTextBar;
    public Animator textAnimator;

    //sound stuff
    public AudioSource writingSource;
    public float volumeMax = 1;
    public int gainTimeFrames = 20;
    public int lossTimeFrames = 20;

    void Update()
    {
        // A trigger waits while the bar still holds text, so it is written only after
        // objectiveTextRecover empties the bar. Because of the else-if, a completion is handled
        // only on a frame with no write starting.
        if (triggerObjective == true && objectiveTextBar.text == ""){
            
            StartCoroutine("writeObjective");    
            triggerObjective = false;
            
        } else if (objectiveComplete == true){

            textAnimator.SetBool("objectiveCompleted", true);
            objectiveComplete = false;

        }
    }
    IEnumerator writeObjective(){
        StartCoroutine("volumeUp");
        for (int i = 0; i < objectiveText.Length; i++){
            objectiveTextBar.text += objectiveText[i];
            yield return new WaitForSeconds(characterWriteTime);
        }
        StartCoroutine("volumeDown");
    }
    IEnumerator volumeUp(){
        for(int i = 0; i < gainTimeFrames; i++){
            writingSource.volume += volumeMax/gainTimeFrames;
            yield return new WaitForSeconds(Time.deltaTime); 
        }
    }
    IEnumerator volumeDown(){
        for(int i = 0; i < lossTimeFrames; i++){
            writingSource.volume -= volumeMax/lossTimeFrames;
            yield return new WaitForSeconds(Time.deltaTime); 
        }
    }
}
