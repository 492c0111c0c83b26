/*
 * Holds the game's global stat tables as static lists of row classes and fills them from one XML
 * document. GetGlobelConfigurations loads Config/Global once and passes each list, with its
 * element name, to ConfigXml.Fill. Fill clears the list and then adds one row for each matching
 * child element, so a second load replaces the tables rather than appending to them. ConfigXml.Row
 * looks up each XML attribute as a public field of the same name, so renaming a field without
 * renaming its attribute makes loading throw.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The global tables, read by position. BuildGlobalConfigurations fills them from Config/Global on
/// each map and battle scene load. gLevelUpData[0] holds the level-0 strengthen values, which
/// GetStrengthValue returns boxed, so each field keeps the type its callers unbox to.
/// </summary>
public class GlobalData
{
    public class EnemyData
    {
        public int ID, HP, Force, ParentID, ChildID, ToolID, GameMark, SkillCount, Skill01ID, Skill02ID, Skill03ID;
        public string Name, PrefabName, Skill01Name, Skill02Name, Skill03Name, ShowName, Description;
        public float MoveSpeed, EatSpeed;
    }

    public class ProductorData
    {
        public int ID, HP, ProductCount, CrazyEnergyCount, NeedLevel, Cost;
        public string Name, PrefabName, ShowName, Description, IconName;
        public float ProductTime, CrazyTime, PlaceTime;
    }

    public class FighterData
    {
        /// <summary>
        /// FighterBase.Init copies these fields from the entry whose ID matches the unit's
        /// SpriteInfo.ID. WeaponID and CrazyWeaponID pick entries of gFighterWeaponData by their
        /// ID.
        /// </summary>
        public int ID, HP, Force, FireMaxAngle, WeaponCountOneTime, WeaponID, CrazyWeaponID, NeedLevel, Cost;
        public string Name, PrefabName, ShowName, Description, IconName;
        /// <summary>
        /// Floats are converted with the invariant culture, so the XML must write "1.5" and never
        /// "1,5".
        /// </summary>
        public float FireRate, CrazyTime, PlaceTime;
        public bool WeaponUseGravity;
    }

    public class FighterWeaponData
    {
        public int ID, Force;
        public string Name, PrefabName, AfterHitPrefabName, SkillType;
        public bool UseGravity, SpecialSkill;
        public float Mass, Drag, AnimSpeed, BreakTime, MoveForwardSpeed, MoveUpSpeed, MaxRange;
    }

    public class EnergyData
    {
        /// <summary>
        /// FighterBase splits an uproot refund by gEnergyData[0].Value: Cost 100 with shovel
        /// multiplier 0.5 gives 50, and a Value of 20 then gives 2 full energies and a small one
        /// worth 10.
        /// </summary>
        public int ID, Value;
        public string Name, PrefabName;
        public float Max_Velocity, StayTime, Mass, Drag, MoveTime;
    }

    public class LevelUpData
    {
        public float LevelUpForce, LevelUpCrazyTime, LevelUpHP, LevelUpPlantEnergyValue, LevelUpEnergyTime;
        public int LevelUpEnergyValue, LevelUpPlantHub, LevelUpCrazyHub, LevelUpEnergyCount;
    }

    public class LvData
    {
        public int Exp;
        public string ShowName;
    }

    public class GroundData
    {
        public string GroundType, PrefabName;
    }

    public class CartData
    {
        public float MoveSpeed;
    }

    public static List<EnemyData> gEnemyData = new List<EnemyData>();
    public static List<ProductorData> gProductorData = new List<ProductorData>();
    public static List<FighterData> gFighterData = new List<FighterData>();
    public static List<FighterWeaponData> gFighterWeaponData = new List<FighterWeaponData>();
    public static List<EnergyData> gEnergyData = new List<EnergyData>();
    public static List<LevelUpData> gLevelUpData = new List<LevelUpData>();
    public static List<LvData> gLvData = new List<LvData>();
    public static List<GroundData> gGroundData = new List<GroundData>();
    public static List<CartData> gCartData = new List<CartData>();
}

public class BuildGlobalConfigurations
{
    private static BuildGlobalConfigurations m_instance;

    public static BuildGlobalConfigurations getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BuildGlobalConfigurations();
        }
        return m_instance;
    }

    /// <summary>
    /// A table whose element name matches no child ends up empty instead of keeping its old rows.
    /// </summary>
    public void GetGlobelConfigurations()
    {
        XmlElement root = ConfigXml.Load("Config/Global");
        ConfigXml.Fill(GlobalData.gEnemyData, root, "Enemy");
        ConfigXml.Fill(GlobalData.gProductorData, root, "Productor");
        ConfigXml.Fill(GlobalData.gFighterData, root, "Fighter");
        ConfigXml.Fill(GlobalData.gFighterWeaponData, root, "FighterWeapon");
        ConfigXml.Fill(GlobalData.gEnergyData, root, "Energy");
        ConfigXml.Fill(GlobalData.gLevelUpData, root, "LevelUp");
        ConfigXml.Fill(GlobalData.gLvData, root, "Lv");
        ConfigXml.Fill(GlobalData.gGroundData, root, "Ground");
        ConfigXml.Fill(GlobalData.gCartData, root, "Cart");
    }
}
