/*
 * Drives the daily login reward. Show asks the server for any GM gem bonus, then either reopens
 * today's already-claimed state or requests the day's reward index. On a new index the board is
 * filled and shown, and the marked item is granted and saved. The claim time is stored so a second
 * opening on the same day skips the request. m_board must be registered by LoginRewardBoard before
 * these calls.
 */
using MiniJSON;
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoginRewardManager
{

    private static LoginRewardManager m_manager;
    public LoginRewardBoard m_board;
    public int m_CorrectIndex;
    public bool m_Show;
    private NetBase _rewardIndexRequest;
    private NetBase _gmRewardRequest;
    private LoginRewardManager()
    {
    }
    public static LoginRewardManager getInstance()
    {
        if (m_manager == null)
        {
            m_manager = new LoginRewardManager();
        }
        return m_manager;
    }
    public void Show(bool show)
    {
        if (m_board == null)
        {
            Debug.Log("LoginRewardBoard = null");
        }

        // Nothing opens or closes while the notice is showing, and offline mode skips the feature
        // entirely.
        if (NoticeManager.getInstance().m_show)
        {
            return;
        }

        if (UiProperties.Off_lineMod)
        {
            Debug.Log("Off_lineMod = true");
            return;
        }
        if (show)//打开时候的逻辑
        {

            //获取GM登录奖励
            GetGMReward();

            long lasttime = PlayerData.getInstance().m_LoginRewardLastTime;
            // The stored value is DateTime ticks; a zero value gives year 1, which never equals
            // today, so the first login requests an index.
            DateTime dateTime = new DateTime(lasttime);

            //如果是同一天的话就直接打开上次领取时间数据
            if ((DateTime.Now.Year != dateTime.Year) || (DateTime.Now.Month != dateTime.Month )|| (DateTime.Now.Day != dateTime.Day))
            {
                GetRewardIndex();
            }
            else
            {
                // Same day: the board opens in claimed mode from the saved index without a server
                // call, and nothing is granted again.
                m_board.gameObject.SetActive(show);
                m_Show = true;
                m_board.Init(true);
                UIManager.getInstance().m_LockMap = show;
            }
        }
        else//关闭时逻辑
        {
            m_Show = false;
            m_board.gameObject.SetActive(show);
            UIManager.getInstance().m_LockMap = show;
        }
    }
    //登录时每日领取
    public void GetRewardIndex()
    {
        if (PlayerData.getInstance().m_Guid == "0")
        {
            // Same user-id fetch and retry pattern as the gamble requests.
            PlayerData.getInstance().GetPlayerGuid(this.GetRewardIndex);
            return;
        }


        _rewardIndexRequest = new NetBase(NetConfig.LoginRewardAdress);
        _rewardIndexRequest.AddValue("userId", PlayerData.getInstance().m_Guid);
        _rewardIndexRequest.AddValue("channel", UiProperties.ChannelNum);
        _rewardIndexRequest.m_func = this._GetRewardIndexSuc;
        // On failure the map is unlocked and the board closed.
        _rewardIndexRequest.m_failfunc = this._GetRewardIndexFailed;
        _rewardIndexRequest.send();

    }
    private void _GetRewardIndexFailed(string json)
    {
        UIManager.getInstance().m_LockMap = false;
        Show(false);
    }
    private void _GetRewardIndexSuc(string json)
    {
        // A reply starting with "-1" means the server already counts today's reward as claimed;
        // only the claimed notice is shown and the map stays locked.
        if (json.StartsWith("-1"))
        {
            UIManager.getInstance().m_LockMap = true;
            //领过了
            m_board.m_GeteD.SetActive(true);
        }
        else
        {
            Dictionary<string, object> dictionary = Json.Deserialize(json) as Dictionary<string, object>;
            // cumulative is the index of today's reward item and is compared with each item's
            // m_Index.
            this.m_CorrectIndex = int.Parse(dictionary["cumulative"].ToString());
            // Init must run before GetLoginReward, because granting depends on the current markers
            // that Init(false) activates.
            m_board.Init(false);
            UIManager.getInstance().m_LockMap = true;
            m_Show = true;
            m_board.gameObject.SetActive(true);
            GetLoginReward();
        }
        Debug.Log(m_CorrectIndex);
    }
    //获取登录奖励
    public void GetLoginReward()
    {
        PlayerData.getInstance().m_LoginRewardIndex = m_CorrectIndex;

        // Storing the index and the current ticks is what makes a later Show on the same day take
        // the claimed path.
        PlayerData.getInstance().m_LoginRewardLastTime = DateTime.Now.Ticks;

        //发放奖品

        foreach (LoginRewardItem item in m_board.m_LoginRewardItemList)
        {
            if (item.m_CurrentGetObj.activeSelf)
            {
                // Item id 100 adds money, 200 adds diamonds, and any other id is treated as a
                // plant chip id whose count is increased, or added if absent.
                switch (item.m_data.ItemID)
                {
                    //关都金币
                    case 100:

                        PlayerData.getInstance().m_Money += item.m_data.RewardNum;

                        break;
                    //关都钻石
                    case 200:

                        PlayerData.getInstance().m_Diamond += item.m_data.RewardNum;

                        break;
                    //关都植物种子
                    default:

                        if (PlayerData.getInstance().m_PlantChipsItemDic.ContainsKey(item.m_data.ItemID))
                        {
                            PlayerData.getInstance().m_PlantChipsItemDic[item.m_data.ItemID] += item.m_data.RewardNum;

                        }
                        else
                        {
                            PlayerData.getInstance().m_PlantChipsItemDic.Add(item.m_data.ItemID, item.m_data.RewardNum);
                        }

                        break;
                }
            }
        }

        // Saved once, after all grants.
        PlayerData.getInstance().SaveData();

    }

    //获取GM的登录奖励
    public void GetGMReward()
    {
        _gmRewardRequest = new NetBase(NetConfig.GetGMRewardAdress);
        _gmRewardRequest.AddValue("userId",PlayerData.getInstance().m_Guid);
        _gmRewardRequest.m_func = this.GetGMReardSuc;

        _gmRewardRequest.send();
    }

    private void GetGMReardSuc(string json)
    {
    
        // "-1" means there is no GM reward; otherwise only a gemIncrement entry is used, added to
        // diamonds and saved.
        if (json.StartsWith("-1"))
        {
            return;
        }
        else
        {
            Dictionary<string, object> dic = Json.Deserialize(json) as Dictionary<string, object>;

            if (dic.ContainsKey("gemIncrement"))
            {
                PlayerData.getInstance().m_Diamond += int.Parse(dic["gemIncrement"].ToString());
                PlayerData.getInstance().SaveData();
            }
        }
    }
}
