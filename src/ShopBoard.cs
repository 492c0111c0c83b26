/*
 * Holds the shop window's scene objects and fills its three scrolling goods lists. Awake registers
 * the board with the ShopManager singleton, looks up each panel, list, template and label by child
 * path, hides the popups and then deactivates the whole board, so ShopManager must turn it on
 * later. Init clones a template row for each entry in StoreData's gold, diamond and role lists
 * into the matching scroll area. The popup and lock methods are called from ShopManager and row
 * code.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopBoard : MonoBehaviour
{
    public GameObject m_GoldShopOBJ;
    public GameObject m_DiamondShopOBJ;
    public GameObject m_RoleShopOBJ;

    public GameObject m_DiamondNotEnough;
    public GameObject m_GoldNotEnough;
    public GameObject m_BuyConditionNotEnough;
    public GameObject m_BuySuc;

    public List<GameObject> m_FightUnVisableListObj;
    
    private tk2dUILayout _BaseGoldGoods;
    private tk2dUILayout _BaseDiamondGoods;
    private tk2dUILayout _BaseRoleGoods;

    private tk2dUIScrollableArea _GoldScrollArea;
    private tk2dUIScrollableArea _DiamondScrollArea;
    private tk2dUIScrollableArea _RoleScrollArea;


    private tk2dTextMesh _BuyCondition_TittleLabel;
    private tk2dTextMesh _BuyCondition_TipsLabel;
    private tk2dTextMesh _BuyCondition_DiamondCostLabel;

    void Awake()
    {
        // Registering here lets ShopManager.Show and OpenShop reach this board; before Awake runs,
        // those calls log that m_board is null and return.
        ShopManager.getInstance().m_board = this;

        // Every lookup below is by child path, so renaming or moving a child in the scene makes
        // FindChild return null and the following .gameObject or GetComponent call throw.
        m_GoldShopOBJ = transform.FindChild("GoldShop").gameObject;
        m_DiamondShopOBJ = transform.FindChild("DiamondShop").gameObject;
        m_RoleShopOBJ = transform.FindChild("RoleShop").gameObject;
        m_DiamondNotEnough = transform.FindChild("DiamondNotEnough").gameObject;
        m_GoldNotEnough = transform.FindChild("GoldNotEnough").gameObject;
        m_BuyConditionNotEnough = transform.FindChild("BuyConditionNotEnough").gameObject;

        _GoldScrollArea = transform.FindChild("GoldShop/GoldShopScrollableArea").GetComponent<tk2dUIScrollableArea>();
        _DiamondScrollArea = transform.FindChild("DiamondShop/DiamondShopScrollableArea").GetComponent<tk2dUIScrollableArea>();
        _RoleScrollArea = transform.FindChild("RoleShop/RoleShopScrollableArea").GetComponent<tk2dUIScrollableArea>();

        // These layouts are the templates Init clones for each goods entry.
        _BaseGoldGoods = transform.FindChild("GoldItem").GetComponent<tk2dUILayout>();
        _BaseDiamondGoods = transform.FindChild("DiamondItem").GetComponent<tk2dUILayout>();
        _BaseRoleGoods = transform.FindChild("RoleItem").GetComponent<tk2dUILayout>();


        _BuyCondition_TittleLabel = transform.FindChild("BuyConditionNotEnough/TilliteLabel").GetComponent<tk2dTextMesh>();
        _BuyCondition_TipsLabel = transform.FindChild("BuyConditionNotEnough/ConditionTipsLabel").GetComponent<tk2dTextMesh>();
        _BuyCondition_DiamondCostLabel = transform.FindChild("BuyConditionNotEnough/ComplementButton/ComplementDiamondLabel").GetComponent<tk2dTextMesh>();

        m_DiamondNotEnough.SetActive(false);
        m_BuyConditionNotEnough.SetActive(false);
        m_GoldNotEnough.SetActive(false);
        // The board starts hidden; ShopManager.Show(true) or OpenShop activates it again.
        gameObject.SetActive(false);
    }
	// Use this for initialization
	void Start () 
    {
	}

    /// <summary>
    /// Only the gold list's item count guards the build, so after a first call with gold goods
    /// later calls return at once; with an empty gold list the guard never trips and each call
    /// appends the diamond and role rows again.
    /// </summary>
    public void Init()
    {
        if (_GoldScrollArea.ContentLayoutContainer.ItemCount > 0)
	    {
            return;
	    }
        foreach (GoodsData data in StoreData.m_GoldGoodsList)
        {
            tk2dUILayout layout = Instantiate(_BaseGoldGoods) as tk2dUILayout;
            layout.gameObject.GetComponent<ShopNormalItem>().ReFresh(data);
            // Passing the current ItemCount as the index appends each row after the last, keeping
            // the order of the StoreData list.
            _GoldScrollArea.ContentLayoutContainer.AddLayoutAtIndex(layout, tk2dUILayoutItem.FixedSizeLayoutItem(), _GoldScrollArea.ContentLayoutContainer.ItemCount);
        }
        _GoldScrollArea.ContentLength -= 0.1f;
        foreach (GoodsData data in StoreData.m_DiamondGoodsList)
        {
            tk2dUILayout layout = Instantiate(_BaseDiamondGoods) as tk2dUILayout;
            layout.gameObject.GetComponent<ShopNormalItem>().ReFresh(data);
            _DiamondScrollArea.ContentLayoutContainer.AddLayoutAtIndex(layout, tk2dUILayoutItem.FixedSizeLayoutItem(), _DiamondScrollArea.ContentLayoutContainer.ItemCount);

        }
        _DiamondScrollArea.ContentLength -= 0.1f;
        foreach (GoodsData data in StoreData.m_RoleGoodsList)
        {
            tk2dUILayout layout = Instantiate(_BaseRoleGoods) as tk2dUILayout;
            layout.gameObject.GetComponent<ShopRoleItem>().ReFresh(data);
            _RoleScrollArea.ContentLayoutContainer.AddLayoutAtIndex(layout, tk2dUILayoutItem.FixedSizeLayoutItem(), _RoleScrollArea.ContentLayoutContainer.ItemCount);
        }
        _RoleScrollArea.ContentLength -= 0.1f;

        // Four or fewer rows turn swipe scrolling off; for example three gold goods give ItemCount
        // 3, so the gold list cannot be swiped, while five rows leave it swipeable.
        if (_GoldScrollArea.ContentLayoutContainer.ItemCount <= 4)
        {
            _GoldScrollArea.allowSwipeScrolling = false;
        }

        if (_DiamondScrollArea.ContentLayoutContainer.ItemCount <= 4)
        {
            _DiamondScrollArea.allowSwipeScrolling = false;
        }

        if (_RoleScrollArea.ContentLayoutContainer.ItemCount <= 4)
        {
            _RoleScrollArea.allowSwipeScrolling = false;
        }
    }
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Only checks that Awake found the gold template and scroll area and logs; the rows themselves
    /// are built in Init.
    /// </summary>
    public void ReFreshGoldShop()
    {
        if (_BaseGoldGoods == null || _GoldScrollArea == null)
        {
            Debug.Log("_BaseGoldGoods or _GoldScrollArea is not find");
            return;
        }
        Debug.Log("ReFreshGoldShop");
    }

    public void ReFreshDiamondShop()
    {
        if (_BaseDiamondGoods == null || _DiamondScrollArea == null)
        {
            Debug.Log("_BaseGoldGoods or _GoldScrollArea is not find");
            return;
        }
        
        Debug.Log("ReFreshDiamondShop");
    }


    public void ReFreshRoleShop()
    {
        Debug.Log("ReFreshRoleShop");
    }


    /// <summary>
    /// Shows the popup, then fills its title, tips and cost labels; the popup's ComplementButton
    /// leads to ShopManager.BuyConditionRoleItem.
    /// </summary>
    public void ShowBuyConditionNotEnough(string tittle, string tips, string cost)
    {
        m_BuyConditionNotEnough.SetActive(true);
        _BuyCondition_TittleLabel.text = tittle;
        _BuyCondition_TipsLabel.text = tips;
        _BuyCondition_DiamondCostLabel.text = cost;
    }

    /// <summary>
    /// m_BuySuc is not looked up in Awake, so it must be assigned in the inspector.
    /// </summary>
    public void ShowSuc()
    {
        m_BuySuc.SetActive(true);
    }

    /// <summary>
    /// Clears ShopManager.m_BuyLock three seconds later by invoking _LateLock by name, so renaming
    /// that method would silently stop the unlock.
    /// </summary>
    public void LateLock()
    {
        Invoke("_LateLock", 3);
    }
    public void _LateLock()
    {
        ShopManager.getInstance().m_BuyLock = false;
    }
}
