/*
 * Checks rules that the shipped config data must keep, through the game's own classes, and every
 * test begins with Fresh. Fresh runs the loaders and builds a new player who owns only the free
 * units. One test steps each strength type from level 0 to its maximum. One opens side and main
 * map levels by each kind of condition. One feeds CalculateStar chosen battle marks. The tests
 * share the game's statics (the PlayerData singleton and the GameData and CartManager fields), so
 * each test sets every value it reads before asserting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's rules that rest on the shipped data (src/Resources/Config), through the game's own
/// classes after the loaders the game runs.
/// </summary>
public class DataRulesTests
{
    /// <summary>
    /// GetStrengthValue returns object, so these two lists record which types box an int and which
    /// box a float; unboxing with the other cast would throw InvalidCastException.
    /// </summary>
    static readonly STRENGTH_TPYE[] IntTypes = { STRENGTH_TPYE.STRENGTH_TPYE_CARDSLOT, STRENGTH_TPYE.STRENGTH_TPYE_BEGINWATER,
        STRENGTH_TPYE.STRENGTH_TPYE_MAGICSUGAR, STRENGTH_TPYE.STRENGTH_TPYE_SYSPRODUCE };
    static readonly STRENGTH_TPYE[] FloatTypes = { STRENGTH_TPYE.STRENGTH_TPYE_ATTACK, STRENGTH_TPYE.STRENGTH_TPYE_HP,
        STRENGTH_TPYE.STRENGTH_TPYE_CRAZYTIME, STRENGTH_TPYE.STRENGTH_TPYE_SHOVEL };

    // A fresh player (a registered one, so the UIManager asks no server) on the map's data.
    static PlayerData Fresh()
    {
        Scenes.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("m_Guid", "1");
        // The loaders run before LoadData, and before the tests read tables such as
        // StrengthData.m_StrengthList and MapLevelData.m_MapLevelDataDic.
        BuildGlobalConfigurations.getInstance().GetGlobelConfigurations();
        BuildMapLevelDataConfigurations.getInstance().GetMapLevelDataConfigurations();
        BuildStrengthConfigurations.getInstance().GetStrengthConfigurations();
        PlayerData pd = PlayerData.getInstance();
        pd.LoadData();
        // Clearing crossed levels and owned units, then calling GetFreePlant, leaves exactly the
        // units a new player gets, whatever an earlier test saved.
        pd.m_CrossLevelDic.Clear();
        pd.m_PlantItemList.Clear();
        pd.GetFreePlant();
        return pd;
    }

    [Fact]
    public void StrengthValuesUnboxAsTheirCallersDoAndGrowEachLevel()
    {
        PlayerData pd = Fresh();
        // The first battle must fill every card slot with the units a new player owns.
        Assert.True(pd.m_PlantItemList.Count >= (int)pd.GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_CARDSLOT));
        foreach (STRENGTH_TPYE t in IntTypes.Concat(FloatTypes))
        {
            // First throws InvalidOperationException if a type has no row in the strength list.
            int max = StrengthData.m_StrengthList.First(s => s.m_StrengthTpye == t).m_MaxLevel;
            // Starting at float.MinValue makes level 0 always pass; int values are widened to
            // float so both kinds compare the same way.
            float last = float.MinValue;
            for (int level = 0; level <= max; level++)
            {
                Assert.Equal(level, pd.GetStrengthLevel(t));
                object v = pd.GetStrengthValue(t);
                float value = IntTypes.Contains(t) ? (int)v : (float)v;
                Assert.True(value > last, t + " level " + level);
                last = value;
                // For a maximum of 3, levels 0 through 3 are checked (four values), and the fourth
                // AddStrengthLevel call, past the maximum, is not asserted.
                pd.AddStrengthLevel(t);
            }
        }
    }

    [Fact]
    public void MapLevelsOpenByTheirConditions()
    {
        PlayerData pd = Fresh();
        // Builds the player's view of every map level id the data holds.
        UseLevelInformation[] levels = MapLevelData.m_MapLevelDataDic.Keys.Select(id => pd.GetMapDataByID(id)).ToArray();
        bool Open(UseLevelInformation u) => pd.CheckMapLevelOpen(u.m_ID, u);
        // Throws if the data has no side level with that condition type.
        UseLevelInformation Side(OPENLEVEL_CONDITIONTYPE c) => levels.First(u =>
            u.m_MainOrSubordination == LEVELTYPE.LEVELTYPE_SUBORDINATION && u.m_OpenConditionType == c);

        Assert.True(Open(pd.GetMapDataByID(101)));
        UseLevelInformation main = levels.First(u => u.m_ID != 101 && u.m_MainOrSubordination == LEVELTYPE.LEVELTYPE_MAIN);
        Assert.False(Open(main));
        pd.m_CrossLevelDic[main.m_ID] = 0;   // a win on the level before records it with 0 stars
        Assert.True(Open(main));

        UseLevelInformation byLevel = Side(OPENLEVEL_CONDITIONTYPE.OPENLEVEL_CONDITIONTYPE_LEVEL);
        // The named level counts as crossed only with at least one star; a 0-star record is not
        // enough.
        pd.m_CrossLevelDic[byLevel.m_OpenLevelID] = 0;
        Assert.False(Open(byLevel));
        pd.m_CrossLevelDic[byLevel.m_OpenLevelID] = 1;
        Assert.True(Open(byLevel));

        UseLevelInformation byLevelUp = Side(OPENLEVEL_CONDITIONTYPE.OPENLEVEL_CONDITIONTYPE_LEVELUP);
        // Each pass adds the experience listed for the current level (index m_LevelUp - 1), so the
        // player rises one level at a time, and the side level is checked closed at each level
        // below the one it needs.
        while (pd.m_LevelUp < byLevelUp.m_OpenLevelUp)
        {
            Assert.False(Open(byLevelUp));
            pd.AddExp(GlobalData.gLvData[pd.m_LevelUp - 1].Exp);
        }
        Assert.True(Open(byLevelUp));

        UseLevelInformation byStars = Side(OPENLEVEL_CONDITIONTYPE.OPENLEVEL_CONDITIONTYPE_STARNUM);
        // The threshold is checked exactly: one star short stays closed, and the exact count opens
        // it.
        pd.m_StarNum = byStars.m_OpenStarNum - 1;
        Assert.False(Open(byStars));
        pd.m_StarNum = byStars.m_OpenStarNum;
        Assert.True(Open(byStars));
    }

    [Fact]
    public void CalculateStarGivesTheBestTierWhoseTargetsHold()
    {
        Fresh();
        new GameObject("tk2dCamera").AddComponent<tk2dCamera>();
        // Level 1-2: tier 2 = no enemy home, none past column 3; tier 3 = also no cart lost, fewer
        // than 3 units lost and 10 placed, none past column 4, nothing placed at column 2 or left.
        UIManager.getInstance().m_CurrentLevelName = PlayerData.getInstance().GetMapDataByID(102).m_LevelName;
        // Loads the level whose name was just set on UIManager; its Stars table is what
        // CalculateStar judges against.
        BuildLevelConfigurations.getInstance().GetLevelXmlData();
        GameData gd = new GameObject("GameData").AddComponent<GameData>();
        gd.StarsData = BuildLevelConfigurations.CurrentLevelData.Stars;
        // Sets the six static marks that CalculateStar reads.
        void Play(int home, bool cartLost, int lost, int placed, int attackCol, int placeCol)
        {
            GameData._EnemyWinCount = home;
            CartManager.LoseCarts = cartLost;
            GameData._GameLostMarks = lost;
            GameData._GamePlaceMarks = placed;
            GameData._EnemyAttackCol = attackCol;
            GameData._PlantPlaceCol = placeCol;
        }

        // This baseline meets every tier-3 target with one step to spare each: 2 lost of fewer
        // than 3, 9 placed of fewer than 10, attack at column 4, placing at column 3.
        Play(0, false, 2, 9, 4, 3);
        Assert.Equal(3, gd.CalculateStar());
        // Each action breaks exactly one tier-3 target by one step while tier 2 still holds, so
        // the result must drop to 2; Play restores the baseline before each one.
        foreach (System.Action miss in new System.Action[] { () => CartManager.LoseCarts = true, () => GameData._GameLostMarks = 3,
            () => GameData._GamePlaceMarks = 10, () => GameData._EnemyAttackCol = 3, () => GameData._PlantPlaceCol = 2 })
        {
            Play(0, false, 2, 9, 4, 3);
            miss();
            Assert.Equal(2, gd.CalculateStar());
        }
        // One enemy home breaks tier 2, so 1 star is the floor.
        Play(1, false, 0, 0, 9, 9);
        Assert.Equal(1, gd.CalculateStar());
        // An enemy reaching column 2 is past column 3, which alone drops the result to 1.
        Play(0, false, 0, 0, 2, 9);
        Assert.Equal(1, gd.CalculateStar());
    }
}
