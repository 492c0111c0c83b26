/*
 * Lazily created singleton that updates the player's currencies in PlayerData and mirrors them on
 * the F_UpBoard registered in m_board. Show toggles the board only when one is registered, and the
 * Add methods and ChangeWave need the board to be set.
 */
using UnityEngine;

public class F_UpManager 
{
    static F_UpManager m_Manager;
    public F_UpBoard m_board;

    public F_UpManager()
    {

    }

    public static F_UpManager getInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new F_UpManager();
        }
        return m_Manager;
    }



    public void Show(bool show)
    {
        if (m_board == null)
        {
            return;
        }
        if (show)
        {
            m_board.gameObject.SetActive(true);
        }
        else
        {
            m_board.gameObject.SetActive(false);
        }
    }
	// 加蓝条
    public void AddEnergy(int value)
    {
         // Only gains play the icon animation; a negative value, such as the one passed when a
         // plant is placed, spends energy.
         if (value > 0)
        {
            m_board.m_MagicWaterIcon.GetComponent<tk2dSpriteAnimator>().Play();
        }
        PlayerData.getInstance().m_Energy += value;


        m_board.m_EnergyLabel.text = PlayerData.getInstance().m_Energy.ToString();

        // During guide step 7 the tutorial moves on as soon as energy reaches 100, which is
        // checked on every change.
        if (PlayerData.getInstance().m_GuideID == 7 && PlayerData.getInstance().m_Energy >= 100)
        {
            GuideManger.getInstance().ContinueGuide();
        }
    }
	//加钻石数
    public void AddDiamond(int value)
    {
        PlayerData.getInstance().m_Diamond += value;
        m_board.m_DiamondLabel.text = PlayerData.getInstance().m_Diamond.ToString();
    }
	//改变波次
    public void ChangeWave()
    {
        m_board.ChangeWave();
    }
	//加金钱
    public void AddMoney(int value)
    {
        PlayerData.getInstance().m_Money += value;
        m_board.m_MoneyLabel.text = PlayerData.getInstance().m_Money.ToString();
    }
}
