/*
 * Lazily created singleton that holds the PauseBoard registered in its Awake and shows or hides
 * it, mirroring visibility in m_PauseShow.
 */
using UnityEngine;

public class PauseManager
{
    private static PauseManager m_Manager;
    public PauseBoard m_board = null;
    public bool m_PauseShow = false;

    public static PauseManager getInstance()
    {
        if(m_Manager == null)
        {
            m_Manager = new PauseManager();
        }

        return m_Manager;
    }

    public void Show(bool show)
    {
        // Until a board registers, Show does nothing and m_PauseShow keeps its value.
        if(m_board == null)
        {
            return;
        }
        if(show)
        {  
            m_board.Init();
            m_board.gameObject.SetActive(true);

            m_PauseShow = true;
          
        }else
        {
            m_board.gameObject.SetActive(false);
            m_PauseShow = false;
        }

    }
}
