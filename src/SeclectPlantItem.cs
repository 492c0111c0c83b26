/*
 * Backs one card in the plant selection grid, filled from producer or fighter data, and acts as
 * that card's deploy slot during battle. ReFresh builds PlantData, sets sprites and the cost
 * label, and locks the card unless the player owns its id or debug mode is on. In the selection
 * state, OnClick shows the card on the board and adds it to or removes it from F_LeftManager. In
 * the fight state, Update allows or blocks dragging of m_moveIcon based on energy, cooldown and
 * guide progress, and CalculateCD restarts the cooldown that Update advances.
 */
using UnityEngine;


public class SeclectPlantItem : MonoBehaviour {
	
	public bool m_isSeclect = false ;
	public bool m_isUse = false;
	private bool m_isLock = false;
	public bool m_isBackGround = false;

	public tk2dSprite m_icon;
	public tk2dSprite m_iconDrag;
	public tk2dSprite m_iconbg;
	public GameObject m_lock;
	public tk2dTextMesh m_cost;
	public tk2dSlicedSprite m_blackbg;

	public PlantData m_data;
	public GameObject m_myParent;

	public GameObject m_myShadow;

	public int index;

	public bool m_move = false;
	 
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Null data returns the card unchanged. Every child is hidden first and reactivated as the
	/// lock state needs, so the black background shows only on a locked card.
	/// </summary>
	public GameObject ReFresh(GlobalData.ProductorData productor)
	{
		if(productor==null)
			return this.gameObject;
		m_data = new PlantData(productor);
		
		m_icon.gameObject.SetActive(false);
		m_iconbg.gameObject.SetActive(false);
		m_cost.gameObject.SetActive(false);
		m_blackbg.gameObject.SetActive(false);

		if (m_iconDrag != null) {
			m_iconDrag.gameObject.SetActive (true);
			m_iconDrag.SetSprite("icn_"+productor.IconName);
			m_iconDrag.gameObject.SetActive (false);
		}
		
		m_icon.SetSprite("icn_"+productor.IconName);
		m_iconbg.SetSprite("icn_"+productor.IconName);
		m_icon.gameObject.SetActive(true);
		m_iconbg.gameObject.SetActive(true);
		
		m_cost.text = productor.Cost.ToString();
		
		m_lock.SetActive(false);
		
		
		// The card is unlocked only when the player's owned list holds its id; debug mode below
		// unlocks every card.
		if(PlayerData.getInstance().m_PlantItemList.Contains(m_data.m_id))
		{
			m_isLock = false;
		}
		else
		{
			m_isLock = true;
		}
		
		if(UiProperties.DebugMod)
		{
			m_isLock = false;
		}
		
		if(m_isLock)
		{
			m_isLock = true;
			m_cost.gameObject.SetActive(false);
			m_lock.SetActive(true);
			m_blackbg.gameObject.SetActive(true);
		}
		else
		{
			m_isLock = false;
			m_cost.gameObject.SetActive(true);
			m_lock.SetActive(false);
		}
		return this.gameObject;
	}
	
	/// <summary>
	/// Same steps as the producer overload, applied to fighter data.
	/// </summary>
	public GameObject ReFresh(GlobalData.FighterData fighter)
	{
		if(fighter==null)
			return this.gameObject;

		m_data = new PlantData(fighter);

		m_icon.gameObject.SetActive(false);
		m_iconbg.gameObject.SetActive(false);
		m_cost.gameObject.SetActive(false);
		m_blackbg.gameObject.SetActive(false);
		
		m_icon.SetSprite("icn_"+fighter.IconName);
		m_iconbg.SetSprite("icn_"+fighter.IconName);
		m_icon.gameObject.SetActive(true);
		m_iconbg.gameObject.SetActive(true);

		
		if (m_iconDrag != null) {
			m_iconDrag.gameObject.SetActive (true);
			m_iconDrag.SetSprite("icn_"+fighter.IconName);
			m_iconDrag.gameObject.SetActive (false);
		}
		
		m_cost.text = fighter.Cost.ToString();
		
		m_lock.SetActive(false);
		
		
		if(PlayerData.getInstance().m_PlantItemList.Contains(m_data.m_id))
		{
			m_isLock = false;
		}
		else
		{
			m_isLock = true;
		}
		
		if(UiProperties.DebugMod)
		{
			m_isLock = false;
		}
		
		if(m_isLock)
		{
			m_isLock = true;
			m_cost.gameObject.SetActive(false);
			m_lock.SetActive(true);
			m_blackbg.gameObject.SetActive(true);
		}
		else
		{
			m_isLock = false;
			m_cost.gameObject.SetActive(true);
			m_lock.SetActive(false);
		}

		return this.gameObject;
	}

	public void SetBackGroud()
	{
		m_blackbg.gameObject.SetActive(true);
	}

	public void OnClick()
	{
		// A click is dropped only when UI operation is globally forbidden and this card is also
		// blocked by its cost or cooldown.
		if(UIManager.getInstance().m_isForbidOperation && m_ForbidOPME)
		{
			return;
		}
		if(UIManager.getInstance().m_CurrentUiState == GameUiState.GameUiState_SECLECT)
		{
			if(m_move)
			{
				return;
			}
			// Details are shown even for a locked card. Only an unlocked card becomes current and
			// is offered to F_LeftManager, and m_move and m_isSeclect are set only if it accepts;
			// while m_move is true, later clicks in this state are ignored.
			if(!m_isSeclect)
			{	
				SeclectPlantManager.getInstance().m_board.SetSeclectPlantData(m_data.m_Name , m_icon.CurrentSprite.name , m_data.m_Description, this.transform.localPosition);
				if(!m_isLock)
				{
					SeclectPlantManager.getInstance().CurrentSeclectObj(gameObject);
					if(F_LeftManager.getInstance().AddGameObj(gameObject))
					{
						m_move = true;
						m_isSeclect = true;
					}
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
				Transform child = transform.FindChild("moveIcon");
				child.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}
		// Update is called once per frame
	void Update(){
				if(UIManager.getInstance().m_CurrentUiState != GameUiState.GameUiState_FIGHTE)
				{
						return;
				}
			// Dragging is blocked while the cost exceeds current energy or the cooldown runs; for
			// example, cost 50 with energy 40 keeps the bar visible and the drag item off.
			if (m_data.m_Cost > PlayerData.getInstance ().m_Energy || !m_CdFinish) {
				m_ForbidOPME = true;
				m_CDbar.gameObject.SetActive(true);
				m_moveIcon.GetComponent<tk2dUIDragItem>().enabled = false;
			} else {
				m_ForbidOPME = false;
				m_CDbar.gameObject.SetActive(false);
				m_moveIcon.GetComponent<tk2dUIDragItem>().enabled = true;
			}
		
		// Cooldown time accrues only while the player is not paused. The bar shows elapsed over
		// total time, so 2.5 s into a 5 s cooldown it reads 0.5.
		if (!m_CdFinish) {
			if(!GameData._PlayerPause)
			{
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
			}

				} else {
						m_ForbidOPME = false;
				}
		
		// Runs last, so up to guide step 22 dragging stays off whatever the cost and cooldown
		// checks decided.
		if(PlayerData.getInstance().m_GuideID <=22)
		{
			m_moveIcon.GetComponent<tk2dUIDragItem>().enabled = false;
		}
		}

		public bool m_CdFinish = true;
		public tk2dUIProgressBar m_CDbar;
		float m_CurrentCDTime;
		public bool m_ForbidOPME = false;
		public GameObject m_moveIcon;
		
		/// <summary>
		/// Restarts the cooldown from zero; Update then advances it on each unpaused frame.
		/// </summary>
		public void CalculateCD() {
			m_CurrentCDTime = 0;
			m_CdFinish = false;
		}

}
