using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Help pages: the monster list and the defender grid. m_ID of a plant entry is a productor or
/// fighter ID, so the grid can grey out units the player does not own.
/// </summary>
public class HelpData
{
    public static List<MonsterHelpData> m_MonsterHelpList = new List<MonsterHelpData>();
    public static List<PlantHelpData> m_PlantHelpList = new List<PlantHelpData>();
}

public class MonsterHelpData
{
    public string m_MonsterSpr, m_MonsterName, m_MonsterTips;
}

public class PlantHelpData
{
    public int m_ID;
    public string m_PlantSpr, m_PlantName, m_PlantTips;
}

public class BuildHelpConfigurations
{
    private static BuildHelpConfigurations m_instance;

    public static BuildHelpConfigurations getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BuildHelpConfigurations();
        }
        return m_instance;
    }

    public void GetHelpConfigurations()
    {
        XmlElement root = ConfigXml.Load("Config/Help");
        ConfigXml.Fill(HelpData.m_MonsterHelpList, root, "Monster");
        ConfigXml.Fill(HelpData.m_PlantHelpList, root, "Plant");
    }
}
