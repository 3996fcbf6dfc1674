/*
 * Button handler that undoes letterRead: it hides the letter UI, restores movement, mouse look and
 * the crosshair, locks and hides the system cursor again, and then triggers the letter's
 * monologue.
 */
using UnityEngine;

public class closeLetterTextButton : MonoBehaviour
{
    public PlayerMovement movementScript;
    public MouseLook lookScript;
    public UnityEngine.UI.Image cursor;
    public GameObject letterUiGroup;
    public TriggerMonologue letterMonologueTrigger;
    public void closeLetter()
    {
        letterUiGroup.SetActive(false);
        movementScript.enabled = true;
        lookScript.enabled = true;
        cursor.enabled = true;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        letterMonologueTrigger.monologueTrigger = true;
    }

    public void testVoid()
    {
        Debug.Log("BRUH");
    }
}
