using UnityEngine;

public class hangBox : MonoBehaviour
{
    public InteractableObject hangPlaceholderInteractionScript;
    public objectiveGiver hangObjectiveScript;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (hangPlaceholderInteractionScript.hasInteracted){
            hangObjectiveScript.objectiveComplete = true;
        }
    }
}
