/*
 * Registers itself with the network error manager on wake, then hides itself until shown.
 */
using UnityEngine;

public class NetErrorBoard : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        NetErrorManager.getInstance().m_board = this;
        gameObject.SetActive(false);
    }
    
    void Start()
    {
    }

    void Update()
    {
    }
}
