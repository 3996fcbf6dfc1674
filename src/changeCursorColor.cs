/*
 * Tints the crosshair each frame: blue when the camera ray hits an object whose objectID is marked
 * Interactable and lies within that object's zoneRange, white otherwise.
 */
using UnityEngine;

public class changeCursorColor : MonoBehaviour
{
    public UnityEngine.UI.Image cursor;
    void Update()
    {
        // The camera is taken from this GameObject, so the script has to sit on the camera.
        Camera playerCam = gameObject.GetComponent<Camera>();
        RaycastHit hit;

        if (Physics.Raycast(new Ray(playerCam.transform.position, playerCam.transform.forward), out hit) && hit.transform.gameObject.GetComponent<objectID>() != null)
        {
            float rangeOfObject = hit.transform.gameObject.GetComponent<objectID>().zoneRange;

            if (hit.distance <= rangeOfObject && hit.transform.gameObject.GetComponent<objectID>().Interactable)
            {
                cursor.color = new Color(0, 0, 225);
            }
            else
            {
                cursor.color = new Color(255, 255, 255);
            }
        }
        else
        {
            cursor.color = new Color(255, 255, 255);
        }
    }
}
