using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Map levels by id (101, 102, ...; the hundreds digit is the map region).
/// </summary>
public class MapLevelData
{
    public static Dictionary<int, MapLevelDataItem> m_MapLevelDataDic = new Dictionary<int, MapLevelDataItem>();
}

/// <summary>
/// One map level as the table holds it, with the reward block of each star tier (1 to 3).
/// </summary>
public class MapLevelDataItem
{
    public int m_ID, m_NextID, m_OpenLevelID, m_OpenLevelUp, m_OpenStarNum;
    public string m_LevelName, m_MapLevelName;
    public LEVELTYPE m_MainOrSubordination;
    public OPENLEVEL_CONDITIONTYPE m_OpenConditionType;
    public List<StarData> m_StarDataList = new List<StarData>();
}

/// <summary>
/// Reward of one star tier. m_HaveClipsName "0" means no chip; otherwise it is the chip's sprite
/// and m_ClipDropList the weighted chip counts.
/// </summary>
public class StarData
{
    public int m_HaveGold, m_HaveExp, m_HaveDiamonds, m_ClipID;
    public string m_HaveClipsName, m_Tips;
    public List<ClipDrop> m_ClipDropList = new List<ClipDrop>();
}

public class ClipDrop
{
    public int DropNum, DropWeight;
}

/// <summary>
/// A map level as the player sees it. m_StarNum is the star count passed in (0 for a level never
/// crossed), and m_StarData the reward block of the tier above it: star 0 gives the 1-star block,
/// 2 and 3 the 3-star block.
/// </summary>
public class UseLevelInformation
{
    public int m_ID, m_NextID, m_StarNum, m_OpenLevelID, m_OpenLevelUp, m_OpenStarNum;
    public string m_LevelName, m_MapLevelName;
    public LEVELTYPE m_MainOrSubordination;
    public OPENLEVEL_CONDITIONTYPE m_OpenConditionType;
    public StarData m_StarData;

    public UseLevelInformation(MapLevelDataItem data) : this(data, 0)
    {
    }

    public UseLevelInformation(MapLevelDataItem data, int star)
    {
        m_ID = data.m_ID;
        m_NextID = data.m_NextID;
        m_LevelName = data.m_LevelName;
        m_MapLevelName = data.m_MapLevelName;
        m_MainOrSubordination = data.m_MainOrSubordination;
        m_OpenConditionType = data.m_OpenConditionType;
        m_OpenLevelID = data.m_OpenLevelID;
        m_OpenLevelUp = data.m_OpenLevelUp;
        m_OpenStarNum = data.m_OpenStarNum;
        m_StarNum = star;
        m_StarData = data.m_StarDataList[System.Math.Min(star, data.m_StarDataList.Count - 1)];
    }
}

public class BuildMapLevelDataConfigurations
{
    private static BuildMapLevelDataConfigurations m_instance;

    public static BuildMapLevelDataConfigurations getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BuildMapLevelDataConfigurations();
        }
        return m_instance;
    }

    public void GetMapLevelDataConfigurations()
    {
        MapLevelData.m_MapLevelDataDic.Clear();
        foreach (XmlNode node in ConfigXml.Load("Config/MapLevel").SelectNodes("MapLevel"))
        {
            MapLevelDataItem item = ConfigXml.Row<MapLevelDataItem>(node);
            foreach (XmlNode star in node.SelectNodes("Star"))
            {
                StarData starData = ConfigXml.Row<StarData>(star);
                ConfigXml.Fill(starData.m_ClipDropList, star, "ClipDrop");
                item.m_StarDataList.Add(starData);
            }
            MapLevelData.m_MapLevelDataDic.Add(item.m_ID, item);
        }
    }
}
