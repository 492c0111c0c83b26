using UnityEngine;
using Xunit;

// A new player starts the game and walks to the battle: the intro, the title, the map, the
// pre-level board of level 101, and the battle's opening up to the plant selection board.
public class StartWalkTests : IDisposable
{
    private GameServer.Server m_server;
    private readonly string m_base = NetConfig.BaseAddress;

    public StartWalkTests()
    {
        PlayerPrefs.DeleteAll();
        MapManager.getInstance().m_NextLevelID = 0;
        m_server = GameServer.Server.Start(0);
        NetConfig.BaseAddress = "http://127.0.0.1:" + m_server.Port + "/";
    }

    public void Dispose()
    {
        m_server.Stop();
        NetConfig.BaseAddress = m_base;
    }

    [Fact]
    public void NewPlayerWalksFromTheIntroToThePlantSelection()
    {
        GameHost.Start(0);
        Player.Run(new StringReader("wait 9\nclick SkipButton\nwait 1\nclick LevelGameButton\nwait 1\nclick Level101"));
        Assert.Equal(3, Application.loadedLevel);
        Assert.True(ReadyIntoLevelManager.getInstance().m_board.gameObject.activeSelf);
        Assert.Equal(101, ReadyIntoLevelManager.getInstance().m_CurrentID);

        Player.Run(new StringReader("click ReadyIntoLevelBoard/BeginButton\nwait 8"));
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal("Level_101", BuildLevelConfigurations.CurrentLevelData.CurrentLevelName);
        Assert.Equal(2.5f, Camera.main.transform.position.x, 2);
        Assert.Equal(GameUiState.GameUiState_SECLECT, UIManager.getInstance().m_CurrentUiState);
        SeclectPlantBoard board = SeclectPlantManager.getInstance().m_board;
        Assert.True(board.gameObject.activeInHierarchy);
        Assert.Equal(GlobalData.gProductorData.Count + GlobalData.gFighterData.Count, board.m_itemObjList.Count);
    }
}
