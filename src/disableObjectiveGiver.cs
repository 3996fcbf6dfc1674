using UnityEngine;

public class disableObjectiveGiver : MonoBehaviour
{
    public objectiveGiver objectiveGiverScript;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
