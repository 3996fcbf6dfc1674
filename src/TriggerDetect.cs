/*
 * Exposes trigger contact as public flags: enter and exit are set for one frame and cleared by
 * coroutines at the end of that frame, while stay holds until an exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class triggerDetect: MonoBehaviour
{
    public bool enter;
    public bool stay;
    public bool exit;
    private void OnTriggerEnter(Collider other)
    {
        enter = true;
        // Started by name, so the string must match the coroutine's method name.
        StartCoroutine("makeEnterFalseAfterFrame");
    }
    private void OnTriggerStay(Collider other)
    {
        stay = true;
    }

    private void OnTriggerExit(Collider other)
    {
        exit = true;
        stay = false;
        StartCoroutine("makeExitFalseAfterFrame");
    }

    private void Update()
    {

    }

    IEnumerator makeEnterFalseAfterFrame()
    {
        yield return new WaitForEndOfFrame();
        enter = false;
    }
    IEnumerator makeExitFalseAfterFrame()
    {
        yield return new WaitForEndOfFrame();
        exit = false;
    }
}
