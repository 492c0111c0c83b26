/*
 * Lazily created singleton that forwards sugar changes to the registered SkillBarBoard, which must
 * be set before any call. Adding sugar while m_GuideID is 11 or 12 shows guide step 12.
 * CheckHaveSugar returns true as soon as one slot holds sugar, and false when none does or the
 * list is empty.
 */
using UnityEngine;
public class SkillBarManager {
    private static SkillBarManager m_manager;
    public  SkillBarBoard m_board;

    private SkillBarManager() { 
    
    }

    public static SkillBarManager getInstance() {
        if ( m_manager == null )
        {
            m_manager = new SkillBarManager();
        }
        return m_manager;
    }

    public  void AddSugar() {
        m_board.AddSugar();
       if (PlayerData.getInstance().m_GuideID == 12 || PlayerData.getInstance().m_GuideID == 11)
        {
            GuideManger.getInstance().ShowGuide(12);
        }
    }

    public void UseSugar() {
        m_board.UseSugar();
    }

    public bool CheckHaveSugar() {
        foreach (SugarItem sugarItem in m_board.m_SugarItemList)
        {
            if (sugarItem.m_HaveSugar)
            {
                return true;
            }
        }
        return false;
    }
}
