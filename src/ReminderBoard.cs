/*
 * Runs a help board with three sections: general help, a monster list and a plant ("protecter")
 * list. Awake registers it with ReminderManager, caches child widgets, blanks both detail panels
 * and hides the board. Init fills the two scrollable lists from HelpData once, cloning a template
 * row for each entry. It selects the first entry of each list, and that entry's OnClick goes back
 * through ReminderManager into SetMonsterHelpData or SetPlantHelpData to fill the matching detail
 * panel.
 */
using UnityEngine;

public class ReminderBoard : MonoBehaviour {

    public GameObject m_HelpPartObj;
    public GameObject m_MonsterPartObj;
    public GameObject m_ProtecterPartObj;

    tk2dSprite _CurrentMonsterSeclectIcon;
    tk2dTextMesh _CurrentMonsterNameLabel;
    tk2dTextMesh _CurrentMonsterTips;

    tk2dSprite _CurrentFightSeclectIcon;
    tk2dTextMesh _CurrentFightNameLabel;
    tk2dTextMesh _CurrentFightTips;

    tk2dUIScrollableArea _MonsterArea;
    tk2dUIScrollableArea _PlantArea;

    /// <summary>
    /// Template rows inside the board hierarchy. Init clones them and does not add them to a list
    /// itself.
    /// </summary>
    tk2dUILayout _BaseMonsterItem;
    tk2dUILayout _BasePlantItem;

    void Awake()
    {
        ReminderManager.getInstance().m_board = this;

        m_HelpPartObj = transform.FindChild("HelpPart").gameObject;
        m_MonsterPartObj = transform.FindChild("MonsterPart").gameObject;
        m_ProtecterPartObj = transform.FindChild("ProtecterPart").gameObject;

        _CurrentMonsterSeclectIcon = transform.FindChild("MonsterPart/CurrentSeclectMonster").GetComponent<tk2dSprite>();
        _CurrentMonsterNameLabel = transform.FindChild("MonsterPart/CurrentMonsterLabel").GetComponent<tk2dTextMesh>();
        _CurrentMonsterTips = transform.FindChild("MonsterPart/CurrentSeclectMonsterTips").GetComponent<tk2dTextMesh>();

        // A clear color keeps the detail icon invisible until a selection sets it to white.
        _CurrentMonsterSeclectIcon.color = Color.clear;
        _CurrentMonsterNameLabel.text = string.Empty;
        _CurrentMonsterTips.text = string.Empty;

        _CurrentFightSeclectIcon = transform.FindChild("ProtecterPart/CurrentSeclectFight").GetComponent<tk2dSprite>();
        _CurrentFightNameLabel = transform.FindChild("ProtecterPart/CurrentFightLabel").GetComponent<tk2dTextMesh>();
        _CurrentFightTips = transform.FindChild("ProtecterPart/CurrentSeclectFightTips").GetComponent<tk2dTextMesh>();

        _CurrentFightSeclectIcon.color = Color.clear;
        _CurrentFightNameLabel.text = string.Empty;
        _CurrentFightTips.text = string.Empty;

        _MonsterArea = transform.FindChild("MonsterPart/MonsterScrollableArea").GetComponent<tk2dUIScrollableArea>();
        _BaseMonsterItem = transform.FindChild("MonsterPart/MonsterItem").GetComponent<tk2dUILayout>();

        _PlantArea = transform.FindChild("ProtecterPart/PlantScrollableArea").GetComponent<tk2dUIScrollableArea>();
        _BasePlantItem = transform.FindChild("ProtecterPart/PlantItem").GetComponent<tk2dUILayout>();

        gameObject.SetActive(false);
    }
    
    void Start()
    {	

	}

	void Update()
    {	

	}

    public void Init()
    {
        // Lists are built only once. If the monster area already has items, the whole method
        // returns, so the plant area is not refilled either.
        if(_MonsterArea.ContentLayoutContainer.ItemCount>0)
        {
            return;
        }
        for (int i = 0; i < HelpData.m_MonsterHelpList.Count; i++)
        {
            tk2dUILayout item = Instantiate(_BaseMonsterItem) as tk2dUILayout;

            item.gameObject.GetComponent<ReminderMonsterItem>().ReFresh(HelpData.m_MonsterHelpList[i]);

            // Passing the current item count as the index appends each row at the end, keeping
            // HelpData order.
            _MonsterArea.ContentLayoutContainer.AddLayoutAtIndex(item, tk2dUILayoutItem.FixedSizeLayoutItem(), _MonsterArea.ContentLayoutContainer.ItemCount);

            // Clicking the first row moves the selection halo there and fills the monster detail
            // panel, so the section never opens with an empty detail view.
            if (i == 0)
            {
                item.gameObject.GetComponent<ReminderMonsterItem>().OnClick();
            }
        }



        _MonsterArea.ContentLength -= 0.1f;

        // Rounds up to whole rows of three. For example, 7 plants give 7 / 3 = 2 with remainder 1,
        // so 3 rows holding indices 0-2, 3-5 and 6.
        int count = HelpData.m_PlantHelpList.Count / 3;
        if (HelpData.m_PlantHelpList.Count % 3 != 0)
        {
            count++;
        }
        for (int i = 0; i < count; i++)
        {
            tk2dUILayout item = Instantiate(_BasePlantItem) as tk2dUILayout;

            // The first slot is always in range because i * 3 < Count for every row counted above.
            PlantHelpData plant1 = HelpData.m_PlantHelpList[i * 3];

            PlantHelpData plant2 = null;
            PlantHelpData plant3 = null;

            // The third slot is only checked when the second exists. For 7 plants, row 2 gets
            // plant 6 and two nulls, which ReminderPlantItem hides.
            if (i * 3 + 1 < HelpData.m_PlantHelpList.Count)
            {
                plant2 = HelpData.m_PlantHelpList[i * 3 + 1];

                if (i * 3 + 2 < HelpData.m_PlantHelpList.Count)
                {
                    plant3 = HelpData.m_PlantHelpList[i * 3 + 2];
                }
            }

            item.gameObject.GetComponent<ReminderPlantItem>().ReFresh(plant1, plant2, plant3);

            _PlantArea.ContentLayoutContainer.AddLayoutAtIndex(item, tk2dUILayoutItem.FixedSizeLayoutItem(), _PlantArea.ContentLayoutContainer.ItemCount);

            if (i == 0)
            {
                // Selects the first plant of the first row, which fills the protector detail
                // panel.
                item.gameObject.GetComponent<ReminderPlantItem>().m_Plant1.OnClick();
            }   
        }

        _PlantArea.ContentLength -= 0.1f;
    }


    public void SetMonsterHelpData(MonsterHelpData monster)
    {
        // Called through ReminderManager when a monster entry is clicked. The white color undoes
        // the clear color set in Awake.
        _CurrentMonsterSeclectIcon.SetSprite(monster.m_MonsterSpr);
        _CurrentMonsterSeclectIcon.color = Color.white;
		
        _CurrentMonsterNameLabel.text = monster.m_MonsterName;
        _CurrentMonsterTips.text = monster.m_MonsterTips;
    }

    
    public void SetPlantHelpData(PlantHelpData plant)
    {
        _CurrentFightSeclectIcon.SetSprite(plant.m_PlantSpr);
        _CurrentFightSeclectIcon.color = Color.white;

        _CurrentFightNameLabel.text = plant.m_PlantName;
        _CurrentFightTips.text = plant.m_PlantTips;
    }
}
