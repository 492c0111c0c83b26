using System;
using System.Collections;
using UnityEngine;
using MiniJSON;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// One special-item purchase record, serialized into PlayerPrefs by LogMananger.SaveLog.
/// </summary>
public class PlayerLogData
{
    public float m_time;

    public int m_GoodsID;

    public int m_m_Diamond;
    public int m_Channel;
    public string m_Guid = string.Empty;
}

public class LogMananger
{
    private static LogMananger m_manager = null;

    public List<PlayerLogData> m_LogDataList;

    private LogMananger()
    {
        m_LogDataList = new List<PlayerLogData>();
    }


    public static LogMananger getInstance()
    {
        if (m_manager == null)
        {
            m_manager = new LogMananger();
        }
        return m_manager;
    }

    /// <summary>
    /// NetTool.TestConnection's ok callback: posts each pending record as a shopping record; a record
    /// leaves the list when the server accepts it, so what was not sent stays for the next time.
    /// </summary>
    public void SendLog(bool b)
    {
        foreach (PlayerLogData data in m_LogDataList.ToArray())
        {
            NetBase nb = new NetBase(NetConfig.ShoppingAdress);
            nb.AddValue("userId", data.m_Guid);
            nb.AddValue("goodsId", data.m_GoodsID.ToString());
            nb.AddValue("gold", data.m_m_Diamond.ToString());
            nb.AddValue("channel", data.m_Channel.ToString());
            nb.AddValue("time", data.m_time.ToString());
            nb.m_func = (json) => { if (!NetBase.CheckError(json)) { m_LogDataList.Remove(data); SaveLog(); } };
            nb.send();
        }
    }

    /// <summary>
    /// Records a purchase: the goods id and the number the caller passes (the gold paid, 0 otherwise).
    /// </summary>
    public void AddConsumeLog(int goodsId, int gold = 0)
    {
        PlayerLogData data = new PlayerLogData();
        data.m_time = Time.time;
        data.m_GoodsID = goodsId;
        data.m_m_Diamond = gold;
        data.m_Channel = int.Parse(UiProperties.ChannelNum);
        data.m_Guid = PlayerData.getInstance().m_Guid;
        m_LogDataList.Add(data);
        SaveLog();
    }

    // The end of a game: a record with no goods at the time played.
    public void AddEndGameLog()
    {
        AddConsumeLog(0);
    }

    public void SaveLog()
    {

        // Stored under "m_LogDataListStr".
        PlayerPrefs.SetString("m_LogDataListStr", Json.Serialize(m_LogDataList.ConvertAll(d => (object)new Dictionary<string, object> {
            { "m_time", d.m_time }, { "m_GoodsID", d.m_GoodsID }, { "m_m_Diamond", d.m_m_Diamond }, { "m_Channel", d.m_Channel }, { "m_Guid", d.m_Guid } })));

    }

    public void LoadLog()
    {
        // Reads the key SaveLog writes, and replaces the list with the records stored there.
        string m_LogDataListStr = PlayerPrefs.GetString("m_LogDataListStr", "[]");
        m_LogDataList.Clear();
        foreach (Dictionary<string, object> d in (List<object>)Json.Deserialize(m_LogDataListStr))
        {
            m_LogDataList.Add(new PlayerLogData { m_time = Convert.ToSingle(d["m_time"]), m_GoodsID = Convert.ToInt32(d["m_GoodsID"]),
                m_m_Diamond = Convert.ToInt32(d["m_m_Diamond"]), m_Channel = Convert.ToInt32(d["m_Channel"]), m_Guid = d["m_Guid"].ToString() });
        }
    }

}
