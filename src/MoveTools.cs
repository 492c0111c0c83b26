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

    public void AddMoveObj(MoveObj move)
    {
        m_MoveObjList.Add(move);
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
            MoveObj move = m_MoveObjList[i];
            // A destroyed card drops out of the list.
            if (move.m_obj == null)
            {
                m_MoveObjList.RemoveAt(i);
                continue;
            }
            Vector3 pos = move.m_obj.transform.localPosition;
            float step = Time.deltaTime * m_Speed;
            // Arrived (or one step away): snap to the target and drop the entry.
            if (step >= 1 || Vector3.Distance(pos, move.m_target) < 0.01f)
            {
                move.m_obj.transform.localPosition = move.m_target;
                m_MoveObjList.RemoveAt(i);
                // A card that arrived in its slot takes clicks again (SeclectPlantItem.m_move).
                SeclectPlantItem card = move.m_obj.GetComponent<SeclectPlantItem>();
                if (card != null) card.m_move = false;
            }
            else
            {
                move.m_obj.transform.localPosition = pos + (move.m_target - pos) * step;
            }
        }
    }
}
