/*
 * Handles clicks on the title buttons by their object name. Only "LevelGameButton" acts, showing
 * the loading screen and loading scene index 3 asynchronously; every click plays the click sound.
 */
using UnityEngine;

public class BeginGameButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick() {
        switch (gameObject.name)
        {
            case "LevelGameButton":
                LoadingManager.getInstance().Show(true);
                Application.LoadLevelAsync(3);
                break;
            case "InfiniteGameButton":
                break;
            case "IntoSetGame":
                break;
        }
        SoundController soundmanager = GameObject.Find("/SoundManager").GetComponent<SoundController>(); 
        soundmanager.Play_A_Sound(SoundController.m_Click);
    }
}
