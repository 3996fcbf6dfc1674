/*
 * Casts a ray from the player camera each frame and checks whether it hits an object whose
 * objectID component carries the same ID as this objectID. If so, it records the hit distance and
 * whether that distance is within reachRange. Pressing E while looking at that object in range
 * raises hasInteracted, which other scripts poll in their own Update.
 */
using UnityEngine;

public class InteractableObject : MonoBehaviour
{
    //unity stuff
    public Camera playerCam;

    //objectID
    public string objectID;

    //can interact or not
    public float reachRange = 1.5f;
    public float distanceToTarget;
    public bool isLookingAtTarget;
    bool isInRange;

    //has interacted set to true/false
    public bool hasInteracted;

    void Start()
    {
        
    }

    void Update()
    {
        // The ray has no length limit; range is judged afterwards from hit.distance, and the drawn
        // debug line is always 5 units long whatever reachRange is.
        Ray ray = new Ray(playerCam.transform.position, playerCam.transform.forward);
        Debug.DrawRay(ray.origin, ray.direction * 5);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            if (hit.transform.GetComponent<objectID>() != null && hit.transform.GetComponent<objectID>().ID == objectID)
            {
                isLookingAtTarget = true;
                distanceToTarget = hit.distance;

                if(distanceToTarget <= reachRange)
                {
                    isInRange = true;
                }
                else
                {
                    isInRange = false;
                }

                // GetKeyDown is true only in the frame E goes down, so hasInteracted is a
                // one-frame pulse that lasts until this component's next Update overwrites it.
                if(isLookingAtTarget && isInRange && Input.GetKeyDown(KeyCode.E))
                {
                    hasInteracted = true;
                }
                else
                {
                    hasInteracted = false;
                }
            }
            else
            {
                isLookingAtTarget = false;
                hasInteracted = false;
            }
        }
        else
        {
            isLookingAtTarget = false;
            hasInteracted = false;
        }
    }
}
