/*
 * Builds the panel shown before a level starts, with the map's earned stars, its four reward slots
 * and its target tips. Awake registers the board with the ReadyIntoLevelManager singleton, caches
 * the child sprites and text by hierarchy path, resets them and hides the board. The manager later
 * calls SetData each time the board is opened. SetData first runs _Init to restore a baseline. It
 * then reads the map's level information from PlayerData and turns on stars and reward slots to
 * match. It also writes GameData._NeedStars and the manager's current tip text, which other code
 * reads.
 */
using UnityEngine;

public class ReadyIntoLevelBoard : MonoBehaviour {

    private tk2dSprite m_OneStar;
    private tk2dSprite m_TwoStar;
    private tk2dSprite m_ThreeStar;

    private tk2dTextMesh m_Tips;

    /// <summary>
    /// Each reward has two sprites: the real item and an "no" placeholder that stands in for it
    /// when the level gives nothing of that kind.
    /// </summary>
    private tk2dSprite m_RewardItem1;
    private tk2dSprite m_RewardItem2;
    private tk2dSprite m_RewardItem3;
    private tk2dSprite m_RewardItem4;

    private tk2dSprite m_RewardItem1no;
    private tk2dSprite m_RewardItem2no;
    private tk2dSprite m_RewardItem3no;
    private tk2dSprite m_RewardItem4no;

    void Awake()
    {
        ReadyIntoLevelManager.getInstance().m_board = this;

        // The board starts hidden and only appears through ReadyIntoLevelManager.Show(true).
        // Registration happens before this line, so the manager can reach the board while it is
        // inactive.
        this.gameObject.SetActive(false);

        // These child paths must exist under the board, or GetComponent is called on a null
        // transform and Awake throws.
        this.m_OneStar = this.transform.FindChild("StarList/star1").GetComponent<tk2dSprite>();
        this.m_TwoStar = this.transform.FindChild("StarList/star2").GetComponent<tk2dSprite>();
        this.m_ThreeStar = this.transform.FindChild("StarList/star3").GetComponent<tk2dSprite>();

        this.m_Tips = this.transform.FindChild("TargetTipsLabel").GetComponent<tk2dTextMesh>();

        this.m_RewardItem1 = this.transform.FindChild("RewardList/item1").GetComponent<tk2dSprite>();
        this.m_RewardItem2 = this.transform.FindChild("RewardList/item2").GetComponent<tk2dSprite>();
        this.m_RewardItem3 = this.transform.FindChild("RewardList/item3").GetComponent<tk2dSprite>();
        this.m_RewardItem4 = this.transform.FindChild("RewardList/item4").GetComponent<tk2dSprite>();

        this.m_RewardItem1no = this.transform.FindChild("RewardList/item1no").GetComponent<tk2dSprite>();
        this.m_RewardItem2no = this.transform.FindChild("RewardList/item2no").GetComponent<tk2dSprite>();
        this.m_RewardItem3no = this.transform.FindChild("RewardList/item3no").GetComponent<tk2dSprite>();
        this.m_RewardItem4no = this.transform.FindChild("RewardList/item4no").GetComponent<tk2dSprite>();

        this._Init();
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetData(int MapID)
    {
        // Reset first, because a previous map may have hidden reward items or lit stars that this
        // map should not keep.
        this._Init();

        UseLevelInformation levelInfo = PlayerData.getInstance().GetMapDataByID(MapID);

        // The target is one star beyond what is already earned, capped at three: 0 earned needs 1,
        // 2 earned needs 3, and 3 earned stays 3.
        if (levelInfo.m_StarNum < 3)
        {
            GameData._NeedStars = levelInfo.m_StarNum + 1;
        }
        else
        {
            GameData._NeedStars = levelInfo.m_StarNum;
        }

        // The number of stars lit matches _NeedStars for 0 to 3 earned. 0 earned lights one star,
        // 1 lights two, and any other value, including 2 and 3, lights all three.
        switch (levelInfo.m_StarNum)
        {
            case 0:
                this.m_OneStar.gameObject.SetActive(true);
                break;

            case 1:
                this.m_OneStar.gameObject.SetActive(true);
                this.m_TwoStar.gameObject.SetActive(true);
                break;

            default:
                this.m_OneStar.gameObject.SetActive(true);
                this.m_TwoStar.gameObject.SetActive(true);
                this.m_ThreeStar.gameObject.SetActive(true);
                break;
        }

        // A zero amount swaps the item for its placeholder and blanks its number, so the count
        // label doesn't show a stale value.
        if(levelInfo.m_StarData.m_HaveGold == 0)
        {
            this.m_RewardItem1.gameObject.SetActive(false);
            this.m_RewardItem1no.gameObject.SetActive(true);
            m_RewardItem1.GetComponent<ReadyIntoLevelItemButton>().m_Numlabel.text = string.Empty;
            
        }
        else
        {
            m_RewardItem1.GetComponent<ReadyIntoLevelItemButton>().m_TipsKey = "Gold_Intro";
            m_RewardItem1.GetComponent<ReadyIntoLevelItemButton>().m_Numlabel.text = levelInfo.m_StarData.m_HaveGold.ToString();           
        }

        if (levelInfo.m_StarData.m_HaveExp == 0)
        {
            this.m_RewardItem2.gameObject.SetActive(false);
            this.m_RewardItem2no.gameObject.SetActive(true);
            m_RewardItem2.GetComponent<ReadyIntoLevelItemButton>().m_TipsKey = "Exp_Intro";
            m_RewardItem2.GetComponent<ReadyIntoLevelItemButton>().m_Numlabel.text = string.Empty;

        }
        else
        {
            m_RewardItem2.GetComponent<ReadyIntoLevelItemButton>().m_TipsKey = "Exp_Intro";
            m_RewardItem2.GetComponent<ReadyIntoLevelItemButton>().m_Numlabel.text = levelInfo.m_StarData.m_HaveExp.ToString(); 
        }

        // Chips use the string "0" as their "none" marker rather than a number.
        if (levelInfo.m_StarData.m_HaveClipsName == "0")
        {
            this.m_RewardItem3.gameObject.SetActive(false);
            this.m_RewardItem3no.gameObject.SetActive(true);
            m_RewardItem3.GetComponent<ReadyIntoLevelItemButton>().m_TipsKey = string.Empty;
            m_RewardItem3.GetComponent<ReadyIntoLevelItemButton>().m_Numlabel.text = string.Empty;
        }
        else
        {
            // The item sprite is replaced by the chip's own sprite, and its tooltip key is built
            // from the chip ID.
            this.m_RewardItem3.SetSprite(levelInfo.m_StarData.m_HaveClipsName);
            m_RewardItem3.GetComponent<ReadyIntoLevelItemButton>().m_TipsKey = "Chip_Intro_" + levelInfo.m_StarData.m_ClipID;
            // m_ClipDropList must hold at least one entry, since index 0 is always read. One entry
            // shows a single count. Several show first~last, for example drops 1, 2, 3 give "1~3".
            if (levelInfo.m_StarData.m_ClipDropList.Count == 1)
            {
                m_RewardItem3.GetComponent<ReadyIntoLevelItemButton>().m_Numlabel.text = levelInfo.m_StarData.m_ClipDropList[0].DropNum.ToString();
            }
            else
            {
                m_RewardItem3.GetComponent<ReadyIntoLevelItemButton>().m_Numlabel.text = levelInfo.m_StarData.m_ClipDropList[0].DropNum.ToString() + "~" + levelInfo.m_StarData.m_ClipDropList[levelInfo.m_StarData.m_ClipDropList.Count - 1].DropNum.ToString();
            }
        }

        if (levelInfo.m_StarData.m_HaveDiamonds == 0)
        {
            this.m_RewardItem4.gameObject.SetActive(false);            
            this.m_RewardItem4no.gameObject.SetActive(true);
            m_RewardItem4.GetComponent<ReadyIntoLevelItemButton>().m_TipsKey = "Diamond_Intro";
            m_RewardItem4.GetComponent<ReadyIntoLevelItemButton>().m_Numlabel.text = string.Empty;
        }
        else
        {
            m_RewardItem4.GetComponent<ReadyIntoLevelItemButton>().m_TipsKey = "Diamond_Intro";
            m_RewardItem4.GetComponent<ReadyIntoLevelItemButton>().m_Numlabel.text = levelInfo.m_StarData.m_HaveDiamonds.ToString();
        }

        this.m_Tips.text = levelInfo.m_StarData.m_Tips;
        // The tip text is also kept on the manager so other screens can read the current target
        // without this board.
        ReadyIntoLevelManager.getInstance().m_CurrentStarTips = levelInfo.m_StarData.m_Tips;
    }

    /// <summary>
    /// Baseline state: no stars lit, empty tip, every real reward item visible and every
    /// placeholder hidden. SetData then only has to switch off what a map lacks.
    /// </summary>
    private void _Init()
    {
        this.m_OneStar.gameObject.SetActive(false);
        this.m_TwoStar.gameObject.SetActive(false);
        this.m_ThreeStar.gameObject.SetActive(false);

        this.m_Tips.text = string.Empty;

        this.m_RewardItem1.gameObject.SetActive(true);
        this.m_RewardItem2.gameObject.SetActive(true);
        this.m_RewardItem3.gameObject.SetActive(true);
        this.m_RewardItem4.gameObject.SetActive(true);

        this.m_RewardItem1no.gameObject.SetActive(false);
        this.m_RewardItem2no.gameObject.SetActive(false);
        this.m_RewardItem3no.gameObject.SetActive(false);
        this.m_RewardItem4no.gameObject.SetActive(false);
    }
}
