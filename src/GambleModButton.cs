/*
 * Handles a click on a mode button: the GameObject named "MoneyMod" picks money, any other name
 * picks diamonds, and the board's mode icon sprite is swapped. The main gamble board is then shown
 * and the mode chooser hidden.
 */
using UnityEngine;

public class GambleModButton : MonoBehaviour {
    public tk2dSprite spr;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
        if (this.name == "MoneyMod")
        {
            GambleManager.getInstance().m_CurrentGamebleMod=GAMBLE_MOD.GAMBLE_MOD_MONEY;
            GambleManager.getInstance().m_Board.m_modspr.SetSprite("icn_Diamonds");
        }
        else
        {
            GambleManager.getInstance().m_CurrentGamebleMod = GAMBLE_MOD.GAMBLE_MOD_DIAMOND;
            GambleManager.getInstance().m_Board.m_modspr.SetSprite("icn_Money");
        }
        GambleManager.getInstance().Show(true);
        GambleManager.getInstance().ShowChooseMod(false);
    }
   
}
