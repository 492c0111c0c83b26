/*
 * Handles clicks for the strengthen panel's buttons by branching on the GameObject's own name.
 * "ClostButton" hides the panel through StrengthenManager, and "StudyButton" levels up the
 * selected item. Only StudyButton caches its undo sprite. SetState turns that sprite and the
 * collider on or off together.
 */
using UnityEngine;

public class StrengthenButton : MonoBehaviour 
{
    private tk2dSprite _unDospr;
	// Use this for initialization
	void Awake ()
    {
        if (transform.name == "StudyButton")
        {
            _unDospr = transform.FindChild("UndoSprite").GetComponent<tk2dSprite>();
        }
	}
    void Start () 
	{
    } 
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    public void OnClick()
    {
        // Clicks are ignored unless the button is a direct child of StrengthenBoard.
        if (transform.parent.name != "StrengthenBoard")
        {
            return;
        }
        SoundController soundManager = GameObject.Find("/SoundManager").GetComponent<SoundController>();
        soundManager.Play_A_Sound(SoundController.m_Click);
        if (transform.name == "ClostButton")
        {
            StrengthenManager.getInstance().Show(false);
            return;
        }
        if (transform.name == "StudyButton")
        {
            StrengthenManager.getInstance().LevelUpStrengthen();
            return;
        }
    }

    public void SetState(bool isActive)
    {
        if (transform.name != "StudyButton")
        {
            return;
        }
        _unDospr.gameObject.SetActive(!isActive);
        gameObject.GetComponent<BoxCollider>().enabled = isActive;
    }
}
