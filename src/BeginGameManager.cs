/*
 * Lazily created singleton that shows or hides the title board registered by BeginGameBoard.Start.
 * Showing it replays the board's intro unless this is a small pack, and the map lock always ends
 * up equal to visible.
 */
using UnityEngine;

public class BeginGameManager {

    public static BeginGameManager m_Manager;

    public BeginGameBoard m_Board;

    private BeginGameManager() { 
    }

    public static BeginGameManager getInstance() {
        if (m_Manager == null) {
            m_Manager = new BeginGameManager();
        }
        return m_Manager;
    }

    public void show(bool visible) {
        if (visible)
        {
            m_Board.gameObject.SetActive(true);
            if (!UiProperties.IsSmallPack)
            {
                m_Board.ShowEffect();
            }
        }
        else
        {
            m_Board.gameObject.SetActive(false);
            UIManager.getInstance().m_LockMap = false;
        }
        UIManager.getInstance().m_LockMap = visible;
    }
}
