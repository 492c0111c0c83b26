/*
 * Lazily created singleton that reaches the ResultBoard registered in that board's Awake. Both
 * entry points activate the board. On a win they set MapManager's next level from the current
 * level's map data and append it to the list of levels to open before calling ShowWinBoard. show
 * also hides the pause board and passes 0 stars.
 */
using UnityEngine;

public class ResultManager
{
    public static ResultManager m_Manager;
    public ResultBoard m_Board = null;

    public static ResultManager getInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new ResultManager();
        }

        return m_Manager;
    }
    public void show(F_Result result)
    {
        if(m_Board == null)
        {
            Debug.Log("ResultBoard = null");
            return;
        }
        m_Board.gameObject.SetActive(true);
        PauseManager.getInstance().Show(false);

        if(result == F_Result.F_Result_CLIENT_WIN)
        {

            MapManager.getInstance().m_NextLevelID = PlayerData.getInstance().GetMapDataByID(ReadyIntoLevelManager.getInstance().m_CurrentID).m_NextID;
            // The next ID is appended on every win, so replaying a level adds it again.
            MapManager.getInstance().m_WillOpenMapLevelIDList.Add(MapManager.getInstance().m_NextLevelID);
            // With 0 stars, a level already in the record gets 0 stars and no gold or diamonds,
            // while a new one gets 1.
            m_Board.ShowWinBoard(0);
        }else
        {
            m_Board.ShowLoseBoard();
        }
    }

    public void showWinBoard(int Star)
    {
        if (m_Board == null)
        {
            Debug.Log("ResultBoard = null");
            return;
        }
        
        m_Board.gameObject.SetActive(true);
        MapManager.getInstance().m_NextLevelID = PlayerData.getInstance().GetMapDataByID(ReadyIntoLevelManager.getInstance().m_CurrentID).m_NextID;
        MapManager.getInstance().m_WillOpenMapLevelIDList.Add(MapManager.getInstance().m_NextLevelID);
        m_Board.ShowWinBoard(Star);
    }
}
