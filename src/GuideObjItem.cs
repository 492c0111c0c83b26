/*
 * Click target on a tutorial panel, where m_Index chooses both the localized tip text shown by
 * Init and the action run on click. Indexes 0 to 3 drive card selection through
 * SeclectPlantManager, and 4 to 10 alternate between pressing a slot icon and placing a plant
 * through F_LeftManager. Indexes 12 and 13 close the fight tutorial, 14 to 21 walk through the
 * shop, strengthen and level-entry screens, and 22 fires the special skill. Most cases set or
 * advance PlayerData.m_GuideID and call GuideManger.ContinueGuide, so the next panel follows from
 * the new id.
 */
using UnityEngine;

public class GuideObjItem : MonoBehaviour 

{

    private bool _finish = false;
    private bool _jump = false;
    /// <summary>
    /// Panel number; it picks the tip key in Init and the branch in OnClick.
    /// </summary>
    public int m_Index;

    private tk2dTextMesh tipslabel;
	// Use this for initialization
    void Awake()
    {
        tipslabel = transform.FindChild("GuideLabel").GetComponent<tk2dTextMesh>();
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }
    public void Init()
    {
        // The label is looked up again here because GuideBoard.ShowGuidObj calls Init while the
        // panel may still be inactive, before its Awake has run.
        if (tipslabel == null)
        {
            tipslabel = transform.FindChild("GuideLabel").GetComponent<tk2dTextMesh>();
        }
        string tips;
         if (m_Index == 101)
        {
            tips = UiProperties.GetDict("Guide_tips_101_tips");
        }
        else
        {
        // The key is built from the index; for example, m_Index 5 gives Guide_tips_5_tips.
        tips = UiProperties.GetDict("Guide_tips_" + m_Index + "_tips");
        }
        tipslabel.text = tips;
    }
    void OnClick()
    {
        _finish = true;
        switch (m_Index)
        {
            case 0:
                //点击了第一次自动卡
                SeclectPlantManager.getInstance().GuideFuncSeclectOne(); 
                break;
            case 1:
                //向系统回报已放入卡槽
                //点击选中卡,将准备进入系统放置卡牌，必须交互一次
                SeclectPlantManager.getInstance().GuideFuncSeclectTwo();
                break;
            case 2:
                SeclectPlantManager.getInstance().GuideFuncSeclectThree();
                break;
            case 3:
                SeclectPlantManager.getInstance().GuideFuncBeginFight(gameObject);
                break;
            case 4:
                // Presses the first slot's card and targets cell (1,1); case 5 then places it
                // there.
                F_LeftManager.getInstance().GuideLeftSecelctOne(1,1);
                break;
            case 5:
                
                F_LeftManager.getInstance().GuidLeftPutPlant(1,1);
                GameData._PlayerPause = false;
                break;
            case 6:
                // Dismisses this panel without calling ContinueGuide; the next panel comes from
                // the 8.5 s timer set when the id reached 6.
                gameObject.SetActive(false);
                GameData._PlayerPause = false;
                // When CheckGuideSix has already advanced the id and set m_Jump, the id is not
                // advanced a second time.
                if (GuideManger.getInstance().m_Jump)
                {
                    Debug.Log(PlayerData.getInstance().m_GuideID.ToString() + "jump");
                }
                else
                {
                    PlayerData.getInstance().m_GuideID++;
                    Debug.Log(PlayerData.getInstance().m_GuideID.ToString());
                }
                break;
            case 7:
                F_LeftManager.getInstance().GuideLeftSecelctTwo();
                break;
            case 8:
               
                F_LeftManager.getInstance().GuidLeftPutPlant(2,2);
                break;
            case 9:
                F_LeftManager.getInstance().GuideLeftSecelctThree();
                break;
            case 10:
               
                F_LeftManager.getInstance().GuidLeftPutPlant(1,5);
                // An extra panel, m_Guide10EX, is shown 2 s after placement and hidden again at 5
                // s; ContinueGuide also hides it whenever it runs.
                Invoke("invoke10EXopen", 2f);
                Invoke("invoke10EXclose", 5f);
                break;
            case 11:
                break;
            case 12:
                // The id is set outright rather than incremented, so this step always leads to the
                // panel for id 13.
                PlayerData.getInstance().m_GuideID = 13;
                GuideManger.getInstance().ContinueGuide();
                break;
            case 13:
				GameData._PlayerPause = false;
				// Id 14 ends the in-fight steps, and no panel is shown here because CloseAllGuide
				// runs instead of ContinueGuide.
				PlayerData.getInstance().m_GuideID = 14;
				GuideManger.getInstance().CloseAllGuide();
				GameData._Trainning = true;
				GameData.TrainningCrazy();
                break;
            case 14:
                // Locks the map and opens the shop before the next step is shown.
                UIManager.getInstance().m_LockMap = true;
                ShopManager.getInstance().Show(true);
                PlayerData.getInstance().m_GuideID = 15;
                GuideManger.getInstance().ContinueGuide();
                break;
            case 15:
                // GameObject.Find returns only active objects, so the shop opened in step 14 must
                // still be showing for this full path to resolve to the first role item.
                GameObject roleItem = GameObject.Find("ShopBoard/RoleShop/RoleShopScrollableArea/Contect/RoleItem(Clone)");
                roleItem.GetComponent<ShopRoleItem>().BuySelf();
                PlayerData.getInstance().m_GuideID = 16;
                GuideManger.getInstance().ContinueGuide();
                // SaveGuide is called only in cases 15, 19, 21 and 22 and on the skipped skill
                // step in GuideManger.
                PlayerData.getInstance().SaveGuide();
                break;
            case 16:
                ShopManager.getInstance().Show(false);
                

                PlayerData.getInstance().m_GuideID = 17;
                GuideManger.getInstance().ContinueGuide();
                break;
            case 17:
                StrengthenManager.getInstance().Show(true);
                PlayerData.getInstance().m_GuideID = 18;
                GuideManger.getInstance().ContinueGuide();
                break;
            case 18:
                // Simulates a click on the first strengthen item so that step 19 can level it up.
                StrengthenManager.getInstance().m_board.m_StrengthItemList[0].GetComponent<StrengthenItem>().OnClick();
                PlayerData.getInstance().m_GuideID = 19;
                GuideManger.getInstance().ContinueGuide();
                break;
            case 19:
                StrengthenManager.getInstance().LevelUpStrengthen();
                StrengthenManager.getInstance().Show(false);
                PlayerData.getInstance().m_GuideID = 20;
                PlayerData.getInstance().SaveGuide();
                GuideManger.getInstance().ContinueGuide();
                UIManager.getInstance().m_LockMap = true;
                break;
            case 20:
                ReadyIntoLevelManager.getInstance().Show(true, 102);
                PlayerData.getInstance().m_GuideID = 21;
                GuideManger.getInstance().ContinueGuide();
                break;
            case 21:
                // The map is unlocked and the panels are closed before BeginFightLevel starts the
                // fight; id 22 then waits for the skill step in GuideManger.ContinueGuide.
                UIManager.getInstance().m_LockMap = false;
                PlayerData.getInstance().m_GuideID = 22;
                PlayerData.getInstance().SaveGuide();
                GuideManger.getInstance().CloseAllGuide();
                ReadyIntoLevelManager.getInstance().BeginFightLevel();

                break;
            case 22:
                UIManager.getInstance().m_LockMap = false;

                // The id is set to 23 before the skill button click, so anything that reads the id
                // during that click sees 23.
                PlayerData.getInstance().m_GuideID = 23;
                GameObject.Find("SpecialSkillC").GetComponent<SpecialSKillButton>().OnClick();
                PlayerData.getInstance().SaveGuide();
                
                GuideManger.getInstance().CloseAllGuide();

                break;
        }
    }

    /// <summary>
    /// Runs 2 s after case 10 through Invoke; here Init is called after activation.
    /// </summary>
    void invoke10EXopen()
    {
        GuideManger.getInstance().m_board.m_Guide10EX.SetActive(true);
        GuideManger.getInstance().m_board.m_Guide10EX.GetComponent<GuideObjItem>().Init();
    }
    void invoke10EXclose()
    {
        GuideManger.getInstance().m_board.m_Guide10EX.SetActive(false);
    }


    void AgSeclectFightTwo()
    {
       
        F_LeftManager.getInstance().GuideLeftSecelctTwo();
    }
}
