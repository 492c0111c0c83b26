/// <summary>
/// Common view of a producer or fighter entry, used to fill the selection slots.
/// </summary>
public class PlantData
{
    public int m_id;
    public SPRITE_INFO m_SpriteType;
    public string m_Description;
    public string m_Name;
    public float m_CDTime;
    public int m_Cost;

    public PlantData(GlobalData.ProductorData p)
    {
        m_id = p.ID;
        // 名字 来自读取Productor.tab
        m_Name = p.ShowName;
        // 种子图片 是枚举 SPRITE_INFO:PRODUCTOR
        m_SpriteType = SPRITE_INFO.Productor;
        // 说明 来自文件
        m_Description = p.Description;
        // CD
        m_CDTime = p.PlaceTime;
        // 种这个需要多少钱 来自文件
        m_Cost = p.Cost;
    }

    public PlantData(GlobalData.FighterData f)
    {
        m_id = f.ID;
        // 名字 来自文件
        m_Name = f.ShowName;
        // 种子图片 是枚举 SPRITE_INFO:FIGHTER
        m_SpriteType = SPRITE_INFO.Fighter;
        // 说明 来自文件
        m_Description = f.Description;
        // CD
        m_CDTime = f.PlaceTime;
        // 种这个需要多少钱 来自文件
        m_Cost = f.Cost;
    }
}
