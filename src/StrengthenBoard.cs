/*
 * Holds the strengthen upgrades. In Awake it registers itself with the StrengthenManager singleton
 * and hides itself, and StrengthenManager.Show later activates it and calls Init. Init refreshes
 * each item from the matching StrengthData entry and clicks the first item. SetSeclectItemData
 * fills the level, description and cost labels for the item the manager has selected.
 */
using UnityEngine;
using System.Collections.Generic;

public class StrengthenBoard : MonoBehaviour 
{
    /// <summary>
    /// Indexed in step with StrengthData.m_StrengthList. Items' parent and child ids are 1-based
    /// positions in this list.
    /// </summary>
    public List<GameObject> m_StrengthItemList;
    private tk2dTextMesh _TipsLabel;
    private tk2dTextMesh _CostLabel;
    private tk2dTextMesh _LevelLabel;
    public GameObject m_MoneyNotEnough;
    public GameObject m_CountNotEnough;
    
	/// <summary>
	/// Deactivating here means OnEnable clears the three labels each time the board is shown again.
	/// </summary>
	void Awake()
    {
        StrengthenManager.getInstance().m_board = this;
        _TipsLabel = transform.FindChild("tips/tipsLabel").GetComponent<tk2dTextMesh>();
        _CostLabel = transform.FindChild("tips/CostLabel").GetComponent<tk2dTextMesh>();
        _LevelLabel = transform.FindChild("CurrentLevelLabel").GetComponent<tk2dTextMesh>();
        gameObject.SetActive(false);
        m_MoneyNotEnough.SetActive(false);
        m_CountNotEnough.SetActive(false);
    }

    void OnEnable()
    {
        _TipsLabel.text = string.Empty;
        _CostLabel.text = string.Empty;
        _LevelLabel.text = string.Empty;
    }

	void Start () 
	{
	}
    
    public void CheckHaveOpen()
    {
       
    }
	
	// Update is called once per frame
	void Update () 
	{
	}

    /// <summary>
    /// Needs at least one item, and no more items than StrengthData.m_StrengthList has. Clicking
    /// item 0 selects it and fills the labels.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < m_StrengthItemList.Count; i++)
        {
            int level = PlayerData.getInstance().GetStrengthLevel(StrengthData.m_StrengthList[i].m_StrengthTpye);
            m_StrengthItemList[i].GetComponent<StrengthenItem>().ReFresh(StrengthData.m_StrengthList[i], level);
        }
        m_StrengthItemList[0].GetComponent<StrengthenItem>().OnClick();
    }

    public void SetSeclectItemData()
    {
        int level = PlayerData.getInstance().GetStrengthLevel(StrengthenManager.getInstance().m_CurrentSeclectStrengthenItem.m_data.m_StrengthTpye);
        _LevelLabel.text = "当前等级:" + level.ToString() + "/" + StrengthenManager.getInstance().m_CurrentSeclectStrengthenItem.m_data.m_MaxLevel.ToString();
        // The description and cost lists are indexed by the current level, so at level 2 both come
        // from entry 2.
        _TipsLabel.text = (string)StrengthenManager.getInstance().m_CurrentSeclectStrengthenItem.m_data.m_DescriptionList[level];
        _CostLabel.text = StrengthenManager.getInstance().m_CurrentSeclectStrengthenItem.m_data.m_CostList[level].ToString();
    }

    public void showMoneyisNotEnough()
    {
        m_MoneyNotEnough.SetActive(true);
    }
    public void showCountNotEnough()
    {
        m_CountNotEnough.SetActive(true);
    }

}
