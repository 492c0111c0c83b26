/*
 * Lazily created singleton paired with F_GroudBoard, whose Awake registers itself in m_board; Show
 * turns that board's GameObject on or off and ignores calls made before a board is registered.
 */
using UnityEngine;

public class F_GroudManger
{
    static F_GroudManger m_Manager;
    public F_GroudBoard m_board;
    public F_GroudManger()
    {

    }

    public static F_GroudManger getInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new F_GroudManger();
        }
        return m_Manager;
    }



    public void Show(bool show)
    {
        if (m_board == null)
        {
            return;
        }
        if (show)
        {
            m_board.gameObject.SetActive(true);
        }
        else
        {
            m_board.gameObject.SetActive(false);
        }
    }
}
