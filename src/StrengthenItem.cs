/*
 * Represents one node of the strengthen tree on the board. ReFresh binds an StrengObj and a level
 * and sets two flags: m_isActive (shown by the active icon) and m_openNext (children unlocked,
 * shown by the arrows). It then lets StrengthenManager.OpenNextTechnology activate the children.
 * OnClick makes this item the manager's selection. It enables the shared StudyButton only below
 * max level, and only for a root item or one whose parent has m_openNext.
 */
using UnityEngine;

public class StrengthenItem : MonoBehaviour {

    private tk2dTextMesh _NameLabel;
    private GameObject _ActiveArrows;
    private GameObject _ActiveIcon;
    private tk2dSlicedSprite _SelcetSpr;   
    private tk2dSlicedSprite _UnSelcetSpr;
    private tk2dSprite _iconspr;
    private tk2dSprite _iconsprbg;
    private tk2dTextMesh _LevelLabel;
    private StrengthenButton _strengButton;
    public StrengObj m_data;
    public int m_level;
    public bool m_isActive;
    public bool m_openNext;
	// Use this for initialization
	void Awake ()
    {
        _NameLabel = transform.FindChild("NameLabel").GetComponent<tk2dTextMesh>();
        _LevelLabel = transform.FindChild("applytween/levellabel/level").GetComponent<tk2dTextMesh>();
        _ActiveArrows = transform.FindChild("ActiveArrows").gameObject;
        _ActiveIcon = transform.FindChild("applytween/ActiveIcon").gameObject;
        _SelcetSpr = transform.FindChild("seclect/seclectSprite").GetComponent<tk2dSlicedSprite>();        
        _UnSelcetSpr = transform.FindChild("seclect/unseclectSprite").GetComponent<tk2dSlicedSprite>();
        _iconspr = transform.FindChild("applytween/ActiveIcon/icon").GetComponent<tk2dSprite>();
        _iconsprbg = transform.FindChild("applytween/itembg/bgicon").GetComponent<tk2dSprite>();
        // GameObject.Find finds only active objects, so StudyButton must be active when this item
        // wakes.
        _strengButton = GameObject.Find("StudyButton").GetComponent<StrengthenButton>();
        _SelcetSpr.gameObject.SetActive(false);
        _UnSelcetSpr.gameObject.SetActive(true);
	}

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    public void ReFresh(StrengObj data,int level)
    {
        m_data = data;
        m_level = level;
        _NameLabel.text = data.m_name;
        _iconspr.SetSprite(data.m_IconName);
        _iconsprbg.SetSprite(data.m_IconBGName);
        m_isActive = false;
        m_openNext = false;
        _LevelLabel.text = PlayerData.getInstance().GetStrengthLevel(m_data.m_StrengthTpye).ToString();
        // Parent id 0 marks a root, which is always active. Any other item reads its parent's
        // current m_openNext at index m_ParentID-1, so parent id 3 reads list entry 2.
        if (m_data.m_ParentID == 0)
        {
            m_isActive = true;
            if (PlayerData.getInstance().GetStrengthLevel(m_data.m_StrengthTpye) >= m_data.m_MaxLevel)
            {
                _strengButton.SetState(false);
            }
        }
        else
        {
            if (StrengthenManager.getInstance().m_board.m_StrengthItemList[m_data.m_ParentID - 1].GetComponent<StrengthenItem>().m_openNext)
            {
                m_isActive = true;
            }
        }
        // The test here is strictly greater. At a level equal to m_LimtLevelOpen nothing is set
        // here, but the OpenNextTechnology call below uses >= and still sets m_openNext when the
        // item has a child id.
        if (m_level > m_data.m_LimtLevelOpen)
        {
            
            m_openNext = true;
        }
        _ActiveArrows.SetActive(m_openNext);
        _ActiveIcon.SetActive(m_isActive);
        // This may turn on this item's arrows and call SetCanLevelUp on its children.
        StrengthenManager.getInstance().OpenNextTechnology(this);
    }

    public void OnClick()
    {
        
        StrengthenManager.getInstance().SetCurrentSeclectItem(this);
        if (m_data.m_ParentID == 0)
        {
            if (PlayerData.getInstance().GetStrengthLevel(m_data.m_StrengthTpye) < m_data.m_MaxLevel)
            {
                _strengButton.SetState(true);
            }
            else
            {
                _strengButton.SetState(false);
            }
        }
        else
        {
            if (PlayerData.getInstance().GetStrengthLevel(m_data.m_StrengthTpye) >= m_data.m_MaxLevel)
            {
                    _strengButton.SetState(false);
            }
            else _strengButton.SetState(StrengthenManager.getInstance().m_board.m_StrengthItemList[m_data.m_ParentID - 1].GetComponent<StrengthenItem>().m_openNext);
        }
    }
    /// <summary>
    /// Shows exactly one of the selected and unselected sprites; both branches do the same thing.
    /// </summary>
    public void SetSeclected(bool isSeclect)
    {
        if (isSeclect)
        {
            _SelcetSpr.gameObject.SetActive(isSeclect);           
            _UnSelcetSpr.gameObject.SetActive(!isSeclect);
        }
        else
        {
            _SelcetSpr.gameObject.SetActive(isSeclect);
            _UnSelcetSpr.gameObject.SetActive(!isSeclect);
        }
    }

    /// <summary>
    /// Called by StrengthenManager on child items when a parent unlocks them.
    /// </summary>
    public void SetCanLevelUp()
    {
        m_isActive = true;        
        _ActiveIcon.SetActive(m_isActive);
    }

    public void SetArrowsActive()
    {
        _ActiveArrows.SetActive(true);
    }

    /// <summary>
    /// Called after AddStrengthLevel. It redraws the level and disables the study button once the
    /// maximum is reached.
    /// </summary>
    public void LevelUpSuecss()
    {
        _LevelLabel.text = PlayerData.getInstance().GetStrengthLevel(m_data.m_StrengthTpye).ToString();
        if (PlayerData.getInstance().GetStrengthLevel(m_data.m_StrengthTpye) >= m_data.m_MaxLevel)
        {
            _strengButton.SetState(false);
        }
    }
}
