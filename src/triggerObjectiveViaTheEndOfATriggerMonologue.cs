/*
 * Starts an objective only once, the first time the watched TriggerMonologue raises its brief
 * monologueOver signal.
 */
using UnityEngine;

public class triggerObjectiveViaTheEndOfATriggerMonologue : MonoBehaviour
{
    public objectiveGiver objectiveGivingScript;
    public TriggerMonologue triggerMonologueScript;

    public bool alreadyTriggeredObjective;
    void Start()
    {
        
    }

    void Update()
    {
        if(triggerMonologueScript.monologueOver && !alreadyTriggeredObjective)
        {
            objectiveGivingScript.triggerObjective = true;
            alreadyTriggeredObjective = true;
        }
    }
}
