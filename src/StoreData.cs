/*
 * Static shop tables shared across the game: goods lists by currency, special-shop entries and
 * strength upgrade definitions, all filled elsewhere and read by shop and player code.
 */
using System.Collections;
using System.Collections.Generic;


public class StoreData
{
    public static List<GoodsData> m_GoldGoodsList = new List<GoodsData>();

    public static List<GoodsData> m_DiamondGoodsList = new List<GoodsData>();

    public static List<GoodsData> m_RoleGoodsList = new List<GoodsData>();

    /// <summary>
    /// CleanButton uses element 0 for the cleaner's price and goods id, so the list must hold at
    /// least one entry before a click.
    /// </summary>
    public static List<SpecialShopData> m_SpecialShopDataList = new List<SpecialShopData>();
}


public class GoodsData
{
    public int ID = 0;
    public int GoodsCount = 0;
    public int GoodsID = 0;
    public string Name = string.Empty;
    public string GoodsType = string.Empty;
    public int NeedLevel = 0;
    public int NeedLevelUp = 0;
    public int Golds = 0;
    public int Diamonds = 0;
    public float RMB = 0;
    public bool NeedChips = false;
    public int ChipID = 0;
    public string ChipName = string.Empty;
    public int ChipCount = 0;
    public int StarCount = 0;
    public string PrefabName = string.Empty;
    public string Tips = string.Empty;
    /// <summary>
    /// Selects which requirement PlayerData.CheckRoleShopItemIsLock compares: ChipID with
    /// ChipCount, StarCount, NeedLevel or NeedLevelUp.
    /// </summary>
    public ROLEGOODS_UNLOCKTYPE ConditionType;
    public string LevelName = string.Empty;
    public int DiamondsPayIndex=1;
}

public class StrengObj
{
    public int m_id = 0;//编号
    public string m_name;
    public string m_IconName;
    public string m_IconBGName;
    public int m_MaxLevel = 0;//等级上限
    public int m_ParentID;                   //父节点
    public STRENGTH_TPYE m_StrengthTpye;//类型
    public ArrayList m_CostList = new ArrayList();//扣除金币
    public ArrayList m_DescriptionList = new ArrayList();//描述信息
    /// <summary>
    /// Indexed by upgrade level minus one in PlayerData.GetStrengthValue.
    /// </summary>
    public ArrayList m_LevelValueList = new ArrayList();//等级对应的数值
    public int m_LimtLevelOpen;
    public int m_ChildID;
}

public class StrengthData
{
    public static List<StrengObj> m_StrengthList = new List<StrengObj>();
}
