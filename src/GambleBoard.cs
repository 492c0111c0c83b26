/*
 * Holds the gamble panel's scene references and registers itself as GambleManager.m_Board in
 * Awake, after linking its items into a ring and hiding itself. PrepareUI moves the selection mark
 * to item 0 and shows the balance for the current mode. FixedUpdate shortens
 * GambleManager.m_IntervalTime while the first stage runs, and it closes the session when the
 * connection wait times out. BeginTwoStage runs three seconds after InvokeIntoTwoStage and hands
 * the stop positions to GambleManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class GambleBoard : MonoBehaviour
{
	public List<GambleItem> m_GambleItemList = new List<GambleItem>();
	public List<tk2dTextMesh> m_BetLabelList = new List<tk2dTextMesh>();
	public GameObject m_MaskObj;
	public tk2dUILayout m_HelpLabelObj;
	public tk2dTextMesh m_HelpLabel;
	public tk2dUIScrollableArea m_HelpArea;
	public GameObject m_HelpBoard;

	/// <summary>
	/// Set by BeginGamble and cleared by FixedUpdate once the interval is no longer above
	/// m_MinTime.
	/// </summary>
	public bool m_BeginOneStage;
	public bool m_BeginTwoStage;

	public tk2dTextMesh m_RewardLabel;
	public tk2dTextMesh m_SouceNumLabel;
	public GambleRradomNum m_RandomNumObj;

	public tk2dSprite m_ModMark;
	public GameObject m_MoneyNotEnough;
	public GameObject m_DiamondNotEnough;
	public GameObject m_MainGambleObj;

	public tk2dSprite m_modspr;

	/// <summary>
	/// These keep the arguments of InvokeIntoTwoStage until BeginTwoStage reads them three seconds
	/// later.
	/// </summary>
	private int _firstPos = 0;
	private int _secondPos = 0;
	public SoundController m_SounderManager;

	void Awake ()
	{
		GambleManager.getInstance().m_Board = this;
		_Init();
		m_MainGambleObj.SetActive(false);
		m_HelpBoard.SetActive(false);
		m_DiamondNotEnough.SetActive(false);
		m_MoneyNotEnough.SetActive(false);
		gameObject.SetActive(false);
	}

	void _Init()
	{
		// Items 0 and 23 are wired by hand to close the ring, and the loop links items 1 up to
		// Count-2 to their neighbours, so m_childNode steps forward and m_parentNode steps back.
		m_GambleItemList[0].m_parentNode = m_GambleItemList[23];
		m_GambleItemList[0].m_childNode = m_GambleItemList[1];
		m_GambleItemList[0].m_PosIndex = 0;
		m_GambleItemList[23].m_parentNode = m_GambleItemList[22];
		m_GambleItemList[23].m_childNode = m_GambleItemList[0];
		m_GambleItemList[23].m_PosIndex = 23;
		for(int i=1; i<m_GambleItemList.Count-1; i++)
		{
			m_GambleItemList[i].m_parentNode = m_GambleItemList[i-1];
			m_GambleItemList[i].m_childNode = m_GambleItemList[i+1];
			m_GambleItemList[i].m_PosIndex = i;
		}
		// Only the first eight bet labels are refreshed, through the GambleBetButton on each
		// label's parent.
		for(int i=0; i < 8; i++)
		{
			m_BetLabelList[i].transform.parent.GetComponent<GambleBetButton>().ReFresh();
		}
	}
	void Start ()
	{
	}

	public void OpenHelpBoard(bool open)
	{
		m_HelpBoard.SetActive(open);
		if(open)
		{
			InitHelpArea();
		}
	}
	private void InitHelpArea()
	{
		// The help layout is instantiated only the first time the board opens; later openings only
		// remeasure the content length.
		if (m_HelpArea.ContentLayoutContainer.ItemCount <= 0)
        {
            m_HelpLabel.text = UiProperties.GetDict ("FruitMachine_intro");
            tk2dUILayout helpLayout = Instantiate(m_HelpLabelObj) as tk2dUILayout;
            m_HelpArea.ContentLayoutContainer.AddLayoutAtIndex(helpLayout, tk2dUILayoutItem.FixedSizeLayoutItem(), m_HelpArea.ContentLayoutContainer.ItemCount);
        }
        m_HelpArea.ContentLength = m_HelpArea.MeasureContentLength();
	}
	/**
	 * 开始显示面板时调用
	 * 1,选择框移到首位
	 * 2,显示当前的钱的数量
	 */
	public void PrepareUI()
	{
		if(GambleManager.getInstance().m_LastMarkItem != null)
		{
			GambleManager.getInstance().m_LastMarkItem.m_mark.color = Color.clear;
		}
		GambleManager.getInstance().m_LastMarkItem = m_GambleItemList[0];
		GambleManager.getInstance().m_LastMarkItem.m_mark.color = Color.white;
		m_RewardLabel.text = "0";
		if(GambleManager.getInstance().m_CurrentGamebleMod == GAMBLE_MOD.GAMBLE_MOD_DIAMOND)
		{
			m_SouceNumLabel.text = PlayerData.getInstance().m_Diamond.ToString();
		}
		else
		{
			m_SouceNumLabel.text = PlayerData.getInstance().m_Money.ToString();
		}
		Show();
	}
	public void ReFreshSouceLabel()
	{
		if(GambleManager.getInstance().m_CurrentGamebleMod == GAMBLE_MOD.GAMBLE_MOD_DIAMOND)
		{
			m_SouceNumLabel.text = PlayerData.getInstance().m_Diamond.ToString();
		}
		else
		{
			m_SouceNumLabel.text = PlayerData.getInstance().m_Money.ToString();
		}
	}
	private void Show()
	{
		if(GambleManager.getInstance().m_CurrentGamebleMod == GAMBLE_MOD.GAMBLE_MOD_MONEY)
		{
			m_ModMark.SetSprite("icn_Money");
		}
		else
		{
			m_ModMark.SetSprite("icn_Diamonds");

		}
		ReSet();
	}
	private void ReSet()
	{
		foreach(tk2dTextMesh label in m_BetLabelList)
		{
			label.text = "0";
		}
	}
	void FixedUpdate()
	{

		if(m_BeginOneStage)
		{
			// Each fixed step subtracts m_SubTime. Example: 0.5 with a step of 0.1 and a floor of
			// 0.2 reaches about 0.2 after three steps, and the next step clears the flag.
			if(GambleManager.getInstance().m_IntervalTime > GambleManager.getInstance().m_MinTime)
			{
				GambleManager.getInstance().m_IntervalTime -= GambleManager.getInstance().m_SubTime;
			}
			else
			{
				m_BeginOneStage = false;
			}
		}
		if(GambleManager.getInstance().BeginContect)
		{
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so the timeout is measured in
			// seconds.
			GambleManager.getInstance().ContectCurrentTime += Time.deltaTime;
			if(GambleManager.getInstance().ContectCurrentTime >= GambleManager.getInstance().ContectTimeOut)
			{
				// On timeout the panel closes the same way as with the return button. Then the
				// network error panel is shown, and the wait state and the operation lock are
				// reset.
				if(GambleManager.getInstance().m_RewardNum >= 0)
				{
					GambleManager.getInstance().RecyclePossession();
				}
				GambleManager.getInstance().RecycleBet();
				GambleManager.getInstance().Show(false);
				SoundController sounderManager = GameObject.Find("SoundManager").GetComponent<SoundController>();
				sounderManager.Play_A_Music(SoundController.m_MapMusic1);

				NetErrorManager.getInstance().Show(true);
				GambleManager.getInstance().BeginContect = false;
				GambleManager.getInstance().ContectCurrentTime = 0.0f;
				GambleManager.getInstance().m_ForbidOP = false;

			}
		}
	}
	void Update ()
	{
	}


	public void BeginGamble()
	{
		StartCoroutine(GambleManager.getInstance().m_LastMarkItem.BeginGamble());
		m_BeginOneStage = true;
		GambleManager.getInstance().m_BreakLoop = false;
	}
	public void InvokeIntoTwoStage(int firstPos, int secondPos)
	{
		_firstPos = firstPos;
		_secondPos = secondPos;
		// Invoke finds BeginTwoStage by this name string, so the two must stay in step.
		Invoke("BeginTwoStage", 3.0f);
	}
	public void BeginTwoStage()
	{
		// Any negative second position is stored as -1.
		if(_secondPos >= 0)
		{
			GambleManager.getInstance().m_ReRollPos = _secondPos;
		}
		else
		{
			GambleManager.getInstance().m_ReRollPos = -1;
		}
		
		// The low-down position lies 11 steps back on the ring. Example: firstPos 15 gives 4, and
		// firstPos 3 gives 24+3-11 = 16.
		if(_firstPos >= 11)
		{
			GambleManager.getInstance().m_LowDownPos = _firstPos - 11;
		}
		else
		{
			GambleManager.getInstance().m_LowDownPos = 24+_firstPos - 11;
		}
		// m_BreakLoop, cleared by BeginGamble, is set here together with the stop positions.
		GambleManager.getInstance().m_BreakLoop = true;
		GambleManager.getInstance().m_FirstPosItem = m_GambleItemList[_firstPos];
	}

	public void InvokeFuc()
	{
		Invoke("_InvokeFuc", 3.0f);
	}
	/// <summary>
	/// Runs three seconds after InvokeFuc and only sets GambleManager.isHaveResult.
	/// </summary>
	void _InvokeFuc()
	{
		GambleManager.getInstance().isHaveResult = true;
	}
}
