using System.Collections;
using UnityEngine;
using MiniJSON;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// One special-item purchase record, serialized into PlayerPrefs by PlayerLog.SaveLog.
/// </summary>
public class PlayerLogData
{
    public float m_time;

    public int m_GoodsID;

    public int m_m_Diamond;
    public int m_Channel;
    public string m_Guid = string.Empty;
}

public class PlayerLog
{
    private static PlayerLog m_manager = null;

    public List<PlayerLogData> m_LogDataList;

    private PlayerLog()
    {
        m_LogDataList = new List<PlayerLogData>();
    }


    public static PlayerLog getInstance()
    {
        if (m_manager == null)
        {
            m_manager = new PlayerLog();
        }
        return m_manager;
    }

    /// <summary>
    /// Coroutine that only waits in one-second steps while the list is non-empty; nothing here
    /// removes entries.
    /// </summary>
    public IEnumerator SendLog()
    {
        while (m_LogDataList.Count > 0)
        {
            yield return new WaitForSeconds(1f);
        }
    }

    public void SaveLog()
    {

        // Stored under "m_LogDataListStr".
        PlayerPrefs.SetString("m_LogDataListStr", Json.Serialize(m_LogDataList));

    }

    public void LoadLog()
    {
        // Reads the key "LogDataListStr", which differs from the key SaveLog writes.
        string m_LogDataListStr = PlayerPrefs.GetString("LogDataListStr", string.Empty);
    }

}
