/*
 * Lazily created singleton whose GameDataInit loads the global, help, store, map level and login
 * reward configurations. It then hides the strengthen and shop panels and loads the log and the
 * player data. Init and TestOpenNewMap have empty bodies.
 */
using UnityEngine;

public class GameManager
{
    private static GameManager m_manager;
    private GameManager() { }
    public static GameManager getInstance()
    {
        if (m_manager == null)
        {
            m_manager = new GameManager();
        }
        return m_manager;
    }
    public void GameDataInit()
    {
        BuildGlobalConfigurations.getInstance().GetGlobelConfigurations();
        BuildHelpConfigurations.getInstance().GetHelpConfigurations();
        BuildStoreConfiguiations.getInstance().GetStoreConfigurations();
        BuildMapLevelDataConfigurations.getInstance().GetMapLevelDataConfigurations();
        BuildLoginRewardConfigurations.getInstance().GetLoginReardConfigurations();
        StrengthenManager.getInstance().Show(false);
        ShopManager.getInstance().Show(false);
        LogMananger.getInstance().LoadLog();
        PlayerData.getInstance().LoadData();
    }

    public void Init() {
    }

    public void TestOpenNewMap()
    {

    }
}
