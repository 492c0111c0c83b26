/*
 * Row for the gold and diamond lists. ReFresh fills name, tips, icon and price from GoodsData,
 * pricing gold goods in diamonds and diamond goods from the RMB field; BuySelf either trades
 * diamonds for gold locally or hands a diamond purchase to a payment call through Unity's Android
 * Java bridge.
 */
using UnityEngine;

public class ShopNormalItem : ShopItemBase 
{
    void Awake()
    {

        _ItemNameLabel = transform.FindChild("ItemName").GetComponent<tk2dTextMesh>();
        _ItemTipsLabel = transform.FindChild("ItemTips").GetComponent<tk2dTextMesh>();
        _ItemPrice = transform.FindChild("BugButton/CostLabel").GetComponent<tk2dTextMesh>();

        _ItemIconSpr = transform.FindChild("ItemIcon").GetComponent<tk2dSprite>();
    }
	// Use this for initialization
	void Start () 
    {
	
	}
   
    public override void ReFresh(GoodsData itemdata)
    {
        m_data = itemdata;
        // Other GoodsType values leave the price label as the template had it.
        if (m_data.GoodsType == "Golds")
        {
            _ItemPrice.text = m_data.Diamonds.ToString();
        }
        else if (m_data.GoodsType == "Diamonds")
        {
            // RMB is divided by 100 as a float, so 600 shows as 6 and 650 as 6.5 before the
            // suffix.
            _ItemPrice.text = (m_data.RMB / 100f).ToString() + "元";
        }
        
        _ItemIconSpr.SetSprite(m_data.PrefabName);
        _ItemNameLabel.text = m_data.Name;
        _ItemTipsLabel.text = m_data.Tips;
    }
	// Update is called once per frame
	void Update () 
    {
        
	}

    public override void CheckIsLock()
    {
        base.CheckIsLock();

    }

    public override void BuySelf()
    {
        // Same guard as ShopManager.BuyConditionRoleItem: online with a player id of "0" it
        // requests an id, passing BuySelf as the callback, and returns.
        if (Application.internetReachability != NetworkReachability.NotReachable
        && PlayerData.getInstance().m_Guid == "0")
        {
            PlayerData.getInstance().GetPlayerGuid(BuySelf);
            return;
        }
        if (m_data.GoodsType == "Golds")
        {
            // Example: 100 diamonds and goods costing 20 diamonds with GoodsCount 500 leave 80
            // diamonds and add 500 money before saving.
            if (PlayerData.getInstance().m_Diamond >= m_data.Diamonds)
            {
                ShopManager.getInstance().m_board.ShowSuc();
                PlayerData.getInstance().m_Diamond -= m_data.Diamonds;
                PlayerData.getInstance().m_Money += m_data.GoodsCount;
                PlayerData.getInstance().SavePossession();
                Debug.Log("m_Diamond -----");
                Debug.Log("m_Money +++++");

                PlayerData.getInstance().m_GuideID = 99;
                PlayerData.getInstance().SaveGuide();

                LogMananger.getInstance().AddConsumeLog(m_data.ID);
            }
            else
            {
                Debug.Log("Diamonds not enough");
                ShopManager.getInstance().ShowDiamondNotEnough();
            }
        }
        else if (m_data.GoodsType == "Diamonds")
        {
            Debug.Log("Diamonds Golds");
            // The payment call receives DiamondsPayIndex as a string; no balances change in this
            // branch.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    //调用静态方法  
                    AndroidJavaObject stcmd = new AndroidJavaClass("com.Mammoth.DefendtheCook_1.PayClass");
                    //调用支付
                    stcmd.CallStatic("Pay", new object[] { m_data.DiamondsPayIndex.ToString() });
                }
            }
        }
       base.BuySelf();
    }


    /// <summary>
    /// A response starting with "-1" returns without changes; otherwise the diamond and money
    /// change is applied and saved.
    /// </summary>
    public void BuyDiamondItemCallback(string josn)
    {
        if (josn.StartsWith("-1"))
        {
            Debug.Log("-1");
            return;
        }

        ShopManager.getInstance().m_board.ShowSuc();
        PlayerData.getInstance().m_Diamond -= m_data.Diamonds;
        PlayerData.getInstance().m_Money += m_data.GoodsCount;
        PlayerData.getInstance().SavePossession();
        Debug.Log("m_Diamond -----");
        Debug.Log("m_Money +++++");

    }

}
