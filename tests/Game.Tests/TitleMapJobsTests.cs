/*
 * Drives the intro, title, map, player-creation, pre-level, endless, quit and online-error screens
 * through GameSession.Run with the typed commands a player would issue, then checks the managers'
 * singleton state and Application.loadedLevel. Map builds the common start for the map tests: it
 * loads the UI texts, writes and saves the given crossed-level progress, optionally queues a
 * just-won level, and only then clicks through to the map, so the map reads that state when it
 * opens. The strings Run returns are its printed output, searched for outcomes such as a disabled
 * button.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The jobs of the intro, the title and the map (jobs.md J1, J2, J4, J5, J6, J28, J29, J30), each driven
// with the typed commands as a player drives them.
public class TitleMapJobsTests
{
    // The map as a player with this saved progress enters it from the title; the intro has loaded the texts.
    // WON: the next level of a level just won (the win queues it to unlock on the map).
    static GameSession Map(Dictionary<int, int> crossed, int won = 0)
    {
        GameSession game = new GameSession(2);
        // The session starts at the title, past the intro that normally loads these texts, and the
        // labels below are compared against UiProperties, so the texts are loaded here.
        BuildUiProperties.getInstance().GetUiProperties();
        // The progress is set and saved before the map button is clicked, so the map builds its
        // locks and stars from this dictionary.
        PlayerData.getInstance().m_CrossLevelDic = crossed;
        PlayerData.getInstance().SaveData();
        // A WON of 0 means no level was just won; otherwise the level becomes the map's next level
        // and joins the unlock queue, which the region test waits 1.5 s to see emptied.
        if (won != 0)
        {
            MapManager.getInstance().m_NextLevelID = won;
            MapManager.getInstance().m_WillOpenMapLevelIDList.Add(won);
        }
        game.Run("click LevelGameButton\nwait 1");
        return game;
    }

    /// <summary>
    /// FindChild takes a slash path such as "Star3/Star"; if no such child exists it returns null,
    /// and reading .gameObject then throws, which fails the test.
    /// </summary>
    static GameObject Child(GameObject g, string path) => g.transform.FindChild(path).gameObject;

    [Fact]
    public void IntroTellsTheStoryShowsSkipAfterTheCartoonAndSkipOpensTheTitle()
    {
        using GameSession game = new GameSession(0);
        // The component is fetched once, before any wait, so the timed checks below all read the
        // same instance.
        BeginAnimation intro = GameObject.Find("BeginAnimation").GetComponent<BeginAnimation>();
        game.Run("wait 5");
        // At 5 s the story text is fully opaque and the skip button is still hidden.
        Assert.Equal(UiProperties.UiPropertieDict["Story"], intro.m_StoryText.text);
        Assert.Equal(1f, intro.m_StoryText.color.a);
        Assert.False(intro.m_SkipButton.activeSelf);

        // At 9 s in total the story has faded to alpha 0 and the cartoon is showing.
        game.Run("wait 4");
        Assert.Equal(0f, intro.m_StoryText.color.a);
        Assert.True(intro.m_CartoonObj.activeSelf);
        game.Run("wait 15\nclick SkipButton\nwait 1");   // the first run's skip button waits for the cartoon's 15 s
        // Index 2 is the title, which the map button later leaves for index 3.
        Assert.Equal(2, Application.loadedLevel);

        // On a later start the skip button shows at once.
        game.Run("scene 0");
        Assert.True(GameObject.Find("BeginAnimation").GetComponent<BeginAnimation>().m_SkipButton.activeSelf);
    }

    [Fact]
    public void TitleLevelButtonOpensTheMap()
    {
        using GameSession game = new GameSession(2);
        BeginGameBoard title = BeginGameManager.getInstance().m_Board;
        Assert.True(title.m_ButtonBoard.activeSelf);
        // The infinite-game button does not change the scene: after a second the index is still 2.
        game.Run("click InfiniteGameButton\nwait 1");
        Assert.Equal(2, Application.loadedLevel);

        game.Run("click LevelGameButton\nwait 1");
        Assert.Equal(3, Application.loadedLevel);
        // On arrival the map is in the main-board UI state and the loading board is already
        // hidden.
        Assert.Equal(GameUiState.GameUiState_MainBoard, UIManager.getInstance().m_CurrentUiState);
        Assert.False(LoadingManager.getInstance().m_board.gameObject.activeSelf);
    }

    [Fact]
    public void CreatePlayerBoardOkOnlyWithANameAndCloseHides()
    {
        using GameSession game = new GameSession(3);
        // Nothing in the game opens this board; it is opened as its manager would be.
        CreatePlayerManager.getInstance().Show(true);
        // With no text typed the OK button is disabled, so Run prints "button disabled" and the
        // board stays open.
        string printed = game.Run("type CreatePlayerBoard/OKButton/m_input\nwait 0.1\nclick CreatePlayerBoard/OKButton");
        Assert.Contains("button disabled", printed);
        Assert.True(CreatePlayerManager.getInstance().m_board.gameObject.activeSelf);

        // With a name typed and an item picked, OK hides the board.
        game.Run("type CreatePlayerBoard/OKButton/m_input Tom\nwait 0.1\nclick CreatePlayerBoard/Item1\nclick CreatePlayerBoard/OKButton");
        Assert.False(CreatePlayerManager.getInstance().m_board.gameObject.activeSelf);
        Assert.Null(PlayerData.getInstance().m_PlayerName);   // the board copies its (never set) name

        // The board is reopened so that its close button can be checked on its own.
        CreatePlayerManager.getInstance().Show(true);
        game.Run("click CreatePlayerBoard/CloseButton");
        Assert.False(CreatePlayerManager.getInstance().m_board.gameObject.activeSelf);
    }

    [Fact]
    public void MapOpensTheNextLevelsRegionWithItsUnlockAndLevelsShowTheirStars()
    {
        // Level 103 has just been won: its next level 201 is crossed with 0 stars and queued to unlock.
        using GameSession game = Map(new Dictionary<int, int> { { 101, 3 }, { 102, 1 }, { 103, 1 }, { 201, 0 } }, 201);
        // Level 201, the newest crossed level, is in the second region, so the map opens there
        // instead of the first.
        MapBoard map = MapManager.getInstance().m_board;
        Assert.True(map.m_TwoSence.activeSelf);
        Assert.False(map.m_OneSence.activeSelf);
        Dictionary<int, MapLevelItem> levels = MapManager.getInstance().m_MapLevelDic;
        // Each StarN holds a Star child that is active only for earned stars: 101 has 3, while 102
        // has 1, so its Star2 stays off.
        Assert.True(Child(levels[101].gameObject, "Star3/Star").activeSelf);
        Assert.True(Child(levels[102].gameObject, "Star1/Star").activeSelf);
        Assert.False(Child(levels[102].gameObject, "Star2/Star").activeSelf);
        Assert.False(levels[104]._isLock);   // the side level of 101: open, and kept with 0 stars
        Assert.Equal(0, PlayerData.getInstance().m_CrossLevelDic[104]);
        Assert.True(levels[105]._isLock);    // needs player level 3
        Assert.True(levels[202]._isLock);
        // After 1.5 s the queued unlock of 201 has been handled and the queue is empty.
        game.Run("wait 1.5");
        Assert.Empty(MapManager.getInstance().m_WillOpenMapLevelIDList);

        string printed = game.Run("click IntoSenceThree");   // 301 not crossed: locked
        Assert.Contains("button disabled", printed);
        Assert.True(map.m_TwoSence.activeSelf);
        // Region one's levels are crossed, so its button works: it shows region one and hides
        // region two.
        game.Run("click IntoSenceOne");
        Assert.True(map.m_OneSence.activeSelf);
        Assert.False(map.m_TwoSence.activeSelf);
    }

    [Fact]
    public void PreLevelBoardShowsTheNextStarsRewardsAndTips()
    {
        using GameSession game = Map(new Dictionary<int, int> { { 101, 3 }, { 102, 1 } });
        // Clicking a locked level leaves the pre-level board hidden.
        game.Run("click Level105");   // locked
        ReadyIntoLevelBoard board = ReadyIntoLevelManager.getInstance().m_board;
        Assert.False(board.gameObject.activeSelf);

        // Level 102 has 1 star, so the board aims at the next one: _NeedStars is 2, star2 lights
        // and star3 does not. Pressing down on reward item3 shows its tip.
        game.Run("click Level102\ndown ReadyIntoLevelBoard/RewardList/item3");
        Assert.True(board.gameObject.activeSelf);
        Assert.Equal(2, GameData._NeedStars);
        Assert.True(Child(board.gameObject, "StarList/star2").activeSelf);
        Assert.False(Child(board.gameObject, "StarList/star3").activeSelf);
        // Index 1 is the second star, matching the _NeedStars of 2.
        string tips = MapLevelData.m_MapLevelDataDic[102].m_StarDataList[1].m_Tips;   // the second star's target
        Assert.Equal(tips, Child(board.gameObject, "TargetTipsLabel").GetComponent<tk2dTextMesh>().text);
        Assert.Equal(tips, ReadyIntoLevelManager.getInstance().m_CurrentStarTips);
        ReadyIntoLevelItemButton chip = Child(board.gameObject, "RewardList/item3").GetComponent<ReadyIntoLevelItemButton>();
        Assert.Equal("chip_FiredEgg", chip.GetComponent<tk2dSprite>().CurrentSprite.name);
        // The count label shows a range, as text.
        Assert.Equal("2~3", chip.m_Numlabel.text);
        Assert.True(chip.m_TipsObj.activeSelf);
        Assert.Equal(UiProperties.UiPropertieDict["Chip_Intro_15"], chip.m_label.text);

        // Releasing the press hides the tip; closing the board also clears the map lock.
        game.Run("release ReadyIntoLevelBoard/RewardList/item3\nclick ReadyIntoLevelBoard/CloseButton");
        Assert.False(chip.m_TipsObj.activeSelf);
        Assert.False(board.gameObject.activeSelf);
        Assert.False(UIManager.getInstance().m_LockMap);
    }

    [Fact]
    public void EndlessButtonShowsTheUnderConstructionBoard()
    {
        using GameSession game = Map(new Dictionary<int, int>());
        game.Run("click M_Board/EndlessButton");
        // The board is a prefab instance, so it is found by its "(Clone)" name; clicking the board
        // itself dismisses it.
        ConstructBoard board = GameObject.Find("ConstructBoard(Clone)").GetComponent<ConstructBoard>();
        Assert.Equal(UiProperties.UiPropertieDict["Construct_01_name"], board.m_TittleLabel.text);
        Assert.Equal(UiProperties.UiPropertieDict["Construct_01_intro"], board.m_TipsLabel.text);
        game.Run("click ConstructBoard(Clone)");
        Assert.False(board.gameObject.activeSelf);
    }

    [Fact]
    public void EscapeAsksToQuitNoResumesReturnGoesToTitleYesSavesAndQuits()
    {
        using GameSession game = new GameSession(3);
        AppQuit quit = GameObject.Find("AppQuit").GetComponent<AppQuit>();
        // Escape opens the quit window and pauses the game; answering 否 closes it and clears the
        // pause.
        game.Run("key Escape");
        Assert.True(quit.WinNow);
        Assert.True(GameData._PlayerPause);
        game.Run("gui 否");
        Assert.False(quit.WinNow);
        Assert.False(GameData._PlayerPause);

        // The return button goes back to the title at index 2.
        game.Run("click M_Board/ReturnButton\nwait 1");
        Assert.Equal(2, Application.loadedLevel);
        // The money is changed only in memory, so finding 70 in PlayerPrefs afterwards shows that
        // answering 是 saved the data before quitting.
        PlayerData.getInstance().m_Money = 70;
        game.Run("key Escape\ngui 是\nclick LevelGameButton\nwait 1");   // the game has ended: nothing after 是 runs
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(70, PlayerPrefs.GetInt("m_Money", 0));
        Assert.Contains("\"m_GoodsID\":0", PlayerPrefs.GetString("m_LogDataListStr", ""));
    }

    [Fact]
    public void OnlineButtonWithNoServerShowsTheNetErrorAndOkClosesIt()
    {
        using GameSession game = new GameSession(3, online: false);
        game.Run("click M_Board/IntoNoticeButton\nwait 1");
        Assert.True(NetErrorManager.getInstance().m_board.gameObject.activeSelf);
        Assert.False(NoticeManager.getInstance().m_board.gameObject.activeSelf);
        Assert.True(UIManager.getInstance().m_LockMap);
        // OK hides the error board and clears the map lock.
        game.Run("click NetErrorBoard/OKButton");
        Assert.False(NetErrorManager.getInstance().m_board.gameObject.activeSelf);
        Assert.False(UIManager.getInstance().m_LockMap);
    }
}
