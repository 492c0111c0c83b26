using UnityEngine;

public class LevelButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        // The loading board is shown before the async load, so the map is locked during the
        // switch.
        LoadingManager.getInstance().Show(true);
        Application.LoadLevelAsync(2);
    }
}
