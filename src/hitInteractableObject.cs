/*
 * Raises hasInteracted when any collider enters this trigger. The flag drops after about one frame
 * through resetTriggerBool, or at once when a collider leaves, giving hitInteractionMonologue a
 * short pulse to react to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class hitInteractableObject : MonoBehaviour
{
    public bool hasInteracted;

    public bool framePassed;

    void OnTriggerEnter(Collider other)
    {
        hasInteracted = true;
    }

    void OnTriggerExit(Collider other)
    {
        hasInteracted = false;
    }

    void Update()
    {
        if(hasInteracted)
        {
            StartCoroutine("resetTriggerBool");
        }
    }

    IEnumerator resetTriggerBool()
    {
        yield return new WaitForSeconds(Time.deltaTime);
        hasInteracted = false;
    }
}
