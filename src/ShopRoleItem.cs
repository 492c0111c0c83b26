/*
 * Shows one role entry of type "Fighters" in the shop and handles buying it. ReFresh stores a
 * GoodsData and calls _refresh. _refresh first resets every label and panel through Init, then
 * enables the panel for the item's unlock condition, and last marks the item as bought or locked
 * from PlayerData. BuySelf acts on the _IsLock value from the most recent refresh. A locked item
 * opens ShopManager's condition dialog with text built by SetBuyConditionNotEnoughLable. An
 * unlocked item is paid for in diamonds or gold, added to PlayerData's owned list, saved and
 * redrawn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShopRoleItem : ShopItemBase {
    private tk2dTextMesh _CostGoldLabel;
    private tk2dTextMesh _ChipNumLabel;
    private tk2dTextMesh _LevelLabel;
    private tk2dTextMesh _LevelUpLabel;
    private tk2dTextMesh _CostDiamondsLabel;
    private tk2dTextMesh _StarLabel;
    private GameObject _MustDiamondBuyObj;
    private GameObject _NormalBuyObj;
    private GameObject _ChipConditionObj;
    private GameObject _LevelConditionObj;
    private GameObject _LevelUpConditionObj;
    private GameObject _StarConditionObj;
    private GameObject _LockObj;
    private GameObject _BuyButtonObj;
    private GameObject _BuyedObj;
    /// <summary>
    /// Written by _refresh: false when the item is already owned, otherwise taken from
    /// PlayerData.CheckRoleShopItemIsLock. If _refresh returns early, it keeps its previous value.
    /// </summary>
    private bool _IsLock;
    /// <summary>
    /// These three strings are filled by SetBuyConditionNotEnoughLable right before BuySelf passes
    /// them to ShopManager.ShowBuyConditionNotEnough.
    /// </summary>
    string _tittle = string.Empty;
    string _tips = string.Empty;
    string _Diamondscost = string.Empty;
    /// <summary>
    /// Set to true for three seconds by LockBuyCD. While it is set, BuySelf on a locked item
    /// returns without opening the dialog.
    /// </summary>
    public bool _BuyLockCD = false;
    /// <summary>
    /// Caches child objects by hierarchy path, and the paths must match the prefab. If FindChild
    /// finds no child, the chained GetComponent or .gameObject call throws. Condition1 holds chips,
    /// Condition2 stars, Condition3 level and Condition4 level-up.
    /// </summary>
    void Awake()
    {
        _ItemNameLabel = transform.FindChild("ItemName").GetComponent<tk2dTextMesh>();
        _ItemTipsLabel = transform.FindChild("ItemTips").GetComponent<tk2dTextMesh>();
        _ItemIconSpr = transform.FindChild("ItemIcon").GetComponent<tk2dSprite>();
        _CostGoldLabel = transform.FindChild("NormalBuy/GoldCostLabel").GetComponent<tk2dTextMesh>();
        _ChipNumLabel = transform.FindChild("NormalBuy/Condition1/Conditon1Num").GetComponent<tk2dTextMesh>();
        _LevelLabel = transform.FindChild("NormalBuy/Condition3/Conditon3Num").GetComponent<tk2dTextMesh>();
        _LevelUpLabel = transform.FindChild("NormalBuy/Condition4/Conditon4Num").GetComponent<tk2dTextMesh>();
        _CostDiamondsLabel = transform.FindChild("MustDiamondBuy/DiamondCostLabel").GetComponent<tk2dTextMesh>();
        _StarLabel = transform.FindChild("NormalBuy/Condition2/Conditon2Num").GetComponent<tk2dTextMesh>();
        _MustDiamondBuyObj = transform.FindChild("MustDiamondBuy").gameObject;
        _NormalBuyObj = transform.FindChild("NormalBuy").gameObject;
        _ChipConditionObj = transform.FindChild("NormalBuy/Condition1").gameObject;
        _LevelConditionObj = transform.FindChild("NormalBuy/Condition3").gameObject;
        _LevelUpConditionObj = transform.FindChild("NormalBuy/Condition4").gameObject;
        _StarConditionObj = transform.FindChild("NormalBuy/Condition2").gameObject;
        _BuyButtonObj = transform.FindChild("BugButton").gameObject;
        _BuyedObj = transform.FindChild("Buyed").gameObject;
        _LockObj = transform.FindChild("Lock").gameObject;
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Stores the goods record that the parameterless ReFresh and BuySelf read later, then redraws.
    /// </summary>
    override public void ReFresh(GoodsData itemdata)
    {
        m_data = itemdata;
        _refresh();
    }

    /// <summary>
    /// Redraws from the m_data already stored, without replacing it.
    /// </summary>
    public void ReFresh()
    {
        _refresh();
    }

    void _refresh()
    {
        // Goods of any other type leave the view exactly as it was.
        if (m_data.GoodsType != "Fighters")
        {
            Debug.Log(string.Empty);
            return;
        }
        // The reset runs first so that a panel left over from an earlier condition type does not
        // stay visible.
        Init();
        _ItemIconSpr.SetSprite(m_data.PrefabName);
        _CostGoldLabel.text = m_data.Golds.ToString();
        // Only one condition group is turned on. The chip, star, level and level-up cases also
        // show the NormalBuy group, while MUSTDIAMOND shows only the diamond group.
        switch (m_data.ConditionType)
        {
            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_NONE:
                {
                    Debug.Log("ConditionType == NONE");
                    // This returns before the bought and lock checks. The item keeps Init's
                    // defaults (buy button on, lock and bought markers off), and the name and tips
                    // labels are not updated.
                    return;
                }
            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_CHIPS:
                {
                    _ChipConditionObj.SetActive(true);
                    _NormalBuyObj.SetActive(true);
                    _ChipConditionObj.SetActive(true);
                    // The owned count stays 0 when the chip id has no entry. The label reads
                    // owned/required, so 3 owned chips of 10 needed gives "3/10".
                    int ownedChips = 0;
                    if (PlayerData.getInstance().m_PlantChipsItemDic.ContainsKey(m_data.ChipID))
                    {
                        ownedChips = PlayerData.getInstance().m_PlantChipsItemDic[m_data.ChipID];
                    }
                    _ChipNumLabel.text = ownedChips.ToString() + "/" + m_data.ChipCount.ToString();
                    break;
                }
            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_STAR:
                {
                    _StarConditionObj.SetActive(true);
                    _NormalBuyObj.SetActive(true);
                    _StarConditionObj.SetActive(true);
                    _StarLabel.text = m_data.StarCount.ToString();
                    break;
                }
            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_LEVEL:
                {
                    _LevelConditionObj.SetActive(true);
                    _NormalBuyObj.SetActive(true);
                    _LevelConditionObj.SetActive(true);
                    _LevelLabel.text = m_data.LevelName.ToString();
                    break;
                }
            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_LEVELUP:
                {
                    _LevelUpConditionObj.SetActive(true);
                    _NormalBuyObj.SetActive(true);
                    _LevelUpConditionObj.SetActive(true);
                    _LevelUpLabel.text = m_data.NeedLevelUp.ToString();
                    break;
                }
            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_MUSTDIAMOND:
                {
                    _MustDiamondBuyObj.SetActive(true);
                    _CostDiamondsLabel.text = m_data.Diamonds.ToString();
                    break;
                }
        }
        // Ownership overrides the lock: the buy button is hidden and the bought marker is shown.
        if (CheckIsBuyed() == true)
        {
            _IsLock = false;
            _BuyButtonObj.SetActive(false);
            _BuyedObj.SetActive(true);
        }
        else
        {
            _IsLock = PlayerData.getInstance().CheckRoleShopItemIsLock(m_data);
        }
        // The lock overlay shows only for items that are not owned and that PlayerData reports as
        // locked.
        _LockObj.SetActive(_IsLock);
        _ItemNameLabel.text = m_data.Name;
        _ItemTipsLabel.text = m_data.Tips;
    }

    public override void CheckIsLock()
    {
        base.CheckIsLock();
    }

    override public void BuySelf()
    {
        if (m_data.GoodsType != "Fighters")
        {
            Debug.Log("GoodsType != Fighters");
            return;
        }
        // An item that is already owned does nothing, and base.BuySelf is skipped as well.
        if (PlayerData.getInstance().m_PlantItemList.Contains(m_data.ID))
        {
            Debug.Log("plant have");
            return;
        }
        // With a network connection and a guid still at "0", this passes BuySelf as the delegate
        // to GetPlayerGuid and stops. With no connection, the purchase goes on without a guid.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (PlayerData.getInstance().m_Guid == "0")
            {
                PlayerData.getInstance().GetPlayerGuid(new GetIDSucFuc(BuySelf));
                return;
            }
        }
        // The selection is recorded before the lock check, so it is set even when the purchase
        // fails below.
        ShopManager.getInstance().m_CurrentSeclectRoleItem = this;
        // A locked item cannot be bought with gold or diamonds here. Instead, the condition dialog
        // is shown unless the cooldown is active.
        if (_IsLock == true)
        {
            if (_BuyLockCD == true)
            {
                Debug.Log("Toooooooo  fast");
                return;
            }
            Debug.Log("Plase use Diamonds unlock");
            SetBuyConditionNotEnoughLable();
            ShopManager.getInstance().ShowBuyConditionNotEnough(true, _tittle, _tips, _Diamondscost);
        }
        else
        {
            if (m_data.ConditionType == ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_MUSTDIAMOND)
            {
                // The check uses >=, so an exact balance is enough: 50 diamonds buys a 50-diamond
                // item and leaves 0.
                if (PlayerData.getInstance().m_Diamond >= m_data.Diamonds)
                {
                    ShopManager.getInstance().m_board.ShowSuc();
                    PlayerData.getInstance().m_GuideID = 99;
                    PlayerData.getInstance().SaveGuide();
                    // The steps run as deduct, mark owned, persist, then redraw. _refresh then
                    // finds the id in m_PlantItemList and shows the item as bought.
                    PlayerData.getInstance().m_Diamond -= m_data.Diamonds;
                    PlayerData.getInstance().m_PlantItemList.Add(m_data.ID);
                    PlayerData.getInstance().SavePossession();
                    LogMananger.getInstance().AddConsumeLog(m_data.ID,0);
                    _refresh();
                    // Starts the three-second cooldown that the locked branch checks.
                    LockBuyCD();
                }
                else
                {
                    ShopManager.getInstance().m_board.m_DiamondNotEnough.SetActive(true);
                }
            }
            else
            {
                // Same steps as the diamond branch, except that SaveGuide and LockBuyCD are not
                // called and the consume log records the gold price instead of 0.
                if (PlayerData.getInstance().m_Money >= m_data.Golds)
                {
                    ShopManager.getInstance().m_board.ShowSuc();
                    PlayerData.getInstance().m_GuideID = 99;
                    PlayerData.getInstance().m_Money -= m_data.Golds;
                    PlayerData.getInstance().m_PlantItemList.Add(m_data.ID);
                    LogMananger.getInstance().AddConsumeLog(m_data.ID,m_data.Golds);
                    PlayerData.getInstance().SavePossession();
                    _refresh();
                }
                else
                {
                    ShopManager.getInstance().m_board.m_GoldNotEnough.SetActive(true);
                    Debug.Log("Gold not enough");
                }
            }
        }
        // The base hook runs after every path that got past the three early returns, including the
        // locked dialog and the not-enough-currency cases.
        base.BuySelf();
    }

    public void BuyRoleItemCallback(string json)
    {
        if (NetBase.CheckError(json))
        {
            return;
        }
    }

    /// <summary>
    /// Returns when NetBase.CheckError reports an error. Otherwise it applies the same success
    /// updates as the diamond branch of BuySelf, without the consume log or the cooldown.
    /// </summary>
    public void BuyRoleItemUseDCallback(string json)
    {
        if (NetBase.CheckError(json))
        {
            return;
        }
        ShopManager.getInstance().m_board.ShowSuc();
        PlayerData.getInstance().m_GuideID = 99;
        PlayerData.getInstance().SaveGuide();
        Dictionary<string, object> root = NetBase.ExcuteObj(json);
        PlayerData.getInstance().m_Diamond -= m_data.Diamonds;
        PlayerData.getInstance().m_PlantItemList.Add(m_data.ID);
        PlayerData.getInstance().SavePossession();
        _refresh();
    }

    /// <summary>
    /// Sets the baseline state: cost and condition labels are empty, every condition group is
    /// hidden, the buy button is shown, and the lock and bought markers are hidden. _refresh then
    /// enables only what applies.
    /// </summary>
    void Init()
    {
        _CostGoldLabel.text = string.Empty;
        _ChipNumLabel.text = string.Empty;
        _LevelLabel.text = string.Empty;
        _LevelUpLabel.text = string.Empty;
        _CostDiamondsLabel.text = string.Empty;
        _MustDiamondBuyObj.SetActive(false);
        _NormalBuyObj.SetActive(false);
        _ChipConditionObj.SetActive(false);
        _LevelConditionObj.SetActive(false);
        _LevelUpConditionObj.SetActive(false);
        _StarConditionObj.SetActive(false);
        _LockObj.SetActive(false);
        _BuyButtonObj.SetActive(true);
        _BuyedObj.SetActive(false);
    }

    /// <summary>
    /// Picks the localized title and intro keys by condition type. For NONE or MUSTDIAMOND no case
    /// matches, so _tittle and _tips keep whatever they held before, which starts as empty.
    /// </summary>
    void SetBuyConditionNotEnoughLable()
    {
        switch (m_data.ConditionType)
        {
            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_CHIPS:
                _tittle = UiProperties.GetDict("Shop_tips_01_name");
                _tips = UiProperties.GetDict("Shop_tips_01_intro");
                break;
            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_STAR:
                _tittle = UiProperties.GetDict("Shop_tips_02_name");
                _tips = UiProperties.GetDict("Shop_tips_02_intro");
                break;
            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_LEVEL:
                _tittle = UiProperties.GetDict("Shop_tips_03_name");
                _tips = UiProperties.GetDict("Shop_tips_03_intro");
                break;
            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_LEVELUP:
                _tittle = UiProperties.GetDict("Shop_tips_04_name");
                _tips = UiProperties.GetDict("Shop_tips_04_intro");
                break;
        }
        // The cost text always comes from the diamond price plus a fixed suffix, so Diamonds 30
        // gives "30" followed by that suffix.
        _Diamondscost = m_data.Diamonds.ToString() + "补全";
    }
    /// <summary>
    /// A linear scan of the owned ids. It is the same test BuySelf makes with List.Contains.
    /// </summary>
    bool CheckIsBuyed()
    {
        foreach (int i in PlayerData.getInstance().m_PlantItemList)
        {
            if (m_data.ID == i)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Invoke finds _LockBuyCD by its string name, so renaming that method stops the reset. Each
    /// call schedules its own reset after 3 seconds.
    /// </summary>
    public void LockBuyCD()
    {
        _BuyLockCD = true;
        Invoke("_LockBuyCD", 3);
    }


    public void _LockBuyCD()
    {
        _BuyLockCD = false;
    }

}
