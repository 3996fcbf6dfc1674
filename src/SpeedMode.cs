/*
 * Keys 1 and 2 switch between a fast preset and a normal one by writing the player's speed and the
 * wait times of the scripted events.
 */
using UnityEngine;

public class SpeedMode : MonoBehaviour
{
    public PlayerMovement movementScript;
    public firstDoorOpeningEvent event1;
    public secondDoorOpeningWithEyes event2;
    public eyesStaringWithoutCloth event3;
    public firstClothFallEvent event4_5;
    public ducatFallScript event6;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Fast preset: speed 10 and every event delay 1; values set in the Inspector apply until
        // the first key press.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            movementScript.speed = 10;

            event1.waitTimeAfterLayingDownToStartEvent = 1;

            event2.waitTimeAfterLayingDownToStartEvent = 1;

            event3.waitTimeForEvent = 1;

            event4_5.waitTimeForEventToStart = 1;

            event6.waitTimeBeforeEvent = 1;
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            // Normal preset: speed 1.5 and delays of 10, 7, 5, 3 and 5.
            movementScript.speed = 1.5f;

            event1.waitTimeAfterLayingDownToStartEvent = 10;

            event2.waitTimeAfterLayingDownToStartEvent = 7;

            event3.waitTimeForEvent = 5;

            event4_5.waitTimeForEventToStart = 3;

            event6.waitTimeBeforeEvent = 5;
        }
    }
}
