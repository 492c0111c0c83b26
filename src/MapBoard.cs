/*
 * Registers itself with the map manager, finds the three scene roots and the first scene's
 * draggable by child path, then starts game initialisation. It refreshes every level item in its
 * list. It also plays unlock effects one after another for the level IDs queued in the map
 * manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapBoard : MonoBehaviour
{
    public GameObject m_OneSence;
    public GameObject m_TwoSence;
    public GameObject m_ThreeSence;
    public GameObject m_Arrow;
    public List<GameObject> m_LevelObjList;
    public GameObject m_OneSenceDraggable;

    void Awake()
    {
        MapManager.getInstance().m_board = this;
        m_OneSence = transform.FindChild("Mad Level Root(OneSence)").gameObject;
        m_TwoSence = transform.FindChild("Mad Level Root(TwoSence)").gameObject;
        m_ThreeSence = transform.FindChild("Mad Level Root(ThreeSence)").gameObject;
        
        m_OneSenceDraggable = transform.FindChild("Mad Level Root(OneSence)/Camera 2D/Panel/freeLayout/Draggable").gameObject;
        // All three scene roots are switched on here; MapManager.OpenMapSence later turns off the
        // two that were not chosen.
        m_OneSence.SetActive(true);
        m_TwoSence.SetActive(true);
        m_ThreeSence.SetActive(true);
        GameManager.getInstance().Init();
        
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
        Debug.Log("Map ReFresh");
        foreach (GameObject item in m_LevelObjList)
        {
            item.GetComponent<MapLevelItem>().ReFresh();
        }
    }

    public void ShowOpenLevelEffect()
    {
        StartCoroutine(_ShowOpenLevelEffect(1.2f));
    }

    /// <summary>
    /// Each queued level plays its effect, then waits time seconds before being recorded as crossed
    /// with value 0 if it has no entry yet. Every queued ID must be a key in m_MapLevelDic. The
    /// queue is cleared only after the last one.
    /// </summary>
    public IEnumerator _ShowOpenLevelEffect(float time)
    {
        foreach (int item in MapManager.getInstance().m_WillOpenMapLevelIDList)
        {
            MapManager.getInstance().m_MapLevelDic[item].UnLockLevelEffect();
            yield return new WaitForSeconds(time);
            if (!PlayerData.getInstance().m_CrossLevelDic.ContainsKey(item))
            {
                PlayerData.getInstance().m_CrossLevelDic.Add(item, 0);
            }
        }
        MapManager.getInstance().m_WillOpenMapLevelIDList.Clear();
    }
}
