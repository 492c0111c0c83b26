using UnityEngine;
using Xunit;

// A new player starts the game and walks to the battle: the intro, the title, the map, the
// pre-level board of level 101, and the battle's opening up to the plant selection board.
public class StartWalkTests
{
    [Fact]
    public void NewPlayerWalksFromTheIntroToThePlantSelection()
    {
        using GameSession game = new GameSession(0);
        game.Run("wait 9\nclick SkipButton\nwait 1\nclick LevelGameButton\nwait 1\nclick Level101");
        Assert.Equal(3, Application.loadedLevel);
        Assert.True(ReadyIntoLevelManager.getInstance().m_board.gameObject.activeSelf);
        Assert.Equal(101, ReadyIntoLevelManager.getInstance().m_CurrentID);

        // The opening pans over the enemies to 4.9 (from 2 s, for 6 s), then back to 2.5 (1.5 s); the selection board
        // opens 7.5 s after that second pan starts.
        game.Run("click ReadyIntoLevelBoard/BeginButton");
        float farthest = -9;
        for (int i = 0; i < 50; i++)
        {
            game.Run("wait 0.2");
            farthest = System.Math.Max(farthest, Camera.main.transform.position.x);
        }
        Assert.Equal(4.9f, farthest, 2);
        Assert.False(SeclectPlantManager.getInstance().m_board.gameObject.activeInHierarchy);
        game.Run("wait 6");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal("Level_101", BuildLevelConfigurations.CurrentLevelData.CurrentLevelName);
        Assert.Equal(2.5f, Camera.main.transform.position.x, 2);
        Assert.Equal(GameUiState.GameUiState_SECLECT, UIManager.getInstance().m_CurrentUiState);
        SeclectPlantBoard board = SeclectPlantManager.getInstance().m_board;
        Assert.True(board.gameObject.activeInHierarchy);
        Assert.Equal(GlobalData.gProductorData.Count + GlobalData.gFighterData.Count, board.m_itemObjList.Count);
    }
}
