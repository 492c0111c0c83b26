/*
 * Holds the player's progress as a lazily created singleton and persists it through PlayerPrefs.
 * Strength upgrade levels map to values through the level-up table at level 0 and through the
 * strength table above it. Cleared-level star counts in m_CrossLevelDic drive unlock checks, star
 * totals and progress. LoadData must run before the collections reflect saved state. SaveData
 * writes most fields and calls PlayerPrefs.Save, while the smaller Save methods only set keys. A
 * player id is fetched from the server on demand and stored, and then a callback resumes the
 * caller's work.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using MiniJSON;


public class PlayerData
{
    private static PlayerData m_playerdata = null;


    //维持储存
    public string m_Guid="0";
    public string m_PlayerName;
    public string m_PlayerIcon;
    public int m_Diamond=0;
    public int m_Money = 0;
    public int m_Energy = 200;//游戏开始时的阳光数
    public int m_CurrentLife;
    public int m_MaxLife;
    public int m_StarNum = 0;
    public int m_Level = 1;

    public int m_Exp = 0;
    public int m_LevelUp = 1;

    /// <summary>
    /// Maps a cleared level id to its star count; a key's presence means the level was cleared, and
    /// ReFreshStar sums the values into m_StarNum.
    /// </summary>
    public Dictionary<int, int> m_CrossLevelDic = new Dictionary<int, int>();


    public int m_AddCardSlotLevel = 0;
    public int m_AddAttackAbleLevel = 0;
    public int m_AddSysProDuceLevel = 0;
    public int m_AddShovelEnergyLevel = 0;
    public int m_AddMagicSugarLevel = 0;
    public int m_AddCrazyTimeLevel = 0;

    public int m_AddHpLevel = 0;//生命力

    public int m_AddBeginEnergyLevel = 0;//开始阳光数
    
    //登录奖励
    public int m_LoginRewardIndex = 0;
    public long m_LoginRewardLastTime = 0;

    /// <summary>
    /// Ids of unlocked plants; GetFreePlant adds every fighter and productor whose NeedLevel is 0.
    /// </summary>
    public List<int> m_PlantItemList = new List<int>();

    /// <summary>
    /// Maps a chip id to the owned count, which is compared against GoodsData.ChipCount for
    /// chip-unlocked goods.
    /// </summary>
    public Dictionary<int, int> m_PlantChipsItemDic = new Dictionary<int, int>();
    /// <summary>
    /// Guide step saved separately by SaveGuide; CleanButton sets it to 99 after a purchase and
    /// opens no shop while it is 23 or below.
    /// </summary>
    public int m_GuideID = 0;

    private NetBase m_GuidRequest=null;
    public int m_SkipCarton = 0;

    public int m_MusicOpen = 1;//背静音量开关
    public int m_SoundOpen = 1;//音效音量开关
    public int m_LifeOpen = 1;//生命力开关
    public int m_EffectOpen = 1;//特效开关

    /// <summary>
    /// Invoked after GetPlayerGuid receives and saves an id; each call replaces it, so only the
    /// latest caller is resumed.
    /// </summary>
    public GetIDSucFuc m_getidsucfuc = null;
    public string m_Version;

    private PlayerData()
    {
        m_PlantItemList = new List<int>();
        m_PlantChipsItemDic = new Dictionary<int, int>();
    }


    /// <summary>
    /// Created on the first call; every later call returns the same instance.
    /// </summary>
    public static PlayerData getInstance()
    {
        if (m_playerdata == null)
        {
            m_playerdata = new PlayerData();
        }
        return m_playerdata;
    }

    public int GetCurrentEnergy()
    { 
        // Overwrites m_Energy with the current level's base value plus the begin-energy strength
        // value; for example, a base of 50 and a value of 25 give 75.
        m_Energy = BuildLevelConfigurations.CurrentLevelData.LevelInformation.BaseValue + (int)GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_BEGINWATER);
        return m_Energy;
    }

    /// <summary>
    /// Returns the stored upgrade level for one strength type, or -1 for NONE and for any value not
    /// listed.
    /// </summary>
    public int GetStrengthLevel(STRENGTH_TPYE tpye)
    {
        switch (tpye)
        {
            case STRENGTH_TPYE.STRENGTH_TPYE_NONE:
                return -1;

            case STRENGTH_TPYE.STRENGTH_TPYE_ATTACK:
                return this.m_AddAttackAbleLevel;

            case STRENGTH_TPYE.STRENGTH_TPYE_BEGINWATER:
                return this.m_AddBeginEnergyLevel;

            case STRENGTH_TPYE.STRENGTH_TPYE_CARDSLOT:
                return this.m_AddCardSlotLevel;

            case STRENGTH_TPYE.STRENGTH_TPYE_CRAZYTIME:
                return this.m_AddCrazyTimeLevel;

            case STRENGTH_TPYE.STRENGTH_TPYE_HP:
                return this.m_AddHpLevel;

            case STRENGTH_TPYE.STRENGTH_TPYE_MAGICSUGAR:
                return this.m_AddMagicSugarLevel;

            case STRENGTH_TPYE.STRENGTH_TPYE_SHOVEL:
                return this.m_AddShovelEnergyLevel;

            case STRENGTH_TPYE.STRENGTH_TPYE_SYSPRODUCE:
                return this.m_AddSysProDuceLevel;
        }
        return -1;
    }

    /// <summary>
    /// At level 0 the base value comes from the first level-up record. A higher level reads
    /// m_LevelValueList[level-1] from the first StrengthData entry of that type, so level 2 reads
    /// index 1. Returns -1 for NONE or when no entry matches; the boxed type depends on what the
    /// tables hold.
    /// </summary>
    public object GetStrengthValue(STRENGTH_TPYE tpye)
    {
        int level = 0;
        switch (tpye)
        {
            case STRENGTH_TPYE.STRENGTH_TPYE_NONE:
                return -1;

            case STRENGTH_TPYE.STRENGTH_TPYE_ATTACK:
                level= this.m_AddAttackAbleLevel;
                break;

            case STRENGTH_TPYE.STRENGTH_TPYE_BEGINWATER:
                level= this.m_AddBeginEnergyLevel;
                break;

            case STRENGTH_TPYE.STRENGTH_TPYE_CARDSLOT:
                level= this.m_AddCardSlotLevel;
                break;

            case STRENGTH_TPYE.STRENGTH_TPYE_CRAZYTIME:
                level= this.m_AddCrazyTimeLevel;
                break;

            case STRENGTH_TPYE.STRENGTH_TPYE_HP:
                level= this.m_AddHpLevel;
                break;

            case STRENGTH_TPYE.STRENGTH_TPYE_MAGICSUGAR:
                level= this.m_AddMagicSugarLevel;
                break;

            case STRENGTH_TPYE.STRENGTH_TPYE_SHOVEL:
                level= this.m_AddShovelEnergyLevel;
                break;

            case STRENGTH_TPYE.STRENGTH_TPYE_SYSPRODUCE:
                level= this.m_AddSysProDuceLevel;
                break;
        }

        if (level == 0)
        {
            switch (tpye)
            {
                case STRENGTH_TPYE.STRENGTH_TPYE_NONE:
                    break;

                case STRENGTH_TPYE.STRENGTH_TPYE_ATTACK:
                    return GlobalData.gLevelUpData[0].LevelUpForce;

                case STRENGTH_TPYE.STRENGTH_TPYE_BEGINWATER:
                    return GlobalData.gLevelUpData[0].LevelUpEnergyValue;

                case STRENGTH_TPYE.STRENGTH_TPYE_CARDSLOT:
                    return GlobalData.gLevelUpData[0].LevelUpPlantHub;

                case STRENGTH_TPYE.STRENGTH_TPYE_CRAZYTIME:
                    return GlobalData.gLevelUpData[0].LevelUpCrazyTime;

                case STRENGTH_TPYE.STRENGTH_TPYE_HP:
                    return GlobalData.gLevelUpData[0].LevelUpHP;

                case STRENGTH_TPYE.STRENGTH_TPYE_MAGICSUGAR:
                    return GlobalData.gLevelUpData[0].LevelUpCrazyHub;

                case STRENGTH_TPYE.STRENGTH_TPYE_SHOVEL:
                    return GlobalData.gLevelUpData[0].LevelUpPlantEnergyValue;

                case STRENGTH_TPYE.STRENGTH_TPYE_SYSPRODUCE:
                    return GlobalData.gLevelUpData[0].LevelUpEnergyCount;
            }
        }
        else
        {
            foreach (StrengObj strenth in StrengthData.m_StrengthList)
            {
                if (strenth.m_StrengthTpye == tpye)
                {
                    // The stored level must not exceed the number of entries in m_LevelValueList,
                    // or the indexer throws.
                    return strenth.m_LevelValueList[level-1];
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Raises one upgrade level by one without checking m_MaxLevel or saving; NONE changes nothing.
    /// </summary>
    public void AddStrengthLevel(STRENGTH_TPYE tpye)
    {
        switch (tpye)
        {
            case STRENGTH_TPYE.STRENGTH_TPYE_NONE:
                break;

            case STRENGTH_TPYE.STRENGTH_TPYE_ATTACK:
                this.m_AddAttackAbleLevel++;
                break;

            case STRENGTH_TPYE.STRENGTH_TPYE_BEGINWATER:
                this.m_AddBeginEnergyLevel++;
                break;

            case STRENGTH_TPYE.STRENGTH_TPYE_CARDSLOT:
                this.m_AddCardSlotLevel++;
                break;

            case STRENGTH_TPYE.STRENGTH_TPYE_CRAZYTIME:
                this.m_AddCrazyTimeLevel++;
                break;

            case STRENGTH_TPYE.STRENGTH_TPYE_HP:
                this.m_AddHpLevel++;
                break;

            case STRENGTH_TPYE.STRENGTH_TPYE_MAGICSUGAR:
                this.m_AddMagicSugarLevel++;
                break;

            case STRENGTH_TPYE.STRENGTH_TPYE_SHOVEL:
                this.m_AddShovelEnergyLevel++;
                break;

            case STRENGTH_TPYE.STRENGTH_TPYE_SYSPRODUCE:
                this.m_AddSysProDuceLevel++;
                break;
        }
    }

    /// <summary>
    /// Returns true while the goods stay locked. Chip goods unlock once owned chips reach
    /// ChipCount, star goods once m_StarNum reaches StarCount, level goods once NeedLevel is
    /// cleared, and level-up goods once m_LevelUp reaches NeedLevelUp. MUSTDIAMOND goods are never
    /// locked, while NONE and unlisted types are always locked. For example, 12 stars against a
    /// StarCount of 10 unlocks.
    /// </summary>
    public bool CheckRoleShopItemIsLock(GoodsData data)
    {
        switch (data.ConditionType)
        {
            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_NONE:
                Debug.Log("ConditionType == NONE");
                return true;

            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_CHIPS:
                if (m_PlantChipsItemDic.ContainsKey(data.ChipID))
                {
                    if (m_PlantChipsItemDic[data.ChipID] >= data.ChipCount)
                    {
                        return false;
                    }
                    else 
                        return true;
                }
                return true;

            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_STAR:
                if (m_StarNum >= data.StarCount)
                {
                    return false;
                }
                else
                    return true;

            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_LEVEL:
                if (m_CrossLevelDic.ContainsKey(data.NeedLevel))
                {
                    return false;
                }
                return true;

            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_LEVELUP:
                if (m_LevelUp >= data.NeedLevelUp)
                {
                    return false;
                }
                else
                    return true;

            case ROLEGOODS_UNLOCKTYPE.ROLEGOODS_UNLOCKTYPE_MUSTDIAMOND:
                return false;
        }
        return true;
    }

    /// <summary>
    /// Builds level info with the stored star count for cleared levels, or with the plain
    /// constructor otherwise; the id must exist in MapLevelData or the dictionary lookup throws.
    /// </summary>
    public UseLevelInformation GetMapDataByID(int id)
    {
        UseLevelInformation ul;
        if (m_CrossLevelDic.ContainsKey(id))
        {
            ul = new UseLevelInformation(MapLevelData.m_MapLevelDataDic[id], m_CrossLevelDic[id]);
        }
        else
        {
            Debug.Log(string.Empty);
            if (!MapLevelData.m_MapLevelDataDic.ContainsKey(id))
            {
                Debug.Log(id);
            }

            ul = new UseLevelInformation(MapLevelData.m_MapLevelDataDic[id]);
        }
        return ul;
    }

    /// <summary>
    /// For cleared levels, uses the given star count instead of the stored one, lowered by one when
    /// positive, so 3 becomes 2 and 0 stays 0; uncleared levels get the plain constructor.
    /// </summary>
    public UseLevelInformation GetMapDataByIDAndFactStar(int id,int star)
    {
        UseLevelInformation ul;
        if (m_CrossLevelDic.ContainsKey(id))
        {
            if (star > 0)
            {
                star--;
            }
            ul = new UseLevelInformation(MapLevelData.m_MapLevelDataDic[id],star);
        }
        else
        {
            ul = new UseLevelInformation(MapLevelData.m_MapLevelDataDic[id]);
        }
        return ul;
    }

    /// <summary>
    /// Level 101 is always open. A subordinate level opens on its own condition: a cleared
    /// prerequisite with at least one star, a player level-up at or above the requirement, or
    /// enough total stars. Main levels, and subordinate ones with other condition types, are open
    /// only if already in m_CrossLevelDic.
    /// </summary>
    public bool CheckMapLevelOpen(int id, UseLevelInformation data)
    {
        if (id == 101)
        {
            return true;
        }
        if (data.m_MainOrSubordination == LEVELTYPE.LEVELTYPE_SUBORDINATION)
        {
            switch (data.m_OpenConditionType)
            {
                    case OPENLEVEL_CONDITIONTYPE.OPENLEVEL_CONDITIONTYPE_LEVEL:
                    if (m_CrossLevelDic.ContainsKey(data.m_OpenLevelID) && m_CrossLevelDic[data.m_OpenLevelID] >= 1)
                    {
                        return true;
                    }
                    return false;
                case OPENLEVEL_CONDITIONTYPE.OPENLEVEL_CONDITIONTYPE_LEVELUP:
                    if (getInstance().m_LevelUp >= data.m_OpenLevelUp)
                    {
                        return true;
                    }
                    return false;
                case OPENLEVEL_CONDITIONTYPE.OPENLEVEL_CONDITIONTYPE_STARNUM:
                    if (getInstance().m_StarNum >= data.m_OpenStarNum)
                    {
                        return true;
                    }
                    return false;
            }
        }
        if (m_CrossLevelDic.ContainsKey(id))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Recomputes the total from scratch so it always equals the sum of the stored per-level stars;
    /// for example, 3, 2 and 1 give 6.
    /// </summary>
    public void ReFreshStar()
    {
        m_StarNum = 0;
        foreach (int key in m_CrossLevelDic.Keys)
        {
            m_StarNum += m_CrossLevelDic[key];
        }    
    }

    public bool CheckPlantIsOpen(int id)
    {
        return m_PlantItemList.Contains(id);
    }

    /// <summary>
    /// Starts an asynchronous registration request keyed by the device identifier and channel; the
    /// callback runs only after a successful reply.
    /// </summary>
    public void GetPlayerGuid(GetIDSucFuc getidfuc)
    {
        m_getidsucfuc = getidfuc;
        m_GuidRequest = new NetBase(NetConfig.RegAdress);
        m_GuidRequest.AddValue("userKey", SystemInfo.deviceUniqueIdentifier);
        m_GuidRequest.AddValue("channel", UiProperties.ChannelNum);
        m_GuidRequest.m_func = GetPlayerSucced;
        m_GuidRequest.send();
    }

    private void GetPlayerSucced(string json)
    {
        // A reply starting with "-1" counts as failure: no id is stored and the callback is not
        // invoked, so the pending caller is dropped.
        if (json.StartsWith("-1"))
        {
            return;
        }

        Dictionary<string, object> reply = Json.Deserialize(json) as Dictionary<string, object>;

        getInstance().m_Guid = reply["userId"].ToString();

        // Saves everything, not just the id, so any other unsaved changes are persisted too.
        SaveData();

        if (m_getidsucfuc != null)
        {
            m_getidsucfuc();
        }
    }

    /// <summary>
    /// Writes progress, upgrades and collections (as JSON strings), saves the purchase log, then
    /// writes to disk with PlayerPrefs.Save. Guide, settings, skip and version keys are left to
    /// their own methods.
    /// </summary>
    public void SaveData()
    {
        PlayerPrefs.SetString("m_Guid", m_Guid);
        PlayerPrefs.SetString("m_PlayerName", m_PlayerName);
        PlayerPrefs.SetString("m_PlayerIcon", m_PlayerIcon);
        PlayerPrefs.SetInt("m_Diamond", m_Diamond);
        PlayerPrefs.SetInt("m_Money", m_Money);
        PlayerPrefs.SetInt("m_StarNum", m_StarNum);
        PlayerPrefs.SetInt("m_Level", m_Level);
        PlayerPrefs.SetInt("m_Exp", m_Exp);
        PlayerPrefs.SetInt("m_LevelUp", m_LevelUp);

        PlayerPrefs.SetInt("m_AddCardSlotLevel", m_AddCardSlotLevel);
        PlayerPrefs.SetInt("m_AddAttackAbleLevel", m_AddAttackAbleLevel);
        PlayerPrefs.SetInt("m_AddSysProDuceLevel", m_AddSysProDuceLevel);
        PlayerPrefs.SetInt("m_AddShovelEnergyLevel", m_AddShovelEnergyLevel);
        PlayerPrefs.SetInt("m_AddMagicSugarLevel", m_AddMagicSugarLevel);
        PlayerPrefs.SetInt("m_AddCrazyTimeLevel", m_AddCrazyTimeLevel);
        PlayerPrefs.SetInt("m_AddHpLevel", m_AddHpLevel);
        PlayerPrefs.SetInt("m_AddBeginEnergyLevel", m_AddBeginEnergyLevel);

        PlayerPrefs.SetString("m_PlantItemList", Json.Serialize(m_PlantItemList));
        PlayerPrefs.SetString("m_PlantChipsItemDic", Json.Serialize(m_PlantChipsItemDic));
        PlayerPrefs.SetString("m_CrossLevelDic", Json.Serialize(m_CrossLevelDic));

        PlayerPrefs.SetInt("m_LoginRewardIndex", m_LoginRewardIndex);
        // Stored as a string because PlayerPrefs has no long setter; LoadData parses it back.
        PlayerPrefs.SetString("m_LoginRewardLastTime", m_LoginRewardLastTime.ToString());


        LogMananger.getInstance().SaveLog();

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Sets only the currency and plant keys and does not call PlayerPrefs.Save.
    /// </summary>
    public void SavePossession()
    {
        PlayerPrefs.SetInt("m_Diamond", m_Diamond);
        PlayerPrefs.SetInt("m_Money", m_Money);
        PlayerPrefs.SetString("m_PlantItemList", Json.Serialize(m_PlantItemList));
    }

    public void SaveGuid()
    {
        PlayerPrefs.SetString("m_Guid", m_Guid);
    }

    /// <summary>
    /// Restores state, using defaults for missing keys. Plant, chip and level collections keep
    /// their current contents when the saved string is the empty-array default. Free plants are
    /// merged in after loading, and stars are recomputed last so m_StarNum matches the loaded
    /// levels.
    /// </summary>
    public void LoadData()
    {
        m_Guid = PlayerPrefs.GetString("m_Guid", "0");
        
        m_PlayerName = PlayerPrefs.GetString("m_PlayerName", "none");
        m_PlayerIcon = PlayerPrefs.GetString("m_PlayerIcon", "m_PlayerIcon");
        m_Diamond = PlayerPrefs.GetInt("m_Diamond", 0);
        m_Money = PlayerPrefs.GetInt("m_Money", 0);

        // Debug mode replaces the loaded currency with fixed large amounts.
        if(UiProperties.DebugMod)
        {
            m_Money = 999999;
            m_Diamond = 9999;
        }

        m_StarNum = PlayerPrefs.GetInt("m_StarNum", 0);
        m_Level = PlayerPrefs.GetInt("m_Level", 0);
       

        m_Exp = PlayerPrefs.GetInt("m_Exp", 0);
        m_LevelUp = PlayerPrefs.GetInt("m_LevelUp", 1);

        m_AddCardSlotLevel = PlayerPrefs.GetInt("m_AddCardSlotLevel",0);
        m_AddAttackAbleLevel = PlayerPrefs.GetInt("m_AddAttackAbleLevel", 0);
        m_AddSysProDuceLevel = PlayerPrefs.GetInt("m_AddSysProDuceLevel", 0);
        m_AddShovelEnergyLevel = PlayerPrefs.GetInt("m_AddShovelEnergyLevel", 0);
        m_AddMagicSugarLevel = PlayerPrefs.GetInt("m_AddMagicSugarLevel", 0);
        m_AddCrazyTimeLevel = PlayerPrefs.GetInt("m_AddCrazyTimeLevel", 0);
        m_AddHpLevel = PlayerPrefs.GetInt("m_AddHpLevel",0);
        m_AddBeginEnergyLevel = PlayerPrefs.GetInt("m_AddBeginEnergyLevel", 0);


        string m_PlantChipsItemDicStr = PlayerPrefs.GetString("m_PlantChipsItemDic", "[]");
        string m_CrossLevelDicStr = PlayerPrefs.GetString("m_CrossLevelDic", "[]");


        LoadPlant();

        // MiniJSON returns integers as long, so each value is unboxed as long before narrowing to
        // int; keys come back as strings and are parsed.
        if (m_PlantChipsItemDicStr != "[]")
        {
            Dictionary<string, object> storedChips = Json.Deserialize(m_PlantChipsItemDicStr) as Dictionary<string, object>;
            m_PlantChipsItemDic.Clear();
            foreach (KeyValuePair<string, object> kp in storedChips)
            {
                m_PlantChipsItemDic.Add(Int32.Parse(kp.Key), (int)(long)kp.Value);
            }
        }

        if (m_CrossLevelDicStr != "[]")
        {
            Dictionary<string, object> storedLevels = Json.Deserialize(m_CrossLevelDicStr) as Dictionary<string, object>;
            m_CrossLevelDic.Clear();
            foreach (KeyValuePair<string, object> kp in storedLevels)
            {
                m_CrossLevelDic.Add(int.Parse(kp.Key), (int)(long)kp.Value);
            }
        }
        GetFreePlant();
        m_GuideID = PlayerPrefs.GetInt("m_GuideID", 0);

        // A saved guide step of 16 resumes at 17.
        if(m_GuideID == 16)
        {
            m_GuideID++;
        }

        m_LoginRewardIndex = PlayerPrefs.GetInt("m_LoginRewardIndex", 0);
        m_LoginRewardLastTime = long.Parse(PlayerPrefs.GetString("m_LoginRewardLastTime", "0"));

        ReFreshStar();
    }

    /// <summary>
    /// Each id with NeedLevel 0 is added once, whether or not it was already saved, so repeated
    /// calls add nothing new.
    /// </summary>
    public void GetFreePlant()
    {
        foreach (GlobalData.FighterData data in GlobalData.gFighterData)
        {
            if (data.NeedLevel == 0)
            {
                if (!m_PlantItemList.Contains(data.ID))
                {
                    m_PlantItemList.Add(data.ID);
                }
            }
        }

        foreach (GlobalData.ProductorData data in GlobalData.gProductorData)
        {
            if (data.NeedLevel == 0)
            {
                if (!m_PlantItemList.Contains(data.ID))
                {
                    m_PlantItemList.Add(data.ID);
                }
            }
        }
    }

    /// <summary>
    /// Adds experience and levels up at most once per call, carrying the remainder: with 120 exp
    /// against a requirement of 100, m_LevelUp rises by one and 20 remains. Once m_LevelUp exceeds
    /// 100, experience is reset to 0 instead. gLvData must have at least m_LevelUp entries.
    /// </summary>
    public void AddExp(int exp)
    {
        m_Exp += exp;

        if (m_LevelUp > 100)
        {
            m_Exp = 0;
            return;
        }

        if (m_Exp >= GlobalData.gLvData[m_LevelUp - 1].Exp)
        {
            m_Exp -= GlobalData.gLvData[m_LevelUp - 1].Exp;
            m_LevelUp++;
        }
    }

    public void SaveGuide()
    {
        PlayerPrefs.SetInt("m_GuideID", m_GuideID);
    }

    public int GetProgress()
    {
        // Percentage of cleared levels out of UiProperties.levelNum, truncated; for example, 5 of
        // 20 gives 25.
        return (int)(((float)m_CrossLevelDic.Count / (float)UiProperties.levelNum) * 100);
    }

    public void LoadPlant()
    {
        // Uses the same empty-array guard as LoadData: the current list is kept when nothing was
        // saved.
        string m_PlantItemListStr = PlayerPrefs.GetString("m_PlantItemList", "[]");

        if (m_PlantItemListStr != "[]")
        {
            List<System.Object> storedPlants = Json.Deserialize(m_PlantItemListStr) as List<System.Object>;
            m_PlantItemList.Clear();
            for (int i = 0; i < storedPlants.Count; i++)
            {
                m_PlantItemList.Add((int)(long)storedPlants[i]);
            }
        }
    }

    /// <summary>
    /// Settings are saved under their own keys without PlayerPrefs.Save; LoadSetup defaults each of
    /// them to 1.
    /// </summary>
    public void SaveSetup()
    {
        PlayerPrefs.SetInt("m_MusicOpen", m_MusicOpen);
        PlayerPrefs.SetInt("m_SoundOpen", m_SoundOpen);
        PlayerPrefs.SetInt("m_LifeOpen", m_LifeOpen);
        PlayerPrefs.SetInt("m_EffectOpen", m_EffectOpen);
    }

    public void LoadSetup()
    {
        m_MusicOpen = PlayerPrefs.GetInt("m_MusicOpen", 1);
        m_SoundOpen = PlayerPrefs.GetInt("m_SoundOpen", 1);
        m_LifeOpen = PlayerPrefs.GetInt("m_LifeOpen", 1);
        m_EffectOpen = PlayerPrefs.GetInt("m_EffectOpen", 1);
    }


    public void SaveSkipCarton()
    {
        PlayerPrefs.SetInt("m_SkipCarton", m_SkipCarton);
    }

    public void LoadSkipCarton()
    {
        m_SkipCarton = PlayerPrefs.GetInt("m_SkipCarton", 0);
    }

    public void SaveVersion()
    {
        PlayerPrefs.SetString("m_Version", m_Version);
    }

    public string LoadVersion()
    {
        // Falls back to the build's VersionString when no version was saved, and caches the result
        // in m_Version.
        return m_Version = PlayerPrefs.GetString("m_Version",UiProperties.VersionString);
    }
}
