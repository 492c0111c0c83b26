using UnityEngine;

/// <summary>
/// Scene component that registers itself with the ground manager on wake.
/// </summary>
public class F_GroudBoard : MonoBehaviour
{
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
        // Registering in Awake means the manager has a board before any Start runs; the last board
        // to wake wins.
        F_GroudManger.getInstance().m_board = this;
    }
}
