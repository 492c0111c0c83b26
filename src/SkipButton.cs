using UnityEngine;

public class SkipButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Shows the loading screen before the async load of the scene at build index 2 starts.
    /// </summary>
    void OnClick()
    {
        LoadingManager.getInstance().Show(true);
        Application.LoadLevelAsync(2);
    }
}
