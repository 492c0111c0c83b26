/*
 * Lazily created singleton that counts the cards chosen on the plant selection board and enables
 * the begin button once the count reaches F_LeftManager's slot number. It does not create m_board,
 * which must be assigned before Show, SeclectChange or the guide helpers run. The guide helpers
 * click fixed cards or the begin button, then advance the guide id.
 */
using UnityEngine;

public class SeclectPlantManager {

	public static SeclectPlantManager m_SeclectPlantManager;
	public SeclectPlantBoard m_board;//Now SeclectPlantBoard no Instance
	public int m_selectNum;

	public GameObject m_CurrentSeclectObj;

	private SeclectPlantManager()
	{
		m_selectNum = 0;
	}


	public static SeclectPlantManager getInstance()
	{
		if(m_SeclectPlantManager==null)
		{
			m_SeclectPlantManager = new SeclectPlantManager();
		}
		
		return m_SeclectPlantManager;
	}

	/// <summary>
	/// Showing and hiding both reset the selection count; the guide continues only when it is
	/// enabled and its id is 0.
	/// </summary>
	public void Show(bool show)
	{
		if(show)
		{
			m_board.gameObject.SetActive(true);
			m_selectNum = 0;
			if(UiProperties.OpenGuide && PlayerData.getInstance().m_GuideID == 0)
			{
				GuideManger.getInstance().ContinueGuide();
			}
		}
		else
		{
			m_board.gameObject.SetActive(false);
			m_selectNum = 0;
		}
	}

	public void IntoSeclectPlantBoard()
	{
		m_board.Init();
	}

	public GameObject CurrentSeclectObj(GameObject selected)
	{
		m_CurrentSeclectObj = selected;
		Debug.Log("Seclected......");
		return m_CurrentSeclectObj;
	}

	//Slot is Full
	public void SeclectChange(int type)
	{
		if(type==0)
		{
			m_selectNum++;
			if(m_selectNum >= F_LeftManager.getInstance().m_SlotNum)
			{
				m_board.m_BeginButton.GetComponent<BoxCollider>().enabled = true;
				m_board.m_BeginButton.transform.FindChild("UndoSprite").gameObject.SetActive(false);
			}
		}
		else
		{
			m_selectNum--;
			if(m_selectNum < F_LeftManager.getInstance().m_SlotNum)
			{
				m_board.m_BeginButton.GetComponent<BoxCollider>().enabled = false;
				m_board.m_BeginButton.transform.FindChild("UndoSprite").gameObject.SetActive(true);
			}
		}
	}


	public void GuideFuncSeclectOne()
	{
		m_board.m_itemObjList[0].GetComponent<SeclectPlantItem>().OnClick();
		PlayerData.getInstance().m_GuideID++;
		GuideManger.getInstance().ContinueGuide();
	}
	
	public void GuideFuncSeclectTwo()
	{
		m_board.m_itemObjList[1].GetComponent<SeclectPlantItem>().OnClick();
		PlayerData.getInstance().m_GuideID++;
		GuideManger.getInstance().ContinueGuide();
	}
	
	public void GuideFuncSeclectThree()
	{
		m_board.m_itemObjList[2].GetComponent<SeclectPlantItem>().OnClick();
		PlayerData.getInstance().m_GuideID++;
		GuideManger.getInstance().ContinueGuide();
	}
	
	public void GuideFuncBeginFight(GameObject guideObj)
	{
		// The begin button is reached by its child path, and the guide continues after a 3.5
		// second wait rather than at once.
		m_board.transform.FindChild("Anchor (MiddleCenter)/BeginButton").GetComponent<SeclectPlantButton>().OnClick();
		guideObj.SetActive(false);
		PlayerData.getInstance().m_GuideID++;
		GuideManger.getInstance().m_board.waitContinueGuide(3.5f);
	}
}
