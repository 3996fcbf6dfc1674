/*
 * Darkens the hallway once the player enters the apartment trigger. Hallway lights get zero range,
 * candle flames are hidden, a barrier appears and the trigger object is destroyed. After a
 * blow-out sound, a coroutine waits two seconds, then turns on the listed objects and plays a
 * lighting sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lightDimmerEvent : MonoBehaviour
{
    public Light[] lightsInHallway;
    public GameObject[] turnOnGameObjs;
    public GameObject[] candleFires;
    public GameObject hallwayBarrier;
    public GameObject appartmentTrigger;

    public AudioSource hallwaySoundSource;
    public AudioSource candleOnTableSoundSource;
    public AudioClip candleBlowClip;
    public AudioClip lightUpCandleClip;

    public triggerDetect appartmentTriggerDetectScript;
    bool dimmed = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(appartmentTriggerDetectScript.enter == true && dimmed == false){
            for(int i = 0; i < lightsInHallway.Length; i++){
                // With a range of zero the lights reach nothing, although the lights themselves
                // stay enabled.
                lightsInHallway[i].range = 0f;
            }
            for(int i = 0; i < candleFires.Length; i++){
                candleFires[i].SetActive(false);
            }
            hallwayBarrier.SetActive(true);
            Destroy(appartmentTrigger);
            // dimmed keeps this block from running again on later frames.
            dimmed = true;
            hallwaySoundSource.PlayOneShot(candleBlowClip);
            StartCoroutine("candleLightUp");
        }
    }
    IEnumerator candleLightUp(){
        yield return new WaitForSeconds(2f);
        for(int i = 0; i < turnOnGameObjs.Length; i++){
            turnOnGameObjs[i].SetActive(true);
        }
        candleOnTableSoundSource.PlayOneShot(lightUpCandleClip);
    }
}
