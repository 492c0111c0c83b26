/*
 * Builds the row of sugar slots for the skill bar and fills or empties them in order. Awake
 * registers the board with SkillBarManager and runs Init, which clones the template slot once for
 * each extra slot. AddSugar fills the leftmost empty slot and UseSugar empties the rightmost full
 * one. Both keep the add button and the skill icon's enabled state in step with the slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillBarBoard : MonoBehaviour {

		// Use this for initialization
	public GameObject moveicon;
	public GameObject m_InstanceObj;
	public List<SugarItem> m_SugarItemList;
	public tk2dSlicedSprite m_barbgspr;
	public tk2dSprite m_barAddspr;
	public SkillAddButton m_SkillAddButton;
	public tk2dTextMesh m_CostLabel;
	void Awake()
	{
		SkillBarManager.getInstance().m_board = this;
		Init ();
	}
	void Start () {
		
		moveicon.GetComponent<MoveSkillIcon>().SetComponentEnabled(false);

		m_CostLabel.text = StoreData.m_SpecialShopDataList [1].Diamons.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public  void Init()
	{
		Debug.Log("SkillBar Init");
		float offset = 0.24f;
		float barBGWith = 24.5f;
		float addOffset = 0.26f;
		m_SugarItemList = new List<SugarItem>();
		m_SugarItemList.Add(m_InstanceObj.GetComponent<SugarItem>());
		// One base slot plus the magic sugar strength. A strength of 2 gives 3 slots, clones at x
		// offsets 0.24 and 0.48, a background 49 units wider and the add sprite shifted by 0.52.
		int slotCount = 1+(int)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_MAGICSUGAR);

		if(slotCount>1)
		{
			for(int i = 1;i<slotCount;i++)
			{
				GameObject sugarInstance = Instantiate (m_InstanceObj) as GameObject;
				sugarInstance.transform.parent = m_InstanceObj.transform.parent;
				sugarInstance.transform.localPosition = new Vector3( m_InstanceObj.transform.localPosition.x + offset*i, m_InstanceObj.transform.localPosition.y, m_InstanceObj.transform.localPosition.z);
				m_SugarItemList.Add(sugarInstance.GetComponent<SugarItem>());
			}

			m_barbgspr.dimensions += new Vector2(barBGWith * (slotCount-1),0);
			m_barAddspr.transform.localPosition = new Vector3(m_barAddspr.transform.localPosition.x + addOffset * (slotCount - 1), m_barAddspr.transform.localPosition.y, m_barAddspr.transform.localPosition.z);
		}

		moveicon.GetComponent<MoveSkillIcon>().CheckSugarIsHave ();
	}

	public void AddSugar()
	{
		for(int i = 0 ; i < m_SugarItemList.Count;i++)
		{
			if(!m_SugarItemList[i].m_HaveSugar)
			{
				m_SugarItemList[i].AddSugar();
				moveicon.GetComponent<MoveSkillIcon>().CheckSugarIsHave();
				// The add button is disabled only when the slot just filled is the last one in the
				// list.
				if(i==m_SugarItemList.Count-1)
				{
					m_SkillAddButton.SetUnable();
				}
				return;
			}										
		}
	}

	public void UseSugar()
	{
		for(int i = m_SugarItemList.Count;i>0;i--)
		{
			if(m_SugarItemList[i-1].m_HaveSugar)
			{
				m_SugarItemList[i-1].UseSugar();
				m_SkillAddButton.SetEnable();
				moveicon.GetComponent<MoveSkillIcon>().CheckSugarIsHave();
				return;
			}
		}
	}

}
