using UnityEngine;

public class CreatePlayerButton : MonoBehaviour {

    public tk2dTextMesh m_input;

    public tk2dSprite m_backbg;

    BoxCollider _boxcollider;
	// Use this for initialization
	void Start () {
        if (m_backbg != null)
        {
            m_backbg.color = Color.clear;
        }
        // The OK button starts disabled.
        if (transform.name == "OKButton")
        {
            _boxcollider = transform.GetComponent<BoxCollider>();
            _boxcollider.enabled = false;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // The OK button is clickable and shown once a name is entered, and hidden while the name
        // field is empty.
        if (transform.name == "OKButton")
        { 
            if(m_input.text != string.Empty)
            {
                m_backbg.color = Color.white;
                _boxcollider.enabled = true;
            }
            else
            {
                m_backbg.color = Color.clear;
                _boxcollider.enabled = false;
            }
        }
	}

    void OnClick()
    {
        if (transform.name == "CloseButton")
        {
            CreatePlayerManager.getInstance().Show(false);
        }
        else if (transform.name == "OKButton")
        {
            // Copies the chosen name and icon before closing the board.
            CreatePlayerManager.getInstance().SetDataToPlayerData();

            CreatePlayerManager.getInstance().Show(false);
        }
    }
}
