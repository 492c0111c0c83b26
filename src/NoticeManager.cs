/*
 * Lazily created singleton that fetches notices from the server once and shows them on its board.
 * Show does nothing while the login reward panel is showing or in offline mode. Otherwise it locks
 * or unlocks the map and reuses an already filled board. If the board is empty, it starts a fetch
 * whose reply parses a JSON array of title and content objects, fills the board and opens it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NoticeManager
{
    private static NoticeManager m_manager;
    public NoticeBoard m_board;

    public List<NoticeData> m_NoticeList;

    public Boolean m_show = false;

    /// <summary>
    /// True while a fetch is in flight, so repeated Show calls do not send a second request.
    /// </summary>
    public Boolean m_getting = false;

    private NoticeManager()
    {
        m_NoticeList = new List<NoticeData>();
    }

    public static NoticeManager getInstance()
    {
        if (m_manager == null)
        {
            m_manager = new NoticeManager();
        }

        return m_manager;
    }

    public void Show(Boolean show)
    {
        if (m_board == null)
        {
            Debug.Log("NoticeBoard = null");
            return;
        }

        if (LoginRewardManager.getInstance().m_Show)
        {
            return;
        }

        // Closing clears m_show even in offline mode, because this comes before the offline check.
        // Opening sets m_show only after notices arrive.
        if (!show)
        {//关闭则记录为不显示
            m_show = show;
        }

        if (UiProperties.Off_lineMod)
        {
            Debug.Log("Off_lineMod = true");
            return;
        }

        UIManager.getInstance().m_LockMap = show;
        if (show)
        {
            if (m_board.m_NoticeArea.ContentLayoutContainer.ItemCount > 0)
            {//已经初始化界面则不用初始化了
                m_board.gameObject.SetActive(show);
            }
            else
            {
                if (!m_getting)
                {
                    GetNotice();
                }
            }
        }
        else
        {
            m_board.gameObject.SetActive(show);
        }
    }

    //获取公告信息
    public void GetNotice()
    {
        if (PlayerData.getInstance().m_Guid == "0")
        {//玩家秘钥为空则先请求一个秘钥
            PlayerData.getInstance().GetPlayerGuid(() => { GetNotice(); });
            return;
        }

        NetBase request = new NetBase(NetConfig.NoticeAdress);
        request.AddValue("userId", PlayerData.getInstance().m_Guid);
        request.m_func = (json)=> {_GetNoticeSuc(json);};
        m_getting = true;
        request.send();
    }

    private void _GetNoticeSuc(String json)
    {
        m_getting = false;
        // Old notices are cleared so each reply replaces the list instead of appending to it.
        m_NoticeList.Clear();
        var data = MiniJSON.Json.Deserialize(json) as List<object>;
        foreach (object entry in data)
        {
            NoticeData notice = new NoticeData();
            notice.m_title = (entry as Dictionary<string, object>)["title"].ToString();
            notice.m_content = (entry as Dictionary<string , object>)["content"].ToString();
            m_NoticeList.Add(notice);
        }

        m_board.SetNoticeBoard();
        m_show = true;
        m_board.gameObject.SetActive(true);
        Debug.Log("m_NoticeList is ok");
    }

}
