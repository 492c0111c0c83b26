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
        game.Run("wait 24\nclick SkipButton\nwait 1\nclick LevelGameButton\nwait 1\nclick Level101");
        Assert.Equal(3, Application.loadedLevel);
        Assert.True(ReadyIntoLevelManager.getInstance().m_board.gameObject.activeSelf);
        Assert.Equal(101, ReadyIntoLevelManager.getInstance().m_CurrentID);

        game.Run("click ReadyIntoLevelBoard/BeginButton\nwait 16");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal("Level_101", BuildLevelConfigurations.CurrentLevelData.CurrentLevelName);
        Assert.Equal(2.5f, Camera.main.transform.position.x, 2);
        Assert.Equal(GameUiState.GameUiState_SECLECT, UIManager.getInstance().m_CurrentUiState);
        SeclectPlantBoard board = SeclectPlantManager.getInstance().m_board;
        Assert.True(board.gameObject.activeInHierarchy);
        Assert.Equal(GlobalData.gProductorData.Count + GlobalData.gFighterData.Count, board.m_itemObjList.Count);
    }
}
