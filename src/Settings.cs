/*
 * Escape toggles a pause menu: opening it freezes time, frees and shows the cursor, mutes the
 * listed audio listeners and hides the in-game cursor object, and pressing Escape again undoes
 * each step.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
    public GameObject settingsCanvas;
    public GameObject gameCursor;
    public AudioListener[] playerListeners;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Whether the canvas is active picks the branch, so the else-if only closes a menu that is
        // already open.
        if(Input.GetKeyDown(KeyCode.Escape) && settingsCanvas.activeInHierarchy == false) 
        {
            // With timeScale 0, Time.deltaTime is 0, so look and movement scaled by deltaTime
            // stop.
            Time.timeScale = 0f;
            settingsCanvas.SetActive(true);
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            for (int i = 0; i < playerListeners.Length; i++) 
            {
                playerListeners[i].enabled = false;
            }
            gameCursor.SetActive(false);
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            Time.timeScale = 1f;
            settingsCanvas.SetActive(false);
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
            for (int i = 0; i < playerListeners.Length; i++)
            {
                playerListeners[i].enabled = true;
            }
            gameCursor.SetActive(true);
        }
    }

    public void quitGame()
    {
        Application.Quit();
    }
}
