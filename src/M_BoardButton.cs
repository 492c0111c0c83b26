/*
 * Dispatches main menu button clicks to the matching manager by the clicked GameObject's name.
 * Entries that need the server start NetTool.TestConnection as a coroutine, passing the manager's
 * Show method for success and the network error screen for failure. UIManager.m_nettesting guards
 * them, so a second click does not start another test while the flag is set. A click sound plays
 * after every click, including names that match no case.
 */
using UnityEngine;
using System;

public class M_BoardButton : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick() {
        switch(this.transform.name) 
        {
            case "IntoStrengthButton":
                StrengthenManager.getInstance().Show(true);
                break;
            case "IntoShopButton":
                ShopManager.getInstance().Show(true);
                break;
            case "IntoNoticeButton":
                if (!UIManager.getInstance().m_nettesting)
                {
                    UIManager.getInstance().m_nettesting = true;
                    NetTool noticeTool = new NetTool();
                    StartCoroutine(noticeTool.TestConnection(NoticeManager.getInstance().Show, NetErrorManager.getInstance().Show));
                }
                break;
            case "IntoSignRewardButton":
                if (!UIManager.getInstance().m_nettesting)
                {
                    UIManager.getInstance().m_nettesting = true;
                    NetTool rewardTool = new NetTool();
                    StartCoroutine(rewardTool.TestConnection(LoginRewardManager.getInstance().Show, NetErrorManager.getInstance().Show));
                }
                break;
            case "IntoSetGame":
                SetGameManager.getInstance().Show(true);
                break;
            case "IntoHelp":
                ReminderManager.getInstance().Show(true);
                ReminderManager.getInstance().OpenReminderByType(REMINDER_TYPE.REMINDER_TYPE_HELP);
                break;
            case "ReturnButton":
                LoadingManager.getInstance().Show(true);
                // Scene build index 2 is loaded asynchronously, with the loading screen shown
                // first.
                Application.LoadLevelAsync(2);
                break;
            case "IntoNewPlayerCardButton":
                NewPlayerCardManager.getInstance().Show(true);
                break;
            case "IntoGambleButton":
                if (!UIManager.getInstance().m_nettesting)
                {
                    SoundController musicManager=GameObject.Find("SoundManager").GetComponent<SoundController>();
                    // Music stops and the map is locked before the test starts, so the map stays
                    // locked while the connection result is pending.
                    musicManager.Stop_Music();
                    
                    UIManager.getInstance().m_nettesting = true;
                    NetTool gambleTool = new NetTool();
                    UIManager.getInstance().m_LockMap = true;
                    StartCoroutine(gambleTool.TestConnection(GambleManager.getInstance().ShowChooseMod, NetErrorManager.getInstance().Show));
                }
                break;
        }
        // The leading slash limits the search to a root-level object named SoundManager.
        SoundController soundManager = GameObject.Find("/SoundManager").GetComponent<SoundController>();
        soundManager.Play_A_Sound(SoundController.m_Click);
    }

    private void ShowNotice(bool connected)
    {
        NoticeManager.getInstance().Show(true);
    }

}
