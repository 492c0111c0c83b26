using UnityEngine;

public class BuySucBoard : MonoBehaviour 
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
        // Deactivates the whole panel object, so it stays hidden until something calls
        // SetActive(true).
        this.gameObject.SetActive(false);
    }
}
