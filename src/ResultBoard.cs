/*
 * End-of-level result panel. Awake registers it with ResultManager, hides both boards, the
 * particles and the three stars, then deactivates the panel until ResultManager turns it on.
 * ShowWinBoard works out the star count actually awarded and grants experience and a weighted
 * random chip drop. When the record improves it also grants diamonds and gold, writes everything
 * into PlayerData and saves. Star effects are then scheduled by Invoke at 0.5, 1.0 and 1.5
 * seconds, up to the awarded count. ShowLoseBoard only shows the lose board.
 */
using UnityEngine;
using Random = UnityEngine.Random;
public class ResultBoard : MonoBehaviour
{
    public GameObject m_WinBoard;
    public GameObject m_LoseBoard;
    public GameObject m_WinParticleSys;
    public GameObject m_Star1;
    public GameObject m_Star2;
    public GameObject m_Star3;

    public tk2dSprite m_item1;
    public tk2dSprite m_item2;
    public tk2dSprite m_item3;
    public tk2dSprite m_item4;
    public tk2dTextMesh m_itemNumLabel1;
    public tk2dTextMesh m_itemNumLabel2;
    public tk2dTextMesh m_itemNumLabel3;
    public tk2dTextMesh m_itemNumLabel4;
    /// <summary>
    /// Stars actually awarded for this win, set by _showReward and read by ShowWinBoard to decide
    /// how many star effects to schedule.
    /// </summary>
    private int _factstar=0;
    GameObject _Blackground;
    bool _PlayStarEffect=false;
    void Awake()
    {
        _Blackground = transform.FindChild("Anchor (MiddleCenter)/BlackGound").gameObject;
        ResultManager.getInstance().m_Board = this;
        m_WinBoard.SetActive(false);
        m_LoseBoard.SetActive(false);
        m_WinParticleSys.SetActive(false);
        m_Star1.GetComponent<tk2dSprite>().color = Color.clear;
        m_Star2.GetComponent<tk2dSprite>().color = Color.clear;
        m_Star3.GetComponent<tk2dSprite>().color = Color.clear;
        // Deactivating after registering keeps the panel hidden while ResultManager can still
        // reach it.
        gameObject.SetActive(false);
    }
     void Start()
    {
    }

    void Update()
    {

    }

    /// <summary>
    /// Hides the boards and particles only; stars, background colour and reward items keep their
    /// state until the next ShowWinBoard.
    /// </summary>
    public void CloseBoard()
    {
        m_WinBoard.SetActive(false);
        m_LoseBoard.SetActive(false);
        m_WinParticleSys.SetActive(false);
    }
    public void ShowWinBoard(int Star)
    {
        GameData._BeforeStartWar = false;
        _ReSetReward();
        m_Star1.GetComponent<tk2dSprite>().color = Color.clear;
        m_Star2.GetComponent<tk2dSprite>().color = Color.clear;
        m_Star3.GetComponent<tk2dSprite>().color = Color.clear;
        _Blackground.GetComponent<tk2dSlicedSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        m_WinBoard.SetActive(true);
        m_WinParticleSys.SetActive(true);
        m_WinParticleSys.GetComponent<WinParticleConterl>().Play();
        // The first star effect is scheduled whatever _factstar turns out to be, even 0.
        Invoke("_OpenStar1Effect", 0.5f);
        // _showReward must run before the switch, since it sets _factstar.
        _showReward(Star);
        switch(_factstar)
        {
            case 2:
                Invoke("_OpenStar2Effect", 1.0f);
                break;
            case 3:
                Invoke("_OpenStar2Effect", 1.0f);
                Invoke("_OpenStar3Effect", 1.5f);
                break;
        }
        // Guide progress at or below 14 is set to 14 and saved; higher values are left alone.
        if (PlayerData.getInstance().m_GuideID <= 14)
        {
            PlayerData.getInstance().m_GuideID = 14;
            PlayerData.getInstance().SaveGuide();
        }
    }

    /// <summary>
    /// Updates the stored star record for the current level and grants rewards. The award is the
    /// played Star count capped at one more than the stored record. Gold and diamonds come only
    /// when that raises the record or when the level had no entry. Example: stored 1 and Star 3
    /// gives 2 with Mark true; stored 2 and Star 2 gives 2 with Mark false; no entry gives 1.
    /// </summary>
    private void _showReward(int Star)
    {
        bool Mark;
        int _CurrentId = ReadyIntoLevelManager.getInstance().m_CurrentID;
       
        _factstar = 0;
        if (PlayerData.getInstance().m_CrossLevelDic.ContainsKey(_CurrentId))
        {
            // The win is not better than the record, so the played count is used but nothing is
            // stored and Mark stays false. With Star 0, as ResultManager.show passes, any existing
            // entry lands here.
            if (PlayerData.getInstance().m_CrossLevelDic[_CurrentId] >= Star)
            {
                _factstar = Star;
                Mark = false;
            }
            else if (Star-1 > PlayerData.getInstance().m_CrossLevelDic[_CurrentId])
            {
                // Star is at least two above the record, so only one star more is granted; stored
                // 0 and Star 3 gives 1.
                _factstar = PlayerData.getInstance().m_CrossLevelDic[_CurrentId]+1;
                Mark = true;
                PlayerData.getInstance().m_CrossLevelDic[_CurrentId] = _factstar;
            }
            else
            {
                // Star is exactly one above the record and becomes the new record.
                _factstar = Star;
             
                Mark = true;
                PlayerData.getInstance().m_CrossLevelDic[_CurrentId] = _factstar;

            }
        }
        else
        {
            // A level with no entry yet always gets 1 star, whatever Star is.
            _factstar = 1;
          
            Mark = true;
            PlayerData.getInstance().m_CrossLevelDic.Add(_CurrentId, _factstar);
        }

        UseLevelInformation levelInfo = PlayerData.getInstance().GetMapDataByIDAndFactStar(_CurrentId, _factstar);
        m_item1.SetSprite("icn_exp");
        m_item1.color = Color.white;
        m_item1.GetComponent<ResultItemButton>().m_TipsKey = "Exp_Intro";
        m_itemNumLabel1.text = levelInfo.m_StarData.m_HaveExp.ToString();
        // Experience is granted on every win, even when the record does not improve.
        PlayerData.getInstance().AddExp(levelInfo.m_StarData.m_HaveExp);
        m_itemNumLabel1.color = UiStyle.DepthColor;
        // A clip name of "0" means no chip reward; the slot is hidden and its collider turned off
        // so it cannot be pressed.
        if (levelInfo.m_StarData.m_HaveClipsName == "0")
        {
            m_item4.color = Color.clear;
            m_itemNumLabel4.color = Color.clear;
            m_item4.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            m_item4.color = Color.white;
            m_itemNumLabel4.color = UiStyle.DepthColor;
            m_item4.SetSprite(levelInfo.m_StarData.m_HaveClipsName);
            m_item4.GetComponent<BoxCollider>().enabled = true;
            m_item4.GetComponent<ResultItemButton>().m_TipsKey = "Chip_Intro_" + levelInfo.m_StarData.m_ClipID.ToString();
            int _CipsNum = 0;
            int Sum = 0;
            int _Min = 0;
            int _Max = 0;
            foreach (ClipDrop Drop in levelInfo.m_StarData.m_ClipDropList)
            {
                Sum += Drop.DropWeight;
            }
            // Random.Range with ints excludes the maximum, so _Value falls in 0 to Sum-1. With an
            // empty list or all-zero weights no slot matches and the drop count stays 0.
            int _Value = Random.Range(0, Sum);
            for (int i = 0; i < levelInfo.m_StarData.m_ClipDropList.Count; i++)
            {
                if (i == 0)
                {
                    _Min = 0;
                }
                _Max = _Min + levelInfo.m_StarData.m_ClipDropList[i].DropWeight;
                // The range check excludes the upper end, so each slot holds exactly its weight.
                // Example: weights 3 and 2 give slots [0,3) and [3,5), so a 3 picks the second one.
                if (_CheckValueIsInAround(_Value, _Min, _Max))
                {
                    _CipsNum = levelInfo.m_StarData.m_ClipDropList[i].DropNum;
                    break;
                }
                _Min = _Max;
            }
            m_itemNumLabel4.text = "X" + _CipsNum.ToString();
            // The drawn count, even 0, is added to the stored chips for this clip ID, creating the
            // entry if needed.
            if (PlayerData.getInstance().m_PlantChipsItemDic.ContainsKey(levelInfo.m_StarData.m_ClipID))
            {
                PlayerData.getInstance().m_PlantChipsItemDic[levelInfo.m_StarData.m_ClipID] += _CipsNum;
            }
            else
            {
                PlayerData.getInstance().m_PlantChipsItemDic.Add(levelInfo.m_StarData.m_ClipID, _CipsNum);
            }
        }
        // Diamonds and gold are given only when the record improved or the level is new; otherwise
        // both slots are hidden and unclickable.
        if (Mark)
        {
            _SetDandG(m_item2, m_item3, m_itemNumLabel2, m_itemNumLabel3, levelInfo.m_StarData.m_HaveDiamonds, levelInfo.m_StarData.m_HaveGold);
        }
        else //必须要有初始的金钱和钻石，因为通过开场关和以前通过的一样
        {
            m_item2.color = Color.clear;
            m_itemNumLabel2.color = Color.clear;
            m_item2.GetComponent<BoxCollider>().enabled = false;
            m_item3.color = Color.clear;
            m_itemNumLabel3.color = Color.clear;
            m_item3.GetComponent<BoxCollider>().enabled = false;
        }
        // The next level gets a record entry of 0 stars if it has none; an existing entry is left
        // untouched.
        if (!PlayerData.getInstance().m_CrossLevelDic.ContainsKey(levelInfo.m_NextID))
        {
            PlayerData.getInstance().m_CrossLevelDic.Add(levelInfo.m_NextID, 0);
        }
        // The record, chips and currency changed above are persisted in one save.
        PlayerData.getInstance().SaveData();
    }
    
    /// <summary>
    /// Adds both amounts to the player's totals, then shows each slot. An amount of 0 hides that
    /// slot's sprite, label and collider, though its sprite and text are still set.
    /// </summary>
    private void _SetDandG(tk2dSprite itemD, tk2dSprite itemG, tk2dTextMesh labelD, tk2dTextMesh labelG, int Dnum, int Gnum)
    {
        PlayerData.getInstance().m_Diamond += Dnum;
        PlayerData.getInstance().m_Money += Gnum;


        itemD.color = Color.white;
        labelD.color = UiStyle.DepthColor;
        itemG.color = Color.white;
        labelG.color = UiStyle.DepthColor;
        itemD.GetComponent<BoxCollider>().enabled = true;
        itemG.GetComponent<BoxCollider>().enabled = true;
        itemD.GetComponent<ResultItemButton>().m_TipsKey = "Diamond_Intro";
        itemG.GetComponent<ResultItemButton>().m_TipsKey = "Gold_Intro";
        if (Dnum == 0)
        {
            itemD.color = Color.clear;
            itemD.GetComponent<BoxCollider>().enabled = false;
            labelD.color = Color.clear;
        }
        if(Gnum == 0)
        {
            itemG.color = Color.clear;
            itemG.GetComponent<BoxCollider>().enabled = false;
            labelG.color = Color.clear;
        }
       
        itemD.SetSprite("icn_Diamonds");
        itemG.SetSprite("icn_Money");
        labelD.text = "X " + Dnum.ToString();
        labelG.text = "X " + Gnum.ToString();
    }

    /// <summary>
    /// Inclusive at the left end, exclusive at the right; see the note in the pick loop.
    /// </summary>
    private bool _CheckValueIsInAround(int rnum, int leftrange, int rightrange)
    {
        if (rnum >= leftrange && rnum < rightrange)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Hides all four item sprites and empties their labels. Label colours are restored so later
    /// text shows, and colliders are left for _showReward to set.
    /// </summary>
    private void _ReSetReward()
    {
        m_item1.color = Color.clear;
        m_item2.color = Color.clear;
        m_item3.color = Color.clear;
        m_item4.color = Color.clear ;
        m_itemNumLabel1.text = string.Empty;
        m_itemNumLabel2.text = string.Empty;
        m_itemNumLabel3.text = string.Empty;
        m_itemNumLabel4.text = string.Empty;
        m_itemNumLabel1.color = UiStyle.DepthColor;
        m_itemNumLabel2.color = UiStyle.DepthColor;
        m_itemNumLabel3.color = UiStyle.DepthColor;
        m_itemNumLabel4.color = UiStyle.DepthColor;
    }

    /// <summary>
    /// A loss brings no rewards, record changes or star effects; the background is made opaque as
    /// in the win path.
    /// </summary>
    public void ShowLoseBoard()
    {
        GameData._BeforeStartWar = false;
        _Blackground.GetComponent<tk2dSlicedSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        _ShowLose();
    }

    private void _ShowLose()
    {
        m_LoseBoard.SetActive(true);
    }


    /// <summary>
    /// These are called by name through Invoke from ShowWinBoard, so their names must match those
    /// strings.
    /// </summary>
    private void _OpenStar1Effect()
    {
        m_Star1.GetComponent<ResultStar>().StartEffect();
    }

      private void _OpenStar2Effect()
    {
        m_Star2.GetComponent<ResultStar>().StartEffect();
    }

      private void _OpenStar3Effect()
      {
          m_Star3.GetComponent<ResultStar>().StartEffect();
      }
}
