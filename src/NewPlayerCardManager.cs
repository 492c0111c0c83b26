/*
 * Lazily created singleton that drives new-player card redemption. It shows the registered board
 * and sends the typed code with the player's ID to the server. On a successful reply it adds every
 * configured reward to the player data and saves. The first getInstance call also loads the card
 * configuration.
 */
using System;
using UnityEngine;

public class NewPlayerCardManager
{
    private static NewPlayerCardManager m_Manager;
    public NewPlayerBoard m_board;

    private NewPlayerCardManager()
    {
    }

    public static NewPlayerCardManager getInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new NewPlayerCardManager();
            // Configuration loading happens only on first creation, before the instance is
            // returned.
            BuildNewPlayerCardConfigurations.getInstance().GetNewPlayerCardConfigurations();
        }

        return m_Manager;
    }

    public void Show(Boolean show)
    {
        if (m_board == null)
        {
            Debug.Log("NewPlayerBoard == null");
            return;
        }

        if (show)
        {          
            m_board.Init();          
        }
        
        m_board.gameObject.SetActive(show);
    }

    //领取新手卡
    public void GetNewCardReward()
    {
        // A guid of "0" means no ID yet. The method asks for one, reruns itself from the callback,
        // and returns so no request is sent without an ID.
        if (PlayerData.getInstance().m_Guid == "0")
        {//玩家秘钥为空则先请求一个秘钥
            PlayerData.getInstance().GetPlayerGuid(() => { GetNewCardReward(); });
            return;
        }

        // Empty input sends nothing. After sending, the field is cleared at once, before any reply
        // arrives.
        if (m_board.m_InputLabel.text != string.Empty)
        {
            NetBase request = new NetBase(NetConfig.NewPlayerRewardAdress);
            request.AddValue("userId", PlayerData.getInstance().m_Guid);
            request.AddValue("code", m_board.m_InputLabel.text);
            request.m_func = (json) => { _GetNewCardCallback(json); };
            request.send();

            m_board.m_InputLabel.text = string.Empty;
        }
    }

    private void _GetNewCardCallback(String json)
    {
        // A reply starting with "-1" is a failure. Its "-1:" prefix is stripped and the rest is
        // shown as the reason, so "-1:used" shows "used".
        if (json.StartsWith("-1"))
        {//领取失败
            m_board.ShowResultBoard("领取失败", json.Replace("-1:", string.Empty));
        }
        else
        {//领取成功
            m_board.ShowResultBoard("领取成功", "恭喜领取成功");
            foreach (NewPlayerCardItemData item in NewPlayerCardData.ItemList)
            {
                switch (item.m_ID)
                {
                    // ID 100 adds to money and 200 to diamonds. Any other ID is treated as a plant
                    // chip ID, added to an existing count or inserted as a new entry.
                    case 100:
                        PlayerData.getInstance().m_Money += item.m_num;
                        break;
                    case 200:
                        PlayerData.getInstance().m_Diamond += item.m_num;
                        break;                  
                    default:
                        if (PlayerData.getInstance().m_PlantChipsItemDic.ContainsKey(item.m_ID))
                        {
                            PlayerData.getInstance().m_PlantChipsItemDic[item.m_ID] += item.m_num;
                        }
                        else
                        {
                            PlayerData.getInstance().m_PlantChipsItemDic.Add(item.m_ID, item.m_num);
                        }
                        break;
                }
            }
            PlayerData.getInstance().SaveData();
        }
    }
}
