/*
 * Moves the candle between the table and the player's hand on each interaction with its
 * placeholder. It swaps which of the two objects is active and plays a pick-up or put-down sound.
 * candleIsOnTable decides the direction of each swap, and bedSleepAwake checks whether
 * candleInHand is active.
 */
using UnityEngine;

public class candlePickingUpSystem : MonoBehaviour
{
    public bool candleIsOnTable = true;
    public GameObject candleInHand;
    public GameObject candleOnTable;

    public InteractableObject candlePlaceHolderInteractionScript;

    public AudioSource tableSource;
    public AudioClip pickUpSound;
    public AudioClip putDownSound;

    void Start()
    {
        
    }

    void Update()
    {
        if (candleIsOnTable)
        {
            if (candlePlaceHolderInteractionScript.hasInteracted)
            {
                candleIsOnTable = false;
                candleInHand.SetActive(true);
                candleOnTable.SetActive(false);
                tableSource.PlayOneShot(pickUpSound);
            }
        }
        else
        {
            if (candlePlaceHolderInteractionScript.hasInteracted)
            {
                candleIsOnTable = true;
                candleInHand.SetActive(false);
                candleOnTable.SetActive(true);
                tableSource.PlayOneShot(putDownSound);
            }
        }
    }
}
