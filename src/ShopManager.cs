/*
 * Lazily created singleton that drives the shop board registered by ShopBoard.Awake. Show opens or
 * closes the board, pausing the player and locking the map while open; OpenShop switches between
 * the gold, diamond and role panels and remembers the open one in _CurShopType so a repeated
 * request does nothing. BuyConditionRoleItem buys the selected role item with diamonds, or shows
 * the diamond shortage popup.
 */
using UnityEngine;

public class ShopManager 
{
    private static ShopManager m_manager = null;

    public ShopBoard m_board;

    private SHOPTYPE _CurShopType;

    public ShopRoleItem m_CurrentSeclectRoleItem;
    public bool m_HaveCanBuy = false;
    public bool m_BuyLock = false;

    public ShopManager() 
    {
       
    }

    /// <summary>
    /// Creates the instance on first call; as a plain class it is not tied to any scene object.
    /// </summary>
    public static ShopManager getInstance()
    {
        if (m_manager == null)
        {
            m_manager = new ShopManager();
            
        }
        return m_manager;
    }
    public void Show(bool show)
    {
        if (m_board==null)
        {
            Debug.Log("m_board is null");
            return;
        }
        m_board.gameObject.SetActive(show);

        if (show)
        {
            // Init runs on every open but builds the lists only while the gold list is empty.
            m_board.Init();
            m_board.m_GoldShopOBJ.SetActive(false);
            m_board.m_DiamondShopOBJ.SetActive(false);
            m_board.m_RoleShopOBJ.SetActive(false);
            // The panels were all hidden, so no shop is open: OpenShop shows the role shop again.
            _CurShopType = SHOPTYPE.NONE;
            OpenShop(SHOPTYPE.ROLESHOP);
        }
        else
        {
            _CurShopType = SHOPTYPE.NONE;
        }
        GameData._PlayerPause = show;
        UIManager.getInstance().m_LockMap = show;
    }

    public void OpenShop(SHOPTYPE type)
    {
        // Pause is set before the null check, so it stays on even when the board is missing.
        GameData._PlayerPause = true;
        if (m_board == null)
        {
            Debug.Log("m_board is null");
            return;
        }

        if (!m_board.gameObject.activeSelf)
        {
            m_board.gameObject.SetActive(true);
        }
        // Asking for the tab already shown returns here without refreshing it; Show resets
        // _CurShopType to NONE so each reopening does switch.
        if (type == _CurShopType)
        {
            return;
        }
        _CurShopType = type;
        m_board.m_GoldShopOBJ.SetActive(false);
        m_board.m_DiamondShopOBJ.SetActive(false);
        m_board.m_RoleShopOBJ.SetActive(false);
        switch (type)
        {
            case SHOPTYPE.GOLDSHOP:
                m_board.m_GoldShopOBJ.SetActive(true);
                m_board.ReFreshGoldShop();
                break;
            case SHOPTYPE.DIAMONDSHOP:
                m_board.m_DiamondShopOBJ.SetActive(true);
                m_board.ReFreshDiamondShop();
                break;
            case SHOPTYPE.ROLESHOP:
                m_board.m_RoleShopOBJ.SetActive(true);
                m_board.ReFreshRoleShop();
                break;
        }

    }

    public void ShowDiamondNotEnough()
    {
        m_board.m_DiamondNotEnough.SetActive(true);
    }

    public void ShowBuyConditionNotEnough(bool show, string tittle, string tips, string cost)
    {
        if (show)
        {
            m_board.ShowBuyConditionNotEnough(tittle, tips, cost);

        }
        else
        {
            m_board.m_BuyConditionNotEnough.SetActive(false);
        }
    }
    
    public void BuyConditionRoleItem()
    {
        // With a network but a player id of "0", it requests an id, passes itself as the callback
        // and returns; offline it goes straight to the diamond check.
        if (Application.internetReachability != NetworkReachability.NotReachable
        && PlayerData.getInstance().m_Guid == "0")
        {
            PlayerData.getInstance().GetPlayerGuid(BuyConditionRoleItem);
            return;
        }
        // Example: with 50 diamonds and an item costing 30, the item ID is added to
        // m_PlantItemList and 20 diamonds remain; with a cost of 60 the shortage popup appears
        // instead.
        if (PlayerData.getInstance().m_Diamond >= m_CurrentSeclectRoleItem.m_data.Diamonds)
        {
            m_board.ShowSuc();

            PlayerData.getInstance().m_GuideID = 99;
            PlayerData.getInstance().SaveGuide();
            PlayerData.getInstance().m_PlantItemList.Add(m_CurrentSeclectRoleItem.m_data.ID);
            PlayerData.getInstance().m_Diamond -= m_CurrentSeclectRoleItem.m_data.Diamonds;
            PlayerData.getInstance().SavePossession();
            LogMananger.getInstance().AddConsumeLog(m_CurrentSeclectRoleItem.m_data.ID);
            m_CurrentSeclectRoleItem.ReFresh();

            m_CurrentSeclectRoleItem._BuyLockCD = true;
            m_CurrentSeclectRoleItem.LockBuyCD();
        }
        else
        {
            ShopManager.getInstance().m_board.m_DiamondNotEnough.SetActive(true);
        }
    }

    /// <summary>
    /// Same bookkeeping as the diamond branch above, applied only after NetBase.CheckError reports
    /// no error; it does not log consumption or lock the item.
    /// </summary>
    void BuyRoleItemCallback(string json)
    {
        if (NetBase.CheckError(json))
        {
            return;
        }
        m_board.ShowSuc();
        PlayerData.getInstance().m_GuideID = 99;
        PlayerData.getInstance().SaveGuide();
        PlayerData.getInstance().m_PlantItemList.Add(m_CurrentSeclectRoleItem.m_data.ID);
        PlayerData.getInstance().m_Diamond -= m_CurrentSeclectRoleItem.m_data.Diamonds;
        PlayerData.getInstance().SavePossession();
        m_CurrentSeclectRoleItem.ReFresh();
    }  
}
