/*
 * One monster row in the help list. ReFresh stores its data and icon. OnClick moves the shared
 * selection halo onto this row and sends the data to the board's detail panel through
 * ReminderManager.
 */
using UnityEngine;

public class ReminderMonsterItem : MonoBehaviour {

    public MonsterHelpData m_data;

    public GameObject m_Halo;

    public tk2dSprite m_icon;
    

    void Start()
    {
	
	}

	void Update()
    {	
	}

    public void ReFresh(MonsterHelpData monster)
    {
        m_data = monster;

        m_icon.SetSprite(monster.m_MonsterSpr);
    }

    public void OnClick()
    {
        // The halo is reparented before its local position is copied, so both positions are in the
        // same parent's space.
        m_Halo.transform.parent = transform.parent;
        m_Halo.transform.localPosition = transform.localPosition;

        ReminderManager.getInstance().SetMonsterData(m_data);
    }
}
