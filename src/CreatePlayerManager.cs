/*
 * Lazily created singleton linking the create-player board, which registers itself in its Awake,
 * with the chosen name and icon. SetDataToPlayerData copies those two values into PlayerData
 * without saving them.
 */
using UnityEngine;
public class CreatePlayerManager {
    private static CreatePlayerManager m_manager;

    public CreatePlayerBoard m_board;//create player board

    public string m_CurrentPlayerName;

    public string m_CurrentPlayerIcon;

    private CreatePlayerManager() { }

    public static CreatePlayerManager getInstance() {
        if (m_manager == null)
        {
            m_manager = new CreatePlayerManager();
        }
        return m_manager;
    }

    public void Show(bool show) {
        if (m_board == null)
        {
            Debug.Log("CreatePlayerBoard is null!");
        }
        // The board must have been registered before Show is called.
        m_board.gameObject.SetActive(show);
    }

    public void SetDataToPlayerData() {
        PlayerData.getInstance().m_PlayerName = m_CurrentPlayerName;
        PlayerData.getInstance().m_PlayerIcon = m_CurrentPlayerIcon;
    }
}
