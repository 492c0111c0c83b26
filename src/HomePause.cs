using UnityEngine;

public class HomePause : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Marks the game paused on Home without showing any panel.
		if(Input.GetKeyUp (KeyCode.Home))
		{
			GameData._PlayerPause = true;
		}
	}
}
