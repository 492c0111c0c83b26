/*
 * Holds the registered loading screen; Show toggles it and locks the map while it is visible.
 * m_board must be set by LoadingBoard.Awake before Show is called.
 */
using UnityEngine;

public class LoadingManager
{
    public static LoadingManager m_Manager;
    public LoadingBoard m_board;
    public LoadingManager()
    {

    }
    public static LoadingManager getInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new LoadingManager();
        }
        return m_Manager;
    }
    public void Show(bool show)
    {
        m_board.gameObject.SetActive(show);
        UIManager.getInstance().m_LockMap = show;
    }

}
