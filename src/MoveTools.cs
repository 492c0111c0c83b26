using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On "UIClient/moveTools": each frame moves the listed objects toward their local targets, and
/// puts the selection halo on the chosen item.
/// </summary>
public class MoveTools : MonoBehaviour
{
    public List<MoveObj> m_MoveObjList = new List<MoveObj>();
    public tk2dSprite SelectSprite;
    // Share of the remaining way covered per second.
    public float m_Speed = 10f;

    public void AddMoveObj(MoveObj obj)
    {
        m_MoveObjList.Add(obj);
    }

    /// <summary>
    /// Parents the halo to t, centred on it, and shows it.
    /// </summary>
    public void SeclectHalo(Transform t)
    {
        SelectSprite.transform.parent = t;
        SelectSprite.transform.localPosition = Vector3.zero;
        SelectSprite.gameObject.SetActive(true);
    }

    void Update()
    {
        for (int i = m_MoveObjList.Count - 1; i >= 0; i--)
        {
            MoveObj m = m_MoveObjList[i];
            // A destroyed card drops out of the list.
            if (m.m_obj == null)
            {
                m_MoveObjList.RemoveAt(i);
                continue;
            }
            Vector3 pos = m.m_obj.transform.localPosition;
            float k = Time.deltaTime * m_Speed;
            // Arrived (or one step away): snap to the target and drop the entry.
            if (k >= 1 || Vector3.Distance(pos, m.m_target) < 0.01f)
            {
                m.m_obj.transform.localPosition = m.m_target;
                m_MoveObjList.RemoveAt(i);
                // A card that arrived in its slot takes clicks again (SeclectPlantItem.m_move).
                SeclectPlantItem card = m.m_obj.GetComponent<SeclectPlantItem>();
                if (card != null) card.m_move = false;
            }
            else
            {
                m.m_obj.transform.localPosition = pos + (m.m_target - pos) * k;
            }
        }
    }
}
