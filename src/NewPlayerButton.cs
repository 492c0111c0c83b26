/*
 * Dispatches clicks by the button's own object name. "CloseButton" hides the panel,
 * "GetRewardButton" submits the code, and "OKButton" hides the result board and then the panel;
 * other names do nothing.
 */
using UnityEngine;

public class NewPlayerButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    void OnClick()
    {
        if (transform.name == "CloseButton")
        {
            NewPlayerCardManager.getInstance().Show(false);
        }
        else if (transform.name == "GetRewardButton")
        {
            NewPlayerCardManager.getInstance().GetNewCardReward();
        }
        else if (transform.name == "OKButton")
        {
            NewPlayerCardManager.getInstance().m_board.m_ResultBoard.SetActive(false);
            NewPlayerCardManager.getInstance().Show(false);
        }
    }
}
