/*
 * A lazily created singleton that links the level-entry board, which registers itself in its
 * Awake, with the code that opens it. Show(true, MapID) records the chosen map and fills the
 * board. BeginFightLevel later uses that recorded ID to name and load the level. While the board
 * is shown, the UIManager map is locked.
 */
using UnityEngine;

public class ReadyIntoLevelManager {


    private static ReadyIntoLevelManager m_manager;
    public ReadyIntoLevelBoard m_board;

    public int m_CurrentID;

    private ReadyIntoLevelManager()
    {

    }

    public string m_CurrentStarTips = string.Empty;

    public static ReadyIntoLevelManager getInstance()
    {
        if (m_manager == null)
        {
            m_manager = new ReadyIntoLevelManager();
        }
        return m_manager;
    }

    /// =================
    /// 外部接口
    /// =================
    public void Show(bool show)
    {
        // The map ID is only used when showing, so 0 here has no effect when hiding.
        Show(show, 0);
    }

    public void Show(bool show, int MapID)
    {
        if (m_board == null)
        {
            Debug.Log("ReadyInitoLevelBoard == null");
            return;
        }

        m_board.gameObject.SetActive(show);
        if(show)
        {
            // The ID must be stored before SetData and kept afterwards, because BeginFightLevel
            // reads m_CurrentID after the board's Begin button is pressed.
            m_CurrentID = MapID;

            m_board.SetData(m_CurrentID);

        }

        UIManager.getInstance().m_LockMap = show;
    }

    public void BeginFightLevel()
    {
        // The level name is stored in UIManager before the scene change. The loading screen is
        // then shown and scene build index 4 is loaded asynchronously.
        UIManager.getInstance().m_CurrentLevelName = PlayerData.getInstance().GetMapDataByID(m_CurrentID).m_LevelName;

        LoadingManager.getInstance().Show(true);

        Application.LoadLevelAsync(4);
    }
}
