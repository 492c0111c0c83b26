/*
 * Copies player money, diamond and star counts into text meshes every frame. On request it also
 * fills the level title, experience text and experience bar from the level table entry for the
 * player's current level.
 */
using UnityEngine;

public class M_UpBoard : MonoBehaviour
{
    public tk2dTextMesh m_Money;
    public tk2dTextMesh m_Diamond;
    public tk2dTextMesh m_Starnum;
    public tk2dSlicedSprite m_ExpSpr;

    public tk2dTextMesh m_LevelupLabel;
    public tk2dTextMesh m_LevelupLabelbg;
    public tk2dTextMesh m_LevelExpLabel;

    /// <summary>
    /// Full bar width, reached when current experience equals the level's required experience.
    /// </summary>
    public int m_ExpSprMaxLength = 164;

    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        m_Money.text = PlayerData.getInstance().m_Money.ToString();
        m_Diamond.text = PlayerData.getInstance().m_Diamond.ToString();
        m_Starnum.text = PlayerData.getInstance().m_StarNum.ToString();
    }

    public void SetLevelupData()
    {
        // The table is indexed by level minus one, so m_LevelUp must be at least 1 and within the
        // table's length.
        m_LevelupLabel.text = GlobalData.gLvData[PlayerData.getInstance().m_LevelUp - 1].ShowName;
        m_LevelupLabelbg.text = GlobalData.gLvData[PlayerData.getInstance().m_LevelUp - 1].ShowName;
        m_LevelExpLabel.text = "EXP:" + PlayerData.getInstance().m_Exp.ToString() + "/" + GlobalData.gLvData[PlayerData.getInstance().m_LevelUp - 1].Exp.ToString();

        // With max 164, exp 50 and required 200, the width is 164*50/200 = 41. Any result under 8
        // is raised to 8 so the bar never disappears.
        float barWidth = m_ExpSprMaxLength * (PlayerData.getInstance().m_Exp) / GlobalData.gLvData[PlayerData.getInstance().m_LevelUp - 1].Exp;
        if (barWidth < 8)
        {
            barWidth = 8;
        }
        m_ExpSpr.dimensions = new Vector2(barWidth, m_ExpSpr.dimensions.y);
    }
}
