using System.Xml;

/// <summary>
/// Fills StoreData from Config/Store. The special list keeps its fixed slots: 0 cleaner, 1 sugar
/// charge, 2 to 4 the special skills A to C.
/// </summary>
public class BuildStoreConfiguiations
{
    private static BuildStoreConfiguiations m_instance;

    public static BuildStoreConfiguiations getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BuildStoreConfiguiations();
        }
        return m_instance;
    }

    public void GetStoreConfigurations()
    {
        XmlElement root = ConfigXml.Load("Config/Store");
        ConfigXml.Fill(StoreData.m_GoldGoodsList, root, "Gold");
        ConfigXml.Fill(StoreData.m_DiamondGoodsList, root, "Diamond");
        ConfigXml.Fill(StoreData.m_RoleGoodsList, root, "Role");
        ConfigXml.Fill(StoreData.m_SpecialShopDataList, root, "Special");
    }
}
