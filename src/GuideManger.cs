/*
 * Lazily created singleton that picks the tutorial panel to show from PlayerData.m_GuideID,
 * working through the GuideBoard registered in m_board. ContinueGuide hides every panel and maps
 * the id to a step: ids below 14 are in-fight steps shown directly, and 14 to 21 are menu steps
 * shown at the id minus 14 with a delayed map lock. Id 22 is a skill step shown only in the fight
 * state when the player has enough diamonds, and 23 or more shows nothing. ShowGuide pauses the
 * player and CloseAllGuide unpauses it.
 */
using UnityEngine;

public class GuideManger
{
    static GuideManger m_manager;
    public GuideBoard m_board;
    /// <summary>
    /// Set by CheckGuideSix and used up by GuideBoard._waitContinueGuide to drop one delayed
    /// continuation.
    /// </summary>
    public bool m_Jump;
    public bool m_SkillJump;
    GuideManger()
    {

    }

    public static GuideManger getInstance()
    {
        if (m_manager == null)
        {
             m_manager = new GuideManger();
        }
        return m_manager;
    }


    public void ShowGuide(int id)
    {

        if (m_board == null)
        {
            Debug.Log("ShowGuide = null");
            return;
        }


        foreach (GameObject guideObj in m_board.m_GuideObjList)
        {
            guideObj.SetActive(false);
        }
        m_board.ShowGuidObj(id);
        // Play stays paused while a panel is up, until CloseAllGuide clears the flag.
        GameData._PlayerPause = true;
    }

    public void ContinueGuide()
    {
        // With the guide option off, nothing is hidden or shown.
        if(!UiProperties.OpenGuide)
        {
            return ;
        }
       
        if (m_board.m_Guide10EX != null)
        {
            m_board.m_Guide10EX.SetActive(false);
        }
        foreach (GameObject guideObj in m_board.m_GuideObjList)
        {
            guideObj.SetActive(false);
        }
      
        if (PlayerData.getInstance().m_GuideID < 14)//教学模式进行中
        {
            ShowGuide(PlayerData.getInstance().m_GuideID);
        }
        else if (PlayerData.getInstance().m_GuideID >= 14 && PlayerData.getInstance().m_GuideID <= 21)//商店等新手部分
        {
            // The map lock is applied 0.6 s later through GuideBoard._invokLock.
            m_board.waitLockMap(0.6f);
            // ShowGuide receives an id already below 14, so ShowGuidObj does not shift it again;
            // for example, id 17 shows list entry 3.
            ShowGuide(PlayerData.getInstance().m_GuideID - 14);
            if (PlayerData.getInstance().m_GuideID == 20)
            {
                // The map hand pointer appears only on step 20 and is hidden on the other
                // shop-stage steps.
                m_board.m_MapGuideHand.SetActive(true);
            }
            else
            {
                m_board.m_MapGuideHand.SetActive(false);
            }
        }
        else if (PlayerData.getInstance().m_GuideID > 21 && PlayerData.getInstance().m_GuideID <= 22)//技能引导
        {

            if (UIManager.getInstance().m_CurrentUiState == GameUiState.GameUiState_FIGHTE)
            {
                // When the player's diamonds cover the price of special shop entry 4, the skill
                // panel (list entry 14) is shown; otherwise the skill step is skipped by saving id
                // 23.
                if (PlayerData.getInstance().m_Diamond >= StoreData.m_SpecialShopDataList[4].Diamons)
                {
                    m_board.m_GuideObjList[14].SetActive(true);
                    m_board.m_GuideObjList[14].GetComponent<GuideObjItem>().Init();
                }
                else
                {
                    PlayerData.getInstance().m_GuideID = 23;
                    PlayerData.getInstance().SaveGuide();
                }
               
            }
        }
        else if (PlayerData.getInstance().m_GuideID >= 23)
        {
            return;
        }

    }

    public void CloseAllGuide()
    {
        
        GameData._PlayerPause = false;
        m_board.CloseGuide();
    }

    public void CheckGuideSix()
    {
        // Advancing the id here and setting m_Jump makes the 8.5 s continuation scheduled by
        // F_LeftManager.GuidLeftPutPlant return without showing anything.
        if (PlayerData.getInstance().m_GuideID == 6)
        {
            PlayerData.getInstance().m_GuideID++;
            getInstance().m_Jump = true;
        }
    }

}
