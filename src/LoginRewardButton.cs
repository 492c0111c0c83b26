using UnityEngine;

public class LoginRewardButton : MonoBehaviour
{
    public tk2dSprite m_bg;
    public tk2dTextMesh m_label;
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
        // Both buttons only close the board. The reward itself is granted in GetLoginReward when
        // the board opens.
        if (this.transform.name == "GetRewardButton")
        {
            LoginRewardManager.getInstance().Show(false);
        }
        else if(this.transform.name == "CloseButton")
        {
            LoginRewardManager.getInstance().Show(false);
        }
    }
}
