/*
 * Lazily created singleton that shows or hides the registered error board. While the board is
 * visible, the map is locked through UIManager. With no board registered, it only logs a message.
 */
using System;
using UnityEngine;

public class NetErrorManager
{
    private static NetErrorManager m_manager;
    public NetErrorBoard m_board;

    private NetErrorManager()
    {
    }

    public static NetErrorManager getInstance()
    {
        if (m_manager == null)
        {
            m_manager = new NetErrorManager();            
        }

        return m_manager;
    }

    public void Show(Boolean show)
    {
        if (m_board == null)
        {
            Debug.Log("NetErrorBoard = null");
            return;
        }
        UIManager.getInstance().m_LockMap = show;
        m_board.gameObject.SetActive(show);
    }
  
}
