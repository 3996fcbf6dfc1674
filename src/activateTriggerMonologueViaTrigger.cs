/*
 * Fires a TriggerMonologue once, the first time the triggerDetect component reports enter, and
 * withdraws the request a frame later.
 */
using UnityEngine;

public class activateTriggerMonologueViaTrigger : MonoBehaviour
{
    public triggerDetect triggerDetectScript;
    public TriggerMonologue triggerMonologueScript;

    public bool flag;
    public bool alreadySpokenMonologue;
    void Start()
    {
        
    }

    void Update()
    {
        // flag marks that the trigger was set last frame; clearing it now means a request that
        // could not start lapses instead of staying queued.
        if(flag)
        {
            triggerMonologueScript.monologueTrigger = false;
        }
        flag = false;

        if (triggerDetectScript.enter && !alreadySpokenMonologue)
        {
            triggerMonologueScript.monologueTrigger = true;
            flag = true;
            alreadySpokenMonologue = true;
        }
    }
}
