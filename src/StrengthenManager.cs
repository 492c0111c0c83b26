/*
 * Coordinates the strengthen board as a lazily created singleton. The board registers itself in
 * m_board, items report selection through SetCurrentSeclectItem, and StrengthenButton calls Show
 * and LevelUpStrengthen. LevelUpStrengthen checks and pays for one level from PlayerData, saves,
 * and then reruns OpenNextTechnology and the board labels. OpenNextTechnology decodes an item's
 * child id into one or two list positions to unlock.
 */
using UnityEngine;

public class StrengthenManager 
{
    private static StrengthenManager m_manager;
    public StrengthenBoard m_board;
    public StrengthenItem m_CurrentSeclectStrengthenItem;
    StrengthenButton _strengButton;
    public bool m_HaveOpen = false;
    /// <summary>
    /// Runs on the first getInstance call. It loads the configurations and finds StudyButton by
    /// name, so that object must be active at that moment.
    /// </summary>
    StrengthenManager()
    {
        BuildStrengthConfigurations.getInstance().GetStrengthConfigurations();
        _strengButton = GameObject.Find("StudyButton").GetComponent<StrengthenButton>();
     }
    static public StrengthenManager getInstance()
    {
        if (m_manager == null)
        {
            m_manager = new StrengthenManager();
        }
        return m_manager;
    }

    /// <summary>
    /// With no board registered this only logs. Showing calls Init, which reselects item 0, and
    /// m_LockMap follows the shown state.
    /// </summary>
    public void Show(bool show)
    {
        if (m_board == null)
        {
            Debug.Log("StrengthenBoard is null");
            return;
        }
        m_board.gameObject.SetActive(show);
        if (show)
        {
            m_board.Init();
        }
        UIManager.getInstance().m_LockMap = show;
    }

    /// <summary>
    /// The first selection just marks the item. Later selections unmark the previous item first,
    /// and selecting the same item again unmarks it and then marks it.
    /// </summary>
    public void SetCurrentSeclectItem(StrengthenItem item)
    {
        if (m_CurrentSeclectStrengthenItem != null)
        {
            m_CurrentSeclectStrengthenItem.SetSeclected(false);
            item.SetSeclected(true);
            m_CurrentSeclectStrengthenItem = item;
        }
        else
        {
            m_CurrentSeclectStrengthenItem = item;
            m_CurrentSeclectStrengthenItem.SetSeclected(true);
        }
        m_board.SetSeclectItemData();
    }


    public void LevelUpStrengthen()
    {
        if (m_CurrentSeclectStrengthenItem == null)
        {
            Debug.Log("m_CurrentSeclectStrengthenItem == null");
            return;
        }
        if (PlayerData.getInstance().GetStrengthLevel(m_CurrentSeclectStrengthenItem.m_data.m_StrengthTpye) >= m_CurrentSeclectStrengthenItem.m_data.m_MaxLevel)
        {
            Debug.Log("m_CurrentSeclectStrengthenItem is MaxLevel");
            return;
        }
        int curLevel = PlayerData.getInstance().GetStrengthLevel(m_CurrentSeclectStrengthenItem.m_data.m_StrengthTpye);
        // The cost is indexed by the current level, and only a balance below the cost is refused,
        // so 100 money pays a cost of 100.
        if ((int)m_CurrentSeclectStrengthenItem.m_data.m_CostList[curLevel] > PlayerData.getInstance().m_Money)
        {
            Debug.Log("Money is not enough");
            m_board.showMoneyisNotEnough();
            return;
        }
         int value =(int)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_CARDSLOT)  ;
         Debug.Log(value);
         // For item id 1, levelling is refused while the owned item count is not above the
         // card-slot strength value. With a value of 3, owning 3 is refused and owning 4 passes.
         if (m_CurrentSeclectStrengthenItem.m_data.m_id == 1 && PlayerData.getInstance().m_PlantItemList.Count <= (int)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_CARDSLOT))
         {
             m_board.showCountNotEnough();
             return;
         }

        // The steps run in order: pay, add the level, update the item, save, open children, then
        // relabel.
        PlayerData.getInstance().m_Money -= (int)m_CurrentSeclectStrengthenItem.m_data.m_CostList[curLevel];
        PlayerData.getInstance().AddStrengthLevel(m_CurrentSeclectStrengthenItem.m_data.m_StrengthTpye);       
        m_CurrentSeclectStrengthenItem.LevelUpSuecss();
        PlayerData.getInstance().SaveData();
        OpenNextTechnology(m_CurrentSeclectStrengthenItem);
        m_board.SetSeclectItemData();
    }

    /// <summary>
    /// Works only once the level reaches m_LimtLevelOpen. The child id packs up to two 1-based
    /// positions as decimal digits: 23 unlocks list entries 1 and 2, 4 unlocks only entry 3, and 0
    /// means no children.
    /// </summary>
    public void OpenNextTechnology(StrengthenItem item)
    {
        if (PlayerData.getInstance().GetStrengthLevel(item.m_data.m_StrengthTpye) >= item.m_data.m_LimtLevelOpen)
        {
            int id = item.m_data.m_ChildID;
            if (id > 0)
            {
                int left = id/10;
                int right = id%10;
                if (left > 0)
                {
                    m_board.m_StrengthItemList[left - 1].GetComponent<StrengthenItem>().SetCanLevelUp();
                    m_board.m_StrengthItemList[right - 1].GetComponent<StrengthenItem>().SetCanLevelUp();
                }
                else
                {
                    left = right;
                    m_board.m_StrengthItemList[left - 1].GetComponent<StrengthenItem>().SetCanLevelUp();
                }
                item.SetArrowsActive();
                item.m_openNext = true;
            }             
        }
    }

    /// <summary>
    /// A guide step that selects the first item, advances GuideID and resumes the guide.
    /// </summary>
    public void GuideSeclectCardSlot()
    {
        m_board.m_StrengthItemList[0].GetComponent<StrengthenItem>().OnClick();
        PlayerData.getInstance().m_GuideID++;
        GuideManger.getInstance().ContinueGuide();
    }
    /// <summary>
    /// A guide step that clicks StudyButton in code, subject to its parent-name check. It advances
    /// GuideID without calling ContinueGuide.
    /// </summary>
    public void GuideStudyCardSlot()
    {
        StrengthenButton studyButton = m_board.transform.FindChild("StudyButton").GetComponent<StrengthenButton>();
        studyButton.OnClick();
        PlayerData.getInstance().m_GuideID++;
    }

   
}
