/*
 * Opens the letter on each interaction. It shows the letter UI, stops movement and mouse look,
 * hides the crosshair, frees and shows the system cursor so the UI can be clicked, and plays the
 * paper sound. closeLetterTextButton reverses these steps.
 */
using UnityEngine;

public class letterRead : MonoBehaviour
{
    public PlayerMovement movementScript;
    public MouseLook lookScript;
    public UnityEngine.UI.Image cursor;
    public GameObject letterUiGroup;
    public InteractableObject letterInteractionScript;
    public AudioSource letterPaperSoundSource;
    void Start()
    {
        
    }

    void Update()
    {
        if(letterInteractionScript.hasInteracted) 
        {
            letterUiGroup.SetActive(true);
            movementScript.enabled = false;
            lookScript.enabled = false;
            cursor.enabled = false;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            letterPaperSoundSource.Play();
        }
    }
}
