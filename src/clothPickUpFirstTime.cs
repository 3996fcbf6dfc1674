/*
 * Swaps the cloth on the table for the cloth in hand once the player has interacted with it, and
 * plays a rustle. One frame later it makes the table cloth non-interactable. Hiding the table
 * cloth makes the activeInHierarchy check fail afterwards, so the swap runs once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class clothPickUpFirstTime : MonoBehaviour
{
    public InteractableObject clothInteractionScript;
    public objectID clothOnTableID;
    public GameObject clothOnTable;
    public GameObject clothInHand;
    public bool clothIsInHand;

    //sound stuff
    public AudioSource sfxSource;
    public AudioClip clothRustle;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (clothInteractionScript.hasInteracted == true && clothOnTable.activeInHierarchy == true){
            clothOnTable.SetActive(false);
            clothInHand.SetActive(true);
            clothIsInHand = true;
            sfxSource.PlayOneShot(clothRustle);
            StartCoroutine("setInteractableToFalse");
            
        }
    }
    IEnumerator setInteractableToFalse(){
        // Interactable is cleared only after the current frame has finished.
        yield return new WaitForEndOfFrame();
        clothOnTableID.Interactable = false;
    }
}
