/*
 * One level node on the map. ReFresh loads the level's data by m_ID, shows its name and stars, and
 * either unlocks it or tints it as locked. Unlocking means a white tint, lit lamps, the arrow
 * moved here and the map panned. Clicks open the ready screen only while unlocked. The unlock
 * effect lights lamps one by one, and the lamp chain calls OpenEffect back at the end.
 */
using UnityEngine;

public class MapLevelItem : MonoBehaviour
{
    private MapStar _Star1;
    private MapStar _Star2;
    private MapStar _Star3;
    private tk2dSprite _Icon;
    private MapLamp _Lamp;
    public GameObject _ArrowPoint;
    public int m_ID;
    public UseLevelInformation m_data;
    public MadLevelManager.MadText m_NameLabel;
    public MadLevelManager.MadText m_NameLabelBg;
    public bool _isLock ;

    /// <summary>
    /// Local x position the parent draggable map pans to when this level refreshes as open.
    /// </summary>
    public float m_MapMovePos;

    void Awake()
    {
        // Children "Star1" to "Star3", "level_number", "level_numberbg", "line" and "ArrowPoint"
        // must exist under this object for these lookups.
        _Star1 = transform.FindChild("Star1").GetComponent<MapStar>();
        _Star2 = transform.FindChild("Star2").GetComponent<MapStar>();
        _Star3 = transform.FindChild("Star3").GetComponent<MapStar>();
        m_NameLabel = transform.FindChild("level_number").GetComponent<MadLevelManager.MadText>();
        m_NameLabelBg = transform.FindChild("level_numberbg").GetComponent<MadLevelManager.MadText>();
        _Lamp = transform.FindChild("line").GetComponent<MapLamp>();
        _ArrowPoint = transform.FindChild("ArrowPoint").gameObject;

    }
    // Use this for initialization
    void Start()
    {   
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    public void ReFresh()
    {
        m_data = PlayerData.getInstance().GetMapDataByID(m_ID);

        Debug.Log(m_data.m_ID);
        m_NameLabel.text = m_data.m_MapLevelName;
        m_NameLabelBg.text = m_data.m_MapLevelName;
        // Stars are hidden and their backgrounds shown first, so the switch below only has to turn
        // stars on.
        _Star1.ShowStar(false);
        _Star2.ShowStar(false);
        _Star3.ShowStar(false);
        _Star1.ShowStarBg(true);
        _Star2.ShowStarBg(true);
        _Star3.ShowStarBg(true);

        if (PlayerData.getInstance().CheckMapLevelOpen(m_ID, m_data))
        {
            _isLock = false;
            gameObject.GetComponent<MadLevelManager.MadLevelIcon>().tint = Color.white;
            // Opening a level also records it as crossed with value 0 when it has no entry yet.
            if (!PlayerData.getInstance().m_CrossLevelDic.ContainsKey(m_ID))
            {
                PlayerData.getInstance().m_CrossLevelDic.Add(m_ID, 0);
            }
            _Lamp.NormalOpenLamp();
            // Every open item moves the shared arrow and pans the map. After a refresh loop, both
            // therefore end at the last open item in list order.
            transform.parent.FindChild("Arrow").GetComponent<MapArrow>().SetTargetPos(_ArrowPoint.transform);
            transform.parent.GetComponent<MadLevelManager.MadFreeDraggable>().MoveToLocal(new Vector2(m_MapMovePos, 0f), MadLevelManager.MadiTween.EaseType.easeInQuad, 0.5f);
            Debug.Log("Arrow!");
        }
        else
        {
            _isLock = true;
            gameObject.GetComponent<MadLevelManager.MadLevelIcon>().tint = UiStyle.MapLevelLockColor;
        }

        // Example: m_StarNum 2 lights Star1 and Star2; values outside 0 to 3 light none. A value
        // of 0 also hides all three backgrounds below.
        switch (m_data.m_StarNum)
        {
            case 0:
                break;
            case 1:
                _Star1.ShowStar(true);
                break;
            case 2:
                _Star1.ShowStar(true);
                _Star2.ShowStar(true);
                break;
            case 3:
                _Star1.ShowStar(true);
                _Star2.ShowStar(true);
                _Star3.ShowStar(true);
                break;
        }
        if (m_data.m_StarNum == 0)
        {
            _Star1.ShowStarBg(false);
            _Star2.ShowStarBg(false);
            _Star3.ShowStarBg(false);
        }
    }

    void OnClick()
    {
        if (!_isLock) ReadyIntoLevelManager.getInstance().Show(true, m_ID);
    }

    public void UnLockLevelEffect()
    {
        _isLock = false;
        // The coroutine runs on this component, and CrossOpenLamp calls OpenEffect after the last
        // lamp to finish the unlock.
        StartCoroutine(_Lamp.CrossOpenLamp());

    }

    //开关点亮了之后的处理
    public void OpenEffect()
    {
        gameObject.GetComponent<MadLevelManager.MadLevelIcon>().tint = Color.white;
        transform.parent.FindChild("Arrow").GetComponent<MapArrow>().SetTargetPos(_ArrowPoint.transform);         
    }
}
