/*
 * Variant of the selection card that uses the raw icon name as its sprite and a sprite for the
 * lock, with the lock cleared on every refresh. In the selection state, OnClick selects or
 * deselects the card through F_LeftManager. Update allows or blocks dragging of m_moveIcon based
 * on energy and a cooldown started by CalculateCD. Unlike SeclectPlantItem, its cooldown runs
 * during pause, and it has no guide override and no m_move gate.
 */
using UnityEngine;


public class _SeclectPlantItem : MonoBehaviour {
	
	public bool m_isSeclect = false ;
	public bool m_isUse = false;
	public bool m_isLock = false;
	public bool m_isBackGround = false;
	
	public tk2dSprite 		m_icon;
	public tk2dSprite 		m_lock;
	public tk2dTextMesh		m_cost;
	public tk2dSlicedSprite m_blackbg;

	public PlantData m_data;
	public GameObject m_myParent;

	public GameObject m_myShadow;

	public int index;
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Null data leaves the card as it is, and the sprite name is the icon name with no prefix.
	/// </summary>
	public GameObject ReFresh(GlobalData.ProductorData productor)
	{
		if(productor==null)
			return this.gameObject;
		m_data = new PlantData(productor);
		
		m_icon.gameObject.SetActive(false);
		m_cost.gameObject.SetActive(false);
		m_blackbg.gameObject.SetActive(false);
		
		m_icon.SetSprite(productor.IconName);
		m_icon.gameObject.SetActive(true);
		
		m_cost.text = productor.Cost.ToString();
		
		m_lock.gameObject.SetActive(false);
		
		m_isLock = false;
		
		if(m_isLock)
		{
			m_isLock = true;
			m_cost.gameObject.SetActive(false);
			m_lock.gameObject.SetActive(true);
			m_blackbg.gameObject.SetActive(true);
		}
		else
		{
			m_isLock = false;
			m_cost.gameObject.SetActive(true);
			m_lock.gameObject.SetActive(false);
		}
		return this.gameObject;
	}
	
	public GameObject ReFresh(GlobalData.FighterData fighter)
	{
		if(fighter==null)
			return this.gameObject;
		
		m_data = new PlantData(fighter);
		
		m_icon.gameObject.SetActive(false);
		m_cost.gameObject.SetActive(false);
		m_blackbg.gameObject.SetActive(false);
		
		m_icon.SetSprite(fighter.IconName);
		m_icon.gameObject.SetActive(true);
		
		m_cost.text = fighter.Cost.ToString();
		
		m_lock.gameObject.SetActive(false);
		
		m_isLock = false;
		
		if(m_isLock)
		{
			m_isLock = true;
			m_cost.gameObject.SetActive(false);
			m_lock.gameObject.SetActive(true);
			m_blackbg.gameObject.SetActive(true);
		}
		else
		{
			m_isLock = false;
			m_cost.gameObject.SetActive(true);
			m_lock.gameObject.SetActive(false);
		}
		
		return this.gameObject;
	}
	
	public void SetBackGroud()
	{
		m_blackbg.gameObject.SetActive(true);
	}
	
	private void OnClick()
	{
		// A click is dropped only when UI operation is globally forbidden and this card is also
		// blocked by its cost or cooldown.
		if(UIManager.getInstance().m_isForbidOperation && m_ForbidOPME)
		{
			return;
		}
		if(UIManager.getInstance().m_CurrentUiState == GameUiState.GameUiState_SECLECT)
		{
			// A locked card returns before its details are shown.
			if(m_isLock)
			{
				return;
			}
			// The card becomes current and its details are shown before F_LeftManager is asked;
			// m_isSeclect is set only if it accepts.
			if(!m_isSeclect)
			{	
				SeclectPlantManager.getInstance().m_board.SetSeclectPlantData(m_data.m_Name , m_icon.CurrentSprite.name , m_data.m_Description, this.transform.localPosition);
				SeclectPlantManager.getInstance().CurrentSeclectObj(gameObject);
				if(F_LeftManager.getInstance().AddGameObj(gameObject))
				{
					m_isSeclect = true;
				}
			}
			else
			{
				F_LeftManager.getInstance().DeleteGameObj(gameObject);
				m_isSeclect = false;
			}
		}
		else
		{
			if(UIManager.getInstance().m_CurrentUiState == GameUiState.GameUiState_FIGHTE)
			{
			}
		}
	}
	// Update is called once per frame
	void Update(){

		if(UIManager.getInstance().m_CurrentUiState != GameUiState.GameUiState_FIGHTE)
		{
			return;
		}

			// For example, cost 50 with energy 40 blocks dragging and shows the cooldown bar even
			// when no cooldown is running.
			if (m_data.m_Cost > PlayerData.getInstance ().m_Energy || !m_CdFinish) {
				m_ForbidOPME = true;
				m_CDbar.gameObject.SetActive(true);
				m_moveIcon.GetComponent<tk2dUIDragItem>().enabled = false;
			} else {
				m_ForbidOPME = false;
				m_CDbar.gameObject.SetActive(false);
				m_moveIcon.GetComponent<tk2dUIDragItem>().enabled = true;
			}

		// The cooldown advances on every fight-state frame. Progress is elapsed over total time,
		// so 1 s into a 4 s cooldown the bar reads 0.25.
		if (!m_CdFinish) {
				m_CDbar.gameObject.SetActive(true);
						m_ForbidOPME = true;
						m_CurrentCDTime += Time.deltaTime;
						m_CDbar.Value = m_CurrentCDTime / m_data.m_CDTime;
						if (m_CurrentCDTime >= m_data.m_CDTime) {
								m_CdFinish = true;
								m_ForbidOPME = false;
								m_CDbar.gameObject.SetActive(false);
								m_moveIcon.GetComponent<tk2dUIDragItem>().enabled = true;
						}
				} else {
						m_ForbidOPME = false;
				}
		}
		
		public bool m_CdFinish = true;
		public tk2dUIProgressBar m_CDbar;
		float m_CurrentCDTime;
		public bool m_ForbidOPME = false;
		public GameObject m_moveIcon;
		
		/// <summary>
		/// Restarts the cooldown from zero for Update to advance.
		/// </summary>
		public void CalculateCD() {
			m_CurrentCDTime = 0;
			m_CdFinish = false;
		}
}
