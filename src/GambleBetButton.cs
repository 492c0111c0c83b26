/*
 * Drives one bet slot of the gamble board. Awake finds its highlight sprite and two labels among
 * its children. ReFresh zeroes the local bet and shows the odds of the GambleData entry whose ID
 * equals m_id. A click charges one stake in the current mode and adds one to
 * GambleManager.m_BetList at m_Index. Win lights the highlight, and SetActive toggles the collider
 * that takes clicks.
 */
using UnityEngine;

public class GambleBetButton : MonoBehaviour {
	private tk2dSprite m_WinSpr = null;
	public tk2dTextMesh m_OddsLabel;
	public tk2dTextMesh m_BetLabel;
	public int m_Index;
	public int m_id;
	public int m_Bet;


	// Use this for initialization
	void Awake () {
		// Awake overwrites m_BetLabel and m_OddsLabel even if they were set in the inspector, so
		// children with exactly these names must exist.
		m_WinSpr = transform.FindChild("WinningSpr").GetComponent<tk2dSprite>();
		m_BetLabel = transform.FindChild("MultipleLabel").GetComponent<tk2dTextMesh>();
		m_OddsLabel = transform.FindChild("RewardLabel").GetComponent<tk2dTextMesh>();
	}

	void Start () {
	}

	void Update () {
	}

	public void ReFresh()
	{
		m_Bet = 0;
		m_BetLabel.text = m_Bet.ToString();
		m_WinSpr.color = Color.clear;
		foreach(GambleItemData data in GambleData.GambleItemDataList)
		{
			if(m_id == data.ID)
			{
				m_OddsLabel.text = data.Souce.ToString();
				break;
			}
		}
	}

	public void SetActive(bool active)
	{
		GetComponent<BoxCollider>().enabled = active;
	}
	public void Win()
	{
		m_WinSpr.color = Color.white;
	}
	private void OnClick()
	{
		if (GambleManager.getInstance().m_ForbidOP)
			return;
		GambleManager.getInstance().ReFreshBetLabel();
		// A positive pending reward is handed to RecyclePossession and the click ends there,
		// without charging or betting.
		if(GambleManager.getInstance().m_RewardNum > 0)
		{
			GambleManager.getInstance().RecyclePossession();
			return;
		}
		else
		{
			// Each slot is capped at 999 bets, and at the cap the click returns before anything is
			// charged.
			if(GambleManager.getInstance().m_BetList[m_Index] >= 999)
			{
				return;
			}
			else if(GambleManager.getInstance().m_CurrentGamebleMod == GAMBLE_MOD.GAMBLE_MOD_MONEY)
			{
				if(PlayerData.getInstance().m_Money < GambleData.GambleMoneyOnce)
				{
					GambleManager.getInstance().m_Board.m_MoneyNotEnough.SetActive(true);
					return;
				}
				else
				{
					PlayerData.getInstance().m_Money -= GambleData.GambleMoneyOnce;
				}
				GambleManager.getInstance().m_Board.m_SouceNumLabel.text = PlayerData.getInstance().m_Money.ToString();
			}
			else
			{
				if(PlayerData.getInstance().m_Diamond < GambleData.GambleDiamondOnce)
				{
					GambleManager.getInstance().m_Board.m_DiamondNotEnough.SetActive(true);
					return;
				}
				else
				{
					PlayerData.getInstance().m_Diamond -= GambleData.GambleDiamondOnce;
				}
				GambleManager.getInstance().m_Board.m_SouceNumLabel.text = PlayerData.getInstance().m_Diamond.ToString();
			}
			GambleManager.getInstance().m_Board.m_SounderManager.Stop_Sound();
			GambleManager.getInstance().m_Board.m_SounderManager.Play_A_Sound(SoundController.m_Bet);
			// The counter grows only after the stake was deducted, so the label shows the number
			// of paid stakes for this slot.
			GambleManager.getInstance().m_BetList[m_Index] ++;
			m_BetLabel.text = GambleManager.getInstance().m_BetList[m_Index].ToString();
		}
	}
}
