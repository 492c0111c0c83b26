/*
 * Buys one skill sugar with diamonds at the price of special shop entry 1, or opens the diamond
 * shop when the player cannot pay. The purchase is reported to the shopping service only when a
 * network is reachable. The sugar grant, diamond deduction, consume log and saves happen either
 * way.
 */
using UnityEngine;

public class SkillAddButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick()
	{
		if(PlayerData.getInstance().m_Diamond>=StoreData.m_SpecialShopDataList[1].Diamons)
		{
			if(Application.internetReachability != NetworkReachability.NotReachable)
			{

				// When the stored guid is "0", a guid is fetched first and SendCostDate is passed
				// as the callback.
				if(PlayerData.getInstance().m_Guid == "0")
				{
					PlayerData.getInstance().GetPlayerGuid(SendCostDate);
				}
				else
				{
					SendCostDate();
				}
			}
			LogMananger.getInstance().AddConsumeLog(StoreData.m_SpecialShopDataList[1].ID ,0);

			SkillBarManager.getInstance().AddSugar();
			PlayerData.getInstance().m_Diamond -= StoreData.m_SpecialShopDataList[1].Diamons;

			// Any purchase moves the guide id to 99 before both saves.
			PlayerData.getInstance().m_GuideID = 99;
			PlayerData.getInstance().SaveGuide();
			PlayerData.getInstance().SavePossession();		

		}
		else
		{						
			// Up to guide step 23, a failed purchase does nothing instead of opening the shop.
			if(PlayerData.getInstance().m_GuideID <= 23)
			{
				return;
			}
			ShopManager.getInstance().Show(true);
			ShopManager.getInstance().OpenShop(SHOPTYPE.DIAMONDSHOP);
		}
	}
	

	void SendCostDate()
	{
						NetBase net = new NetBase(NetConfig.ShoppingAdress);
						net.AddValue("userId", PlayerData.getInstance().m_Guid);                        
						net.AddValue("goodsId", StoreData.m_SpecialShopDataList[1].ID.ToString());
						net.AddValue("gold", "0");	
						net.AddValue("channel", UiProperties.ChannelNum);		
						net.AddValue("schedule", PlayerData.getInstance().GetProgress().ToString());
						net.send();
	}

	public void SetUnable()
	{
		gameObject.GetComponent<tk2dSprite>().color = new Color(0.6f,0.6f,0.6f);
		gameObject.GetComponent<BoxCollider>().enabled=false;
	}
	
	public void SetEnable()
	{
		gameObject.GetComponent<tk2dSprite>().color = Color.white;
		gameObject.GetComponent<BoxCollider>().enabled=true;
	}
}
