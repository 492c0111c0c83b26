using System.Xml;

/// <summary>
/// Loads the battle level named by UIManager.m_CurrentLevelName (set from the map level's
/// m_LevelName before scene 4 loads) from Config/Levels, into CurrentLevelData. A battle scene
/// started directly has no name, and gets the first level.
/// </summary>
public class BuildLevelConfigurations
{
    public const string FirstLevelName = "Level_101";

    public static LevelData CurrentLevelData = new LevelData();

    private static BuildLevelConfigurations m_instance;

    public static BuildLevelConfigurations getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BuildLevelConfigurations();
        }
        return m_instance;
    }

    public void GetLevelXmlData()
    {
        string name = UIManager.getInstance().m_CurrentLevelName;
        if (string.IsNullOrEmpty(name))
        {
            name = FirstLevelName;
        }
        XmlElement root = ConfigXml.Load("Config/Levels/" + name);
        LevelData ld = new LevelData();
        ld.CurrentLevelName = name;
        ld.LevelInformation = ConfigXml.Row<LevelData.LevelInfo>(root);
        foreach (XmlNode node in root.SelectNodes("Wave"))
        {
            LevelData.LevelWaveData wave = ConfigXml.Row<LevelData.LevelWaveData>(node);
            ConfigXml.Fill(wave.WaveEnemyList, node, "Enemy");
            ld.WaveDList.Add(wave);
        }
        ConfigXml.Fill(ld.GroundList.SpecialGroundData, root, "Ground");
        ConfigXml.Fill(ld.Stars, root, "Star");
        CurrentLevelData = ld;
    }
}
