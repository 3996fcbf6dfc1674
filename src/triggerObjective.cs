/*
 * Starts the linked objective when the trigger detector reports an entry, then turns off this
 * object's box collider.
 */
using UnityEngine;

public class triggerObjective : MonoBehaviour
{
    public objectiveGiver objectiveGiverScript;
    public triggerDetect triggerDetectScript;
    void Update()
    {
        if (triggerDetectScript.enter == true){
            objectiveGiverScript.triggerObjective = true;
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }
}
