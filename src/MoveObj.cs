using UnityEngine;

/// <summary>
/// A pending UI move: the object and the local position it goes to.
/// </summary>
public class MoveObj
{
    public GameObject m_obj;
    public Vector3 m_target;

    public MoveObj(GameObject obj, Vector3 target)
    {
        m_obj = obj;
        m_target = target;
    }
}
