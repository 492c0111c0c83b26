using System.Globalization;
using System.Xml;

/// <summary>
/// Fills StrengthData from Config/Strength. Each item has one Level element per level from 0 to
/// m_MaxLevel: its Cost and Description are those shown at that level, and its Value (absent at
/// the max level) the effect of the next level. GetStrengthValue returns the values boxed, so they
/// are boxed as the type their callers unbox to: int for card slots, begin water, magic sugar and
/// produce, float for attack, HP, crazy time and shovel.
/// </summary>
public class BuildStrengthConfigurations
{
    private static BuildStrengthConfigurations m_instance;

    public static BuildStrengthConfigurations getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BuildStrengthConfigurations();
        }
        return m_instance;
    }

    public void GetStrengthConfigurations()
    {
        StrengthData.m_StrengthList.Clear();
        foreach (XmlNode node in ConfigXml.Load("Config/Strength").SelectNodes("Strength"))
        {
            StrengObj item = ConfigXml.Row<StrengObj>(node);
            STRENGTH_TPYE type = item.m_StrengthTpye;
            bool isInt = type == STRENGTH_TPYE.STRENGTH_TPYE_CARDSLOT || type == STRENGTH_TPYE.STRENGTH_TPYE_BEGINWATER
                || type == STRENGTH_TPYE.STRENGTH_TPYE_MAGICSUGAR || type == STRENGTH_TPYE.STRENGTH_TPYE_SYSPRODUCE;
            foreach (XmlElement level in node.SelectNodes("Level"))
            {
                item.m_CostList.Add(int.Parse(level.GetAttribute("Cost")));
                item.m_DescriptionList.Add(level.GetAttribute("Description"));
                string value = level.GetAttribute("Value");
                if (value != string.Empty)
                {
                    item.m_LevelValueList.Add(isInt ? (object)int.Parse(value) : float.Parse(value, CultureInfo.InvariantCulture));
                }
            }
            StrengthData.m_StrengthList.Add(item);
        }
    }
}
