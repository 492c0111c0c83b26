using System.Xml;

/// <summary>
/// Fills UiProperties.UiPropertieDict with the UI texts of Config/UiProperties (Key attribute,
/// text as content).
/// </summary>
public class BuildUiProperties
{
    private static BuildUiProperties m_instance;

    public static BuildUiProperties getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BuildUiProperties();
        }
        return m_instance;
    }

    public void GetUiProperties()
    {
        UiProperties.UiPropertieDict.Clear();
        foreach (XmlElement node in ConfigXml.Load("Config/UiProperties").SelectNodes("Text"))
        {
            UiProperties.UiPropertieDict[node.GetAttribute("Key")] = node.InnerText;
        }
    }
}
