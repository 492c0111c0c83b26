using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The fruit machine: the 24 ring slots in ring order (ID is the fruit, 1 to 8, which the bet
/// buttons also use; Souce its odds), and the stake of one bet in gold and in diamonds.
/// </summary>
public class GambleData
{
    public static List<GambleItemData> GambleItemDataList = new List<GambleItemData>();
    public static int GambleMoneyOnce;
    public static int GambleDiamondOnce;
}

public class GambleItemData
{
    public int ID, Souce;
}

public class BuildGambleConfigurations
{
    private static BuildGambleConfigurations m_instance;

    public static BuildGambleConfigurations getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BuildGambleConfigurations();
        }
        return m_instance;
    }

    public void GetGambleConfigurations()
    {
        XmlElement root = ConfigXml.Load("Config/Gamble");
        GambleData.GambleMoneyOnce = int.Parse(root.GetAttribute("GambleMoneyOnce"));
        GambleData.GambleDiamondOnce = int.Parse(root.GetAttribute("GambleDiamondOnce"));
        ConfigXml.Fill(GambleData.GambleItemDataList, root, "Item");
    }
}
