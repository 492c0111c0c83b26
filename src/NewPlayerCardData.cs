using System.Collections.Generic;

/// <summary>
/// What a gift code grants: every item. m_ID 100 is gold, 200 diamonds, any other a chip id.
/// </summary>
public class NewPlayerCardData
{
    public static List<NewPlayerCardItemData> ItemList = new List<NewPlayerCardItemData>();
}

public class NewPlayerCardItemData
{
    public int m_ID, m_num;
    public string m_IconName, m_Title, m_TitleNum, m_Tips;
}

public class BuildNewPlayerCardConfigurations
{
    private static BuildNewPlayerCardConfigurations m_instance;

    public static BuildNewPlayerCardConfigurations getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BuildNewPlayerCardConfigurations();
        }
        return m_instance;
    }

    public void GetNewPlayerCardConfigurations()
    {
        ConfigXml.Fill(NewPlayerCardData.ItemList, ConfigXml.Load("Config/NewPlayerCard"), "Item");
    }
}
