/*
 * Buys a cleaner with diamonds when clicked, taking the price and goods id from the first
 * special-shop entry. With enough diamonds it reports the purchase online, fetching a player id
 * first if none is stored. It then logs the purchase locally, deducts and saves, places the
 * cleaner through CartManager and hides this button's background through CleanManager. Without
 * enough diamonds it opens the diamond shop, unless the guide step is 23 or below.
 */
using UnityEngine;
using System.Collections.Generic;

public class CleanButton : MonoBehaviour
{
    public int m_Index;
    public tk2dTextMesh m_CostLabel;
    private GameObject m_CartManager = null;
	// Use this for initialization
	void Start ()
    {
        // Looked up once by name; OnClick needs a CartManager object to exist in the scene.
        m_CartManager = GameObject.Find("CartManager");
        m_CostLabel.text = StoreData.m_SpecialShopDataList[0].Diamons.ToString();
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    void OnClick()
    {
        if(PlayerData.getInstance().m_Diamond>=StoreData.m_SpecialShopDataList[0].Diamons)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // "0" is the default id when none was saved, so the report waits for
                // GetPlayerGuid's callback.
                if (PlayerData.getInstance().m_Guid == "0")
                {
                    PlayerData.getInstance().GetPlayerGuid(SendCostDate);
                }
                else
                {
                    SendCostDate();
                }
            }

            // The local log, the deduction and the saves run whether or not the network report was
            // sent.
            LogMananger.getInstance().AddConsumeLog(StoreData.m_SpecialShopDataList[0].ID,0);
            PlayerData.getInstance().m_Diamond -= StoreData.m_SpecialShopDataList[0].Diamons;
            PlayerData.getInstance().m_GuideID = 99;
            PlayerData.getInstance().SaveGuide();
            PlayerData.getInstance().SavePossession();
            m_CartManager.GetComponent<CartManager>().PlaceCleaner(m_Index);
            CleanManager.getInstance().SetCleanBgActiveByIndex(m_Index, false);
        }
        else
        {
            if(PlayerData.getInstance().m_GuideID<=23)
            {
                return;
            }

            ShopManager.getInstance().Show(true);
            ShopManager.getInstance().OpenShop(SHOPTYPE.DIAMONDSHOP);
        }
    }

    private void SendCostDate()
    {
        NetBase netb = new NetBase(NetConfig.ShoppingAdress);
        netb.AddValue("userId", PlayerData.getInstance().m_Guid);
        netb.AddValue("goodsId",StoreData.m_SpecialShopDataList[0].ID.ToString());
        netb.AddValue("gold", "0");
        netb.AddValue("channel",  UiProperties.ChannelNum);
        netb.AddValue("schedule",  PlayerData.getInstance().GetProgress().ToString());
        netb.m_func = BuyCleanerItemCallback;
        netb.send();
    }

    private void BuyCleanerItemCallback(string json)
    {
        if (json.StartsWith("-1"))
            return;

        Dictionary<string, object> excdata = NetBase.ExcuteObj(json);
    }
}
