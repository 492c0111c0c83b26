/*
 * One plant slot in a help-list row. ReFresh sets the icon from the "icn_" prefixed sprite name
 * and shows the m_Unenable overlay when PlayerData reports the plant as not open. OnClick moves
 * the shared halo here and shows the plant's details, whether the plant is open or not.
 */
using UnityEngine;

public class ReminderPlant : MonoBehaviour
{
    public PlantHelpData m_data;

    public GameObject m_Unenable;

    public GameObject m_PlantHalo;

    public tk2dSprite m_Icon;

    void Start()
    {

    }

    void Update()
    {

    }

    public void ReFresh(PlantHelpData plant)
    {
        m_data = plant;

        m_Icon.SetSprite("icn_" + m_data.m_PlantSpr);
        m_Unenable.SetActive(!PlayerData.getInstance().CheckPlantIsOpen(m_data.m_ID));        
    }

    public void OnClick()
    {
        m_PlantHalo.transform.parent = transform.parent;
        m_PlantHalo.transform.localPosition = transform.localPosition;

        ReminderManager.getInstance().SetPlantData(m_data);
    }
}
