/*
 * A lazily created singleton for the settings board, which registers itself in its Awake.
 * Show(true) runs the board's Init before activating it, and Show(false) only hides it. Unlike the
 * other boards, it does not lock the map.
 */
using UnityEngine;

public class SetGameManager {

    private static SetGameManager m_manager;
    public SetGameBoard m_board;

    private SetGameManager()
    {

    }

    public static SetGameManager getInstance()
    {
        if (m_manager == null)
        {
            m_manager = new SetGameManager();
        }
        return m_manager;
    }

    /// =================
    /// 外部接口
    /// =================
    public void Show(bool show)
    {
        // If the board has not run Awake yet, nothing is shown and only a log line is written.
        if (m_board == null)
        {
            Debug.Log("SetGameBoard = null");
            return;
        }
        if(show)
        {
            m_board.Init();

            
        }

        m_board.gameObject.SetActive(show);



    }


}
