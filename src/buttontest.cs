using UnityEngine;

/// <summary>
/// Test button that only writes to the log.
/// </summary>
public class buttontest : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Debug.Log("bbbbb");
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        Debug.Log("12345");
    }
}
