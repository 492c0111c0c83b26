/*
 * Builds the scrollable grid of selection cards from all producer and fighter data and shows the
 * details of a clicked card. Init lays out rows of four cards, and each row is a tk2dUILayout
 * appended to the scroll area's content. Every card has a front item that takes clicks and a back
 * copy shown as a darkened shadow. SetSeclectPlantData fills the name, icon and description
 * widgets and moves the shared selection halo to the given position.
 */
using UnityEngine;
using System.Collections.Generic;

public class _SeclectPlantBoard : MonoBehaviour {
	
	
	public tk2dTextMesh m_selectPlantName;
	public tk2dSprite m_selectPlantIcon;
	public tk2dTextMesh m_selectPlantIntroduce;
	public tk2dSprite m_selectHalo;
	
	public List<GameObject> m_itemObjList;
	public List<GameObject> m_itemBackObjList;
	
	public GameObject m_BasePlantItemObj;
	public GameObject m_BeginButton;
	
	public tk2dUIScrollableArea m_SeclectArea;
	
	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
		m_itemObjList = new List<GameObject>();
		m_itemBackObjList = new List<GameObject>();
		m_selectHalo.gameObject.SetActive(false);
		m_selectPlantName.gameObject.SetActive(false);
		m_selectPlantIcon.gameObject.SetActive(false);
		m_selectPlantIntroduce.gameObject.SetActive(false);
		

		// The halo is replaced with MoveTools' SelectSprite after the old one is hidden, and Init
		// then hides the new one.
		m_selectHalo = GameObject.Find("UIClient/moveTools").GetComponent<MoveTools>().SelectSprite;
	
		Init();
	}
	
	public void Init () {

		m_selectHalo.gameObject.SetActive(false);
		m_selectPlantName.gameObject.SetActive(false);
		m_selectPlantIcon.gameObject.SetActive(false);
		m_selectPlantIntroduce.gameObject.SetActive(false);
		
		m_itemObjList.Clear();
		m_itemBackObjList.Clear();
		
		int productor_fighter_count =  GlobalData.gProductorData.Count+GlobalData.gFighterData.Count;
		int initByLineNum = 4;
		float initWidth = 0.8f;
		float columnStep = 1.54f;
		// Row count rounds up with a minimum of one. For example, 10 items give 3 rows, the last
		// holding the remainder of 2.
		int lineNum = (productor_fighter_count + initByLineNum - 1)/initByLineNum;
		if(lineNum == 0)
		{
			lineNum = 1;
		}
		int lastLineCount = productor_fighter_count%initByLineNum;
		int i,j;
		int SeclectItemIndex = 0;
		for(i = 0 ;i < lineNum; i++)
		{
			// Each row is its own GameObject under the middle-center anchor, so its cards are
			// positioned relative to the row.
			GameObject Linecontext = new GameObject("lineItem");
			Linecontext.transform.parent = this.gameObject.transform.FindChild("Anchor (MiddleCenter)");
			Linecontext.transform.localPosition = new Vector3(Linecontext.transform.localPosition.x , Linecontext.transform.localPosition.y ,0);
			Linecontext.AddComponent<tk2dUILayout>();
			
			for(j= 0;j<initByLineNum;j++)
			{
				// On the last row, only the remainder's columns are built (all four when there is
				// none). With a remainder of 2 that row gets columns 0 and 1.
				if(i == lineNum - 1 && lastLineCount != 0 && j >= lastLineCount)
				{
					break;
				}
				
				SeclectItemIndex = initByLineNum*i+j;
				
				GameObject plantItem = Instantiate(m_BasePlantItemObj) as GameObject;
				plantItem.transform.parent = Linecontext.transform;
				// Cards are spaced by columnStep along x; initWidth is not used for layout.
				plantItem.transform.localPosition = new Vector3(columnStep * j , 0.0f, 0);
				
				Transform fronObj = plantItem.transform.FindChild("Basefrontobj");
				Transform backObj = plantItem.transform.FindChild("BasebackObj");
				// Indexes below the producer count map to producers, and the rest map to fighters
				// offset by that count; with 3 producers, index 4 is fighter 1.
				if(SeclectItemIndex < GlobalData.gProductorData.Count)
				{
					GlobalData.ProductorData proData = GlobalData.gProductorData[SeclectItemIndex];
					fronObj.GetComponent<SeclectPlantItem>().ReFresh(proData);
					backObj.GetComponent<SeclectPlantItem>().ReFresh(proData);
				}
				else
				{
					GlobalData.FighterData fighterData = GlobalData.gFighterData[SeclectItemIndex - GlobalData.gProductorData.Count];
					fronObj.GetComponent<SeclectPlantItem>().ReFresh(fighterData);
					backObj.GetComponent<SeclectPlantItem>().ReFresh(fighterData);
				}
				
				// The front card keeps a link to its shadow and starts with its drag icon
				// disabled. The shadow loses its UI item, collider and sound, so it takes no
				// input.
				fronObj.GetComponent<SeclectPlantItem>().m_myShadow = backObj.gameObject;
				fronObj.FindChild("moveIcon").GetComponent<MovePlantIcon>().SetComponentEnabled(false);
				backObj.GetComponent<SeclectPlantItem>().m_isBackGround = true;
				backObj.GetComponent<SeclectPlantItem>().SetBackGroud();
				backObj.GetComponent<tk2dUIItem>().enabled = false;
				backObj.GetComponent<BoxCollider>().enabled = false;
				backObj.GetComponent<tk2dUISoundItem>().enabled = false;
				
			}

			// Each row is inserted at the current item count, so rows stack in build order.
			m_SeclectArea.ContentLayoutContainer.AddLayoutAtIndex(Linecontext.GetComponent<tk2dUILayout>(),tk2dUILayoutItem.FixedSizeLayoutItem() ,m_SeclectArea.ContentLayoutContainer.ItemCount);

		}
	}
	
	void Update () {
	}
	
	public void SetSeclectPlantData(string iconName ,string spriteName ,string introduce ,Vector3 pos)
	{
		m_selectPlantName.gameObject.SetActive(true);
		m_selectPlantIcon.gameObject.SetActive(true);
		m_selectPlantIntroduce.gameObject.SetActive(true);
		m_selectHalo.gameObject.SetActive(true);

		m_selectPlantName.text = iconName;
		m_selectPlantIcon.SetSprite(spriteName);
		m_selectPlantIntroduce.text = introduce;	

		
		// The halo is reparented under the scroll content found by path, so pos is applied in that
		// content's local space.
		m_selectHalo.transform.parent = GameObject.Find("SeclectPlantBoard/Anchor (MiddleCenter)/SeclectArea/Contect").transform;
		m_selectHalo.gameObject.transform.localPosition=pos;
	}
}
