/*
 * Lazily created singleton that holds the map board, a lookup of level items by ID, and a queue of
 * level IDs waiting for an unlock effect. Opening a map scene first refreshes the board. It then
 * shows only the chosen scene root and rebuilds the lookup from the board's level list. If any IDs
 * are queued, it starts the unlock effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapManager
{
    private static MapManager m_manager;

    public MAP_SENCE_TYPE m_CurrentMapSence;

    /// <summary>
    /// Set by MapBoard on wake; it must be assigned before OpenMapSence runs.
    /// </summary>
    public MapBoard m_board;

    public Dictionary<int, MapLevelItem> m_MapLevelDic ;
    
    //将要开放的关卡
    public ArrayList m_WillOpenMapLevelIDList;

    private MapManager()
    {
        m_MapLevelDic = new Dictionary<int, MapLevelItem>();
        m_WillOpenMapLevelIDList = new ArrayList();
    }

    public int m_NextLevelID;

    public static MapManager getInstance()
    {
        if (m_manager == null)
        {
            m_manager = new MapManager();
        }

        return m_manager;
    }

    public void OpenMapSence(MAP_SENCE_TYPE OpenSence)
    {
        m_MapLevelDic.Clear();
        // The refresh must come before the lookup is rebuilt, because each item's m_data, which
        // supplies the key, is loaded in its ReFresh. Two items with the same m_data.m_ID make
        // Dictionary.Add throw.
        m_board.ReFresh();

        switch (OpenSence)
        {
            case MAP_SENCE_TYPE.MAP_SENCE_TYPE_ONE:
                m_board.m_OneSence.SetActive(true);
                m_board.m_TwoSence.SetActive(false);
                m_board.m_ThreeSence.SetActive(false);
                break;
            case MAP_SENCE_TYPE.MAP_SENCE_TYPE_TWO:
                m_board.m_OneSence.SetActive(false);
                m_board.m_TwoSence.SetActive(true);
                m_board.m_ThreeSence.SetActive(false);
                break;
            case MAP_SENCE_TYPE.MAP_SENCE_TYPE_THREE:
                m_board.m_OneSence.SetActive(false);
                m_board.m_TwoSence.SetActive(false);
                m_board.m_ThreeSence.SetActive(true);
                break;
            default:
                break;
        }
        Debug.Log("map refresh");

        foreach (GameObject item in m_board.m_LevelObjList)
        {
            m_MapLevelDic.Add(item.GetComponent<MapLevelItem>().m_data.m_ID, item.GetComponent<MapLevelItem>());
        }

        if (m_WillOpenMapLevelIDList.Count > 0)
        {
            ShowOpenLevelEffect();
        }
    }

    public void ShowOpenLevelEffect()
    {
        m_board.ShowOpenLevelEffect();
    }

}
