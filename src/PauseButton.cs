/*
 * One click handler is shared by the pause-related buttons, and it picks its action from the
 * GameObject's name after playing a click sound. Pause and Continue only show or hide the pause
 * board and set the pause flag. Quit and Rebegin also clear the flag, reset Time.timeScale to 1
 * and show the loading screen before loading scene index 3 or 4.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{ 
    // Use this for initialization
    void Start ()
    {
        
    }
    
    // Update is called once per frame
    void Update ()
    {

    }

    void OnClick()
    {
        GameObject.Find("/SoundManager").GetComponent<SoundController>().Play_A_Sound(SoundController.m_Click);
        
        // Any other name matches no case, so only the sound plays.
        switch(transform.name)
        {
            case "Pause":
                PauseManager.getInstance().Show(true);
                GameData._PlayerPause = true;
                break;
            case "ContinueButton":

                PauseManager.getInstance().Show(false);
                GameData._PlayerPause = false;
                break;
            case "QuitButton":
                GameData._PlayerPause = false;
                Time.timeScale = 1.0f;
                PauseManager.getInstance().Show(false);
             
                LoadingManager.getInstance().Show(true);
                Application.LoadLevelAsync(3);
                break;
            case "RebeginButton":
                GameData._PlayerPause = false;
                Time.timeScale = 1.0f;
                PauseManager.getInstance().Show(false);
                LoadingManager.getInstance().Show(true);
                Application.LoadLevelAsync(4);
                break;
        }
    }
}
