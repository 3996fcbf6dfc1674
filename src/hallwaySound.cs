/*
 * Fades an ominous sound in when any collider enters this trigger and fades it out when one
 * leaves. Each fade changes the volume by a fixed total over a set number of short steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class hallwaySound : MonoBehaviour
{
    public AudioSource ominousSoundSource;
    public AudioClip ominousClip;
    public float volumeMax;
    public int gainTimeFrames;
    public int loweringTimeFrames; 
    private void OnTriggerEnter(Collider other) {
        StartCoroutine("volumeUp");
    }
    private void OnTriggerExit(Collider other) {
        StartCoroutine("volumeDown");
    }
    IEnumerator volumeUp(){
        for(int i = 0; i < gainTimeFrames; i++){
            // Each step adds volumeMax/gainTimeFrames; for example, 0.8 over 40 steps adds 0.02
            // per step, for a total rise of 0.8.
            ominousSoundSource.volume += volumeMax/gainTimeFrames;
            yield return new WaitForSeconds(Time.deltaTime); 
        }
    }
    IEnumerator volumeDown(){
        for(int i = 0; i < loweringTimeFrames; i++){
            ominousSoundSource.volume -= volumeMax/loweringTimeFrames;
            yield return new WaitForSeconds(Time.deltaTime); 
        }
    }
}
