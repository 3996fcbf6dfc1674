/*
 * Reports whether a collider tagged Player is inside this trigger: set on each stay call, cleared
 * on exit.
 */
using UnityEngine;

public class triggerSpace : MonoBehaviour
{
    public bool inSpace;

    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            inSpace = true;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            inSpace = false;
        }
    }

    public void Update()
    {
        
    }
}
