/*
 * One row of the new-player reward list. ReFresh stores the given item data and copies its icon
 * name, title, amount text and tips into the row's sprite and text meshes.
 */
using UnityEngine;

public class NewPlayerItem : MonoBehaviour
{
    public tk2dTextMesh m_NameLabel;
    public tk2dTextMesh m_NumLabel;
    public tk2dTextMesh m_TipsLabel;
    public NewPlayerCardItemData m_data;
    public tk2dSprite m_Icon;

    // Use this for initialization
    void Start()
    {
    
    }
    

    public void ReFresh(NewPlayerCardItemData data)
    {
        m_data = data;
        m_Icon.SetSprite(m_data.m_IconName);
        m_NameLabel.text = m_data.m_Title;
        m_NumLabel.text = m_data.m_TitleNum;
        m_TipsLabel.text = m_data.m_Tips;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
