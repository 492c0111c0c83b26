/*
 * A draggable shovel icon that, while held, puts the game into shovel mode and, when released,
 * snaps back and leaves it. DownFunc dims the icon to half alpha, turns off the parent's collider,
 * clears UIClient's m_ForbidSendRay, turns on PlaceOnGround's ground-clip finger and sets the UI
 * selection to shovel. RleaseFunc undoes the position, collider and colour changes and turns the
 * ground clip off. Both handlers are attached only through SetComponentEnabled.
 */
using UnityEngine;

public class MoveShovelIcon : tk2dUIBaseDemoController
{
    public tk2dSprite m_icon;

    public GameObject m_father;

    bool m_finish;

    public GameObject m_selectitem;

    /// <summary>
    /// Looked up by name in Start; DownFunc dereferences it, so an object named UIClient must exist
    /// in the scene.
    /// </summary>
    GameObject m_uiClent;
	// Use this for initialization
	void Start ()
	{
	    m_uiClent = GameObject.Find("UIClient");
	}
	
	// Update is called once per frame
	void Update () {
	}

    void RleaseFunc()
    {
        // Returning the parent to its local origin undoes the drag offset before its collider is
        // turned back on.
        m_father.transform.localPosition = Vector3.zero;

        m_father.GetComponent<BoxCollider>().enabled = true;

        m_icon.color = Color.white;
        
        GameObject.Find("SceneManager").GetComponent<PlaceOnGround>().DisableGroundClipFinger();
        
        Debug.ClearDeveloperConsole();
        Debug.Log("Shoveling!");
    }

    void DownFunc()
    {
        Debug.Log("Shovel Down.....");
        m_father.GetComponent<BoxCollider>().enabled = false;

        // 改变铲子的颜色
        m_icon.color = new Color(1.0f,1.0f,1.0f,0.5f);

        // 禁用触摸点处不放置植物
        // 在Template脚本的AllClick()函数中发现ray，碰到box会判断选中模板
        m_uiClent.GetComponent<UIClient>().m_ForbidSendRay = false;

        // 开启放置物体框
        GameObject.Find("SceneManager").GetComponent<PlaceOnGround>().EnableGroundClipFinger();

        UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_SHOVEL;    
    }

    public void SetComponentEnabled(bool enable)
    {
        GetComponent<tk2dUIDragItem>().enabled = enable;
        GetComponent<BoxCollider>().enabled = enable;
        GetComponent<tk2dUIItem>().OnRelease += RleaseFunc;
        GetComponent<tk2dUIItem>().OnDown += DownFunc;
    }


    void OnEnable()
    {
        m_father.transform.localPosition = Vector3.zero;
    }

    void ButtonDown()
    {
        Debug.Log("ButtonDown");
    }

    void OnRelease()
    {
        Debug.Log("ButtonRelease");
        m_father.transform.localPosition = Vector3.zero;
    }
}
