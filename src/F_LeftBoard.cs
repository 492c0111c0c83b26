using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the vertical column of card slots from a template slot, one slot per card-slot strength
/// level.
/// </summary>
public class F_LeftBoard : MonoBehaviour
{
    public List<GameObject> m_LeftGameObjList;

    public GameObject m_BaseSlot;

    public int m_InitNumSlot = 3;
    public GameObject m_MoveTools;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void Awake()
    {
        F_LeftManager.getInstance().m_board = this;
    }

    /// <summary>
    /// Called on each show: the slot copies of an earlier show are destroyed and a new list and new
    /// slot copies are made.
    /// </summary>
    public void Init()
    {
        if (m_LeftGameObjList != null)
            foreach (GameObject old in m_LeftGameObjList)
                Destroy(old);
        m_LeftGameObjList = new List<GameObject>();
        // Slots are stacked downward by this local offset, so slot 2 sits 1.5 units below the
        // template.
        float distance = 0.75f;
        int level = (int)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_CARDSLOT);
        // A level of zero builds no slots and leaves the list empty.
        for (int i = 0; i < level; ++i)
        {
          
            GameObject slot = Instantiate(m_BaseSlot) as GameObject;
            // The template is hidden after the first show, so each copy is shown itself.
            slot.SetActive(true);
            // Copies share the template's parent so their local positions are in the same space.
            slot.transform.parent = m_BaseSlot.transform.parent;
            slot.transform.localPosition = new Vector3(m_BaseSlot.transform.localPosition.x,
                                                       m_BaseSlot.transform.localPosition.y - distance * i,
                                                       m_BaseSlot.transform.localPosition.z);

            m_LeftGameObjList.Add(slot);
        }
        //有几个计数
        F_LeftManager.getInstance().m_SlotNum = level;
        // The template is hidden after cloning so only the copies show.
        m_BaseSlot.SetActive(false);
    }
}
