using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class endingSmallFlat : MonoBehaviour
{
    public Image cursor;
    public AudioSource ambientMorningSoundSource;
    public TriggerMonologue tbcMonologue;
    public InteractionMonologue bagOfDucatsMonologue;
    public Animator darkeningAnimator;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(bagOfDucatsMonologue.monologueOver == true){
            StartCoroutine(endFirstFlat());
            // monologueOver stays true for two frames: one ending is enough.
            enabled = false;
        }
    }
    public IEnumerator endFirstFlat(){
        cursor.enabled = false;
        float maxVol = ambientMorningSoundSource.volume;
        darkeningAnimator.SetBool("goForEnd", true);
        for(int i = 0; i < 60; i++){
            ambientMorningSoundSource.volume -= maxVol/60;
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(1);
        tbcMonologue.monologueTrigger = true;
        while(tbcMonologue.monologueOver == false){
            yield return new WaitForEndOfFrame();
        }
        Application.Quit();
    }
}
