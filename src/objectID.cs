/*
 * Tags an object for the camera ray checks; ExecuteInEditMode makes Update copy a sibling
 * InteractableObject's reachRange into zoneRange in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class objectID : MonoBehaviour
{
    public string ID;

    public bool Interactable;

    public float zoneRange = 1.5f;

    void Update()
    {
        if(gameObject.GetComponent<InteractableObject>() != null)
        {
            zoneRange = gameObject.GetComponent<InteractableObject>().reachRange;
        }
    }
}
