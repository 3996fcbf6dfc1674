/*
 * Keeps the game paused behind the main menu: Start sets Time.timeScale to 0, and StartTheGame
 * restores it to 1, hides the menu, and enables the crosshair, mouse look and settings scripts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public GameObject menuUI;
    public UnityEngine.UI.Image cursor;
    public MouseLook lookScript;
    public Settings settingsScript;

    public bool STARTGAME;
    public bool alreadyStartedGame;
    void Start()
    {
        Time.timeScale = 0;
    }

    void Update()
    {
        // alreadyStartedGame makes a set STARTGAME flag start the game only once, even though the
        // flag stays true.
        if(STARTGAME && !alreadyStartedGame)
        {
            StartTheGame();
            alreadyStartedGame = true;
        }
    }

    public void StartTheGame()
    {
        Time.timeScale = 1;
        menuUI.SetActive(false);
        cursor.gameObject.SetActive(true);
        lookScript.enabled = true;
        settingsScript.enabled = true;
    }

    public void QuitTheGame()
    {
        Application.Quit();
    }
}
