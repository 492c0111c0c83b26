/*
 * Drag handle for a card in a left slot: pressing it selects the card for planting when energy and
 * a shared press cooldown allow, and releasing it tries to place the selected plant on the ground.
 * The cooldown timer is static, so an accepted press on any icon restarts it for all of them, and
 * FixedUpdate advances it once per physics step. During the tutorial (guide id up to 22), a
 * release does no placement and leaves that to the guide's own steps. The press and release
 * handlers are attached to the tk2dUIItem events in SetComponentEnabled.
 */
using UnityEngine;

public class MovePlantIcon : tk2dUIBaseDemoController 
{
    public tk2dSprite m_icon;

    bool m_finish;
    /// <summary>
    /// Minimum time in seconds between accepted presses, shared by every icon.
    /// </summary>
    private static float m_PublicPressCD = 0.5f;
    public GameObject m_selectitem;

    GameObject m_senceManager;
    GameObject m_movetools;
    // Use this for initialization
    private static float m_SinceLastPress = 0;
    /// <summary>
    /// Time of the last step that advanced the timer; it starts at -1 so the first step always
    /// counts.
    /// </summary>
    private static float m_LastStep = -1;
	void Start () 
    {
        m_movetools = GameObject.Find("UIClient/moveTools");
	}
	
	// Update is called once per frame
	void Update () 
    {   
	}

    void FixedUpdate()
    {
        // Every icon runs this step, but the shared timer advances once a step.
        if (m_LastStep == Time.time)
        {
            return;
        }
        m_LastStep = Time.time;
        m_SinceLastPress += Time.deltaTime;
    }
    void RleaseFunc()
    {
        // Up to guide id 22, placement is left to F_LeftManager.GuidLeftPutPlant, and the collider
        // is re-enabled so the icon can be pressed again.
        if (PlayerData.getInstance().m_GuideID <= 22)
        {
            GetComponent<BoxCollider>().enabled = true;
            return;
        }
        // Unless this card is the one selected, with energy for it, the release only puts the
        // icon back in its slot, and the collider stays as it is.
        if (SeclectPlantManager.getInstance().m_CurrentSeclectObj != m_selectitem || m_selectitem.GetComponent<SeclectPlantItem>().m_data.m_Cost > PlayerData.getInstance().m_Energy)
        {
            transform.localPosition = Vector3.zero;
            return;
        }

        transform.localPosition = Vector3.zero;

        GetComponent<BoxCollider>().enabled = true;
        m_icon.color = Color.white;
        
        m_senceManager = GameObject.Find("SceneManager");

        
        // PlacePlant is called without arguments; energy, the cooldown and clearing the selection
        // happen only when it reports success, otherwise the card stays selected.
        if (m_senceManager.GetComponent<PlaceOnGround>().PlacePlant())
        {
            //UI加载能量
            F_UpManager.getInstance().AddEnergy(-m_selectitem.GetComponent<SeclectPlantItem>().m_data.m_Cost);
            m_selectitem.GetComponent<SeclectPlantItem>().CalculateCD();
            SeclectPlantManager.getInstance().m_CurrentSeclectObj = null;
        }

    }
    public void OnClick()
    {
        Debug.Log("111");
    }
    public void DownFunc()
    {
        // Outside the fight state the press is ignored entirely, including the Row and Col reset
        // below.
        if (UIManager.getInstance().m_CurrentUiState != GameUiState.GameUiState_FIGHTE)
        {
            return;
        }
        // Example: with the 0.5 s cooldown, a press 0.3 s after the last accepted one returns
        // here; the timer starts at 0, so presses in the first 0.5 s are refused as well.
        if (m_SinceLastPress < m_PublicPressCD)
        {
            return;
        }
        // A card flagged m_ForbidOPME, or one costing more than the current energy, is not
        // selected, but Row and Col are still cleared.
        if (!m_selectitem.GetComponent<SeclectPlantItem>().m_ForbidOPME && PlayerData.getInstance().m_Energy >= m_selectitem.GetComponent<SeclectPlantItem>().m_data.m_Cost)
        {

            
            m_SinceLastPress = 0;
            Debug.Log("Down.....");
            // The collider stays off while the card is held; RleaseFunc or the guide turns it back
            // on.
            GetComponent<BoxCollider>().enabled = false;

            // Half alpha marks the held card, and RleaseFunc restores white on a release that
            // qualifies.
            m_icon.color = new Color(1f, 1f, 1f, 0.5f);
            SeclectPlantManager.getInstance().CurrentSeclectObj(m_selectitem);
            transform.localPosition = Vector3.zero;
            GameObject.Find("SceneManager").GetComponent<PlaceOnGround>().EnableGroundClipFinger();
            UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_PLANT;
            m_movetools = GameObject.Find("UIClient/moveTools");
            m_movetools.GetComponent<MoveTools>().SeclectHalo(m_selectitem.transform);
        }
        // Guide callers set GameData.Row and Col after calling DownFunc, so their target cell
        // survives this reset.
        GameData.Row = 0;
        GameData.Col = 0;

    }

    public void SetComponentEnabled(bool enable)
    {
        gameObject.GetComponent<tk2dUIDragItem>().enabled = enable;
        gameObject.GetComponent<BoxCollider>().enabled = enable;
        // The handlers are subscribed on every call, whatever the value of enable, so press and
        // release reach DownFunc and RleaseFunc only after this method has run.
        gameObject.GetComponent<tk2dUIItem>().OnRelease += RleaseFunc;
        gameObject.GetComponent<tk2dUIItem>().OnDown += DownFunc;
    }

    public void SetUIDragItemEnabled(bool enable)
    {
        gameObject.GetComponent<tk2dUIDragItem>().enabled = enable;
    }
    void OnEnable()
    {
        
    }
    void ButtonDown()
    {


        


	}

    void OnRelease()
    {
        
         
    }
    


}
