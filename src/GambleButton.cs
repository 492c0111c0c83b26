/*
 * Routes clicks on the gamble panel's buttons to GambleManager by the clicked object's name, and
 * does nothing while m_ForbidOP is set. Starting a spin or adding to all bets first hands a
 * positive pending reward to RecyclePossession and stops there. Returning and switching mode
 * settle a reward of zero or more, give the bets back with RecycleBet, and then hide or reopen the
 * panel.
 */
using UnityEngine;

public class GambleButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		if (GambleManager.getInstance().m_ForbidOP)
			return;
		// The case strings must match the GameObject names exactly.
		switch(transform.name)
		{
		case "BeginGambleButton":
		{
			// The braces scope this local, so the AllAddOneButton case can declare one with the
			// same name.
			SoundController sounderManager = GameObject.Find("SoundManager").GetComponent<SoundController>();
			sounderManager.Stop_Sound();
		}
			GambleManager.getInstance().ReFreshBetLabel();
			if(GambleManager.getInstance().m_RewardNum > 0)
			{
				GambleManager.getInstance().RecyclePossession();
				return;
			}
			else
			{
				GambleManager.getInstance().BeginGamble();
			}
			break;
		case "RetrunButton":
			// This uses >= 0, unlike the > 0 test of the betting actions, so RecyclePossession
			// runs even when the reward is zero.
			if(GambleManager.getInstance().m_RewardNum >= 0)
			{
				GambleManager.getInstance().RecyclePossession();
			}
			GambleManager.getInstance().RecycleBet();
			GambleManager.getInstance().Show(false);
			SoundController musicManager = GameObject.Find("SoundManager").GetComponent<SoundController>();
			musicManager.Play_A_Music(SoundController.m_MapMusic1);
			break;
		case "SeclectBigButton":
			GambleManager.getInstance().m_SeclectBigOrSmall = BIGORSMALL.BIGORSMALL_BIG;
			GambleManager.getInstance().GuessBigOrSmall();
			break;
		case "SeclectSmallButton":
			GambleManager.getInstance().m_SeclectBigOrSmall = BIGORSMALL.BIGORSMALL_SMALL;
			GambleManager.getInstance().GuessBigOrSmall();
			break;
		case "DoubleButton":
			// Double and Half play the bet sound and call GambleManager directly, without checking
			// m_RewardNum here.
			GambleManager.getInstance().m_Board.m_SounderManager.Stop_Sound();
			GambleManager.getInstance().m_Board.m_SounderManager.Play_A_Sound(SoundController.m_Bet);
			GambleManager.getInstance().Double();
			break;
		case "HalfButton":
			GambleManager.getInstance().m_Board.m_SounderManager.Stop_Sound();
			GambleManager.getInstance().m_Board.m_SounderManager.Play_A_Sound(SoundController.m_Bet);
			GambleManager.getInstance().Half();
			break;
		case "AllAddOneButton":
		{
			SoundController sounderManager = GameObject.Find("SoundManager").GetComponent<SoundController>();
			sounderManager.Stop_Sound();
		}
			GambleManager.getInstance().ReFreshBetLabel();
			if(GambleManager.getInstance().m_RewardNum > 0)
			{
				GambleManager.getInstance().RecyclePossession();
				return;
			}
			else
				GambleManager.getInstance().AllAddOne();
			break;
		case "ModButton":
			if(GambleManager.getInstance().m_RewardNum >= 0)
			{
				GambleManager.getInstance().RecyclePossession();
			}
			GambleManager.getInstance().RecycleBet();
			// The sprite takes the icon of the mode being left, then the mode switches and
			// Show(true) reopens the panel. Example: from diamond mode the sprite becomes
			// icn_Diamonds and the mode becomes money.
			if(GambleManager.getInstance().m_CurrentGamebleMod == GAMBLE_MOD.GAMBLE_MOD_DIAMOND)
			{
				GambleManager.getInstance().m_Board.m_modspr.SetSprite("icn_Diamonds");
				GambleManager.getInstance().m_CurrentGamebleMod = GAMBLE_MOD.GAMBLE_MOD_MONEY;
				GambleManager.getInstance().Show(true);
			}
			else
			{
				GambleManager.getInstance().m_Board.m_modspr.SetSprite("icn_Money");
				GambleManager.getInstance().m_CurrentGamebleMod = GAMBLE_MOD.GAMBLE_MOD_DIAMOND;
				GambleManager.getInstance().Show(true);
			}
			break;
		case "HelpButton":
			GambleManager.getInstance().m_Board.OpenHelpBoard(true);
			break;
		case "HelpOkButton":
			GambleManager.getInstance().m_Board.OpenHelpBoard(false);
			break;
		}
	}
}
