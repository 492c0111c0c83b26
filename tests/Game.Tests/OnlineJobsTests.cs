using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The map's online jobs against the server stand-in: device registration, gamble, daily login reward, notices,
// gift code, usage log.
public class OnlineJobsTests
{
    static PlayerData PD => PlayerData.getInstance();
    const string Gamble = "GambleBoard/GambleMainBoard/";
    const string ToMap = "click LevelButton\nwait 3\nclick LevelGameButton\nwait 1";   // the intro loads the gamble table

    // From the intro to the map, with the gold for a bet of 1 on each of the eight fruits of the gamble board, bet.
    static GambleManager BetOneOnEach(GameSession game)
    {
        game.Run(ToMap);
        PD.m_Money = 8 * GambleData.GambleMoneyOnce;
        game.Run("click M_Board/IntoGambleButton\nwait 1\nclick GambleChooseModBoard/MoneyMod\nclick " + Gamble + "AllAddOneButton");
        return GambleManager.getInstance();
    }

    [Fact]
    public void NewPlayerGetsUserIdAtTheStartAndKeepsIt()
    {
        using GameSession game = new GameSession(2);
        game.Run("wait 1");
        string id = PD.m_Guid;
        Assert.NotEqual("0", id);

        game.Run("wait 2\nclick LevelGameButton\nwait 1");   // the map loads the saved player again
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(id, PD.m_Guid);
    }

    [Fact]
    public void GambleBetSpinDoubleHalfGuessAndCollect()
    {
        using GameSession game = new GameSession(0);
        GambleManager gm = BetOneOnEach(game);
        Assert.Equal(0, PD.m_Money);
        Assert.All(gm.m_BetList, bet => Assert.Equal(1, bet));

        game.Run("click " + Gamble + "BeginGambleButton\nwait 15");   // a re-roll runs back and shows its win 3 s more
        int odds = GambleData.GambleItemDataList.First(d => d.ID == gm.m_FirstPosItem.m_ItemId).Souce;
        if (gm.m_ReRollPos >= 0) odds += GambleData.GambleItemDataList.First(d => d.ID == gm.m_Board.m_GambleItemList[gm.m_ReRollPos].m_ItemId).Souce;
        int reward = odds * GambleData.GambleMoneyOnce;
        Assert.Equal(reward, gm.m_RewardNum);
        Assert.Equal(reward.ToString(), gm.m_Board.m_RewardLabel.text);
        Assert.False(gm.m_ForbidOP);

        PD.m_Money = reward;   // doubling stakes the reward again
        game.Run("click " + Gamble + "DoubleButton\nclick " + Gamble + "HalfButton");
        Assert.Equal(reward, gm.m_RewardNum);
        Assert.Equal(reward, PD.m_Money);

        game.Run("click " + Gamble + "SeclectBigButton\nwait 5");
        bool big = gm.m_RandomResult >= 8 && gm.m_RandomResult <= 14;
        Assert.Equal(big ? 2 * reward : 0, gm.m_RewardNum);

        game.Run("click " + Gamble + "RetrunButton");
        Assert.Equal(reward + (big ? 2 * reward : 0), PD.m_Money);
        Assert.False(gm.m_Board.gameObject.activeSelf);
    }

    [Fact]
    public void GambleWithoutGoldAndWhenTheServerDoesNotAnswer()
    {
        using GameSession game = new GameSession(0);
        game.Run(ToMap + "\nclick M_Board/IntoGambleButton\nwait 1\nclick GambleChooseModBoard/MoneyMod\nclick " + Gamble + "Bet1");
        GambleManager gm = GambleManager.getInstance();
        Assert.True(gm.m_Board.m_MoneyNotEnough.activeSelf);
        Assert.Equal(0, gm.m_BetList[0]);

        // Diamond mode; the server hangs after the bets are placed.
        PD.m_Diamond = 8 * GambleData.GambleDiamondOnce;
        game.Run("click " + Gamble + "ModButton\nclick " + Gamble + "AllAddOneButton");
        Assert.Equal(GAMBLE_MOD.GAMBLE_MOD_DIAMOND, gm.m_CurrentGamebleMod);
        Assert.Equal(0, PD.m_Diamond);
        TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        try
        {
            NetConfig.BaseAddress = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
            game.Run("click " + Gamble + "BeginGambleButton\nwait 9");
            Assert.True(gm.m_Board.gameObject.activeSelf);
            game.Run("wait 1.5");
        }
        finally { silent.Stop(); }
        Assert.False(gm.m_Board.gameObject.activeSelf);
        Assert.True(NetErrorManager.getInstance().m_board.gameObject.activeSelf);
        Assert.Equal(0, PD.m_Diamond);   // the stake went out with the spin request
        Assert.Equal(0, gm.m_RewardNum);
        Assert.False(gm.m_ForbidOP);
    }

    [Fact]
    public void LoginRewardOnceADayWithTheGmGift()
    {
        using GameSession game = new GameSession(3);
        game.Run("click M_Board/IntoSignRewardButton\nwait 1");
        LoginRewardBoard board = LoginRewardManager.getInstance().m_board;
        LoginRewardData day1 = LoginRewardInformation.LoginRewardList[0];
        Assert.Equal(100, day1.ItemID);
        Assert.True(board.gameObject.activeSelf);
        Assert.Equal(day1.RewardNum, PD.m_Money);
        Assert.Equal(10, PD.m_Diamond);   // the server's GM gift
        Assert.Equal(1, PD.m_LoginRewardIndex);
        Assert.Equal(DateTime.Today, new DateTime(PD.m_LoginRewardLastTime).Date);

        // The same day: the claimed days are shown, nothing more is granted.
        game.Run("click LoginRewardBoard/GetRewardButton\nclick M_Board/IntoSignRewardButton\nwait 1");
        Assert.True(board.gameObject.activeSelf);
        Assert.True(board.m_LoginRewardItemList[0].m_GetedObj.activeSelf);
        Assert.Equal(day1.RewardNum, PD.m_Money);
        Assert.Equal(10, PD.m_Diamond);

        // A save that lost today's date: the server says it was claimed already.
        PD.m_LoginRewardLastTime = 0;
        game.Run("click LoginRewardBoard/CloseButton\nclick M_Board/IntoSignRewardButton\nwait 1");
        Assert.True(board.m_GeteD.activeSelf);
        Assert.Equal(day1.RewardNum, PD.m_Money);
    }

    [Fact]
    public void NoticesFromTheServerClosedAndShownAgain()
    {
        using GameSession game = new GameSession(3);
        game.Run("click M_Board/IntoNoticeButton\nwait 1");
        NoticeBoard board = NoticeManager.getInstance().m_board;
        tk2dUILayoutContainer list = board.m_NoticeArea.ContentLayoutContainer;
        Assert.True(board.gameObject.activeSelf);
        Assert.Equal(2, list.ItemCount);
        Assert.Equal("公告", list.layoutItems[0].layout.transform.FindChild("title").GetComponent<tk2dTextMesh>().text);

        game.Run("click NoticeBoard/OKButton");
        Assert.False(board.gameObject.activeSelf);
        game.Run("click M_Board/IntoNoticeButton\nwait 1");
        Assert.True(board.gameObject.activeSelf);
        Assert.Equal(2, list.ItemCount);

        // A second reply (two requests were sent while the player's key was pending) refreshes the rows.
        NoticeManager.getInstance().GetNotice();
        game.Run("wait 1");
        Assert.Equal(2, list.ItemCount);
        Assert.True(board.gameObject.activeSelf);
    }

    [Fact]
    public void GiftCodeGrantsItsItemsOnce()
    {
        using GameSession game = new GameSession(3);
        game.Run("click M_Board/IntoNewPlayerCardButton\nclick NewPlayerBoard/GetRewardButton\nwait 1");
        NewPlayerBoard board = NewPlayerCardManager.getInstance().m_board;
        Assert.False(board.m_ResultBoard.activeSelf);   // an empty field sends nothing

        game.Run("type NewPlayerBoard/m_InputLabel WELCOME\nclick NewPlayerBoard/GetRewardButton\nwait 1");
        Assert.Equal("领取成功", board.m_Title.text);
        Assert.Equal("", board.m_InputLabel.text);
        Assert.Equal(2000, PD.m_Money);
        Assert.Equal(20, PD.m_Diamond);
        Assert.Equal(5, PD.m_PlantChipsItemDic[15]);

        game.Run("click NewPlayerBoard/m_ResultBoard/OKButton\nclick M_Board/IntoNewPlayerCardButton\n"
            + "type NewPlayerBoard/m_InputLabel WELCOME\nclick NewPlayerBoard/GetRewardButton\nwait 1");
        Assert.Equal("领取失败", board.m_Title.text);
        Assert.Equal("兑换码已使用", board.m_Tips.text);
        game.Run("type NewPlayerBoard/m_InputLabel NOSUCHCODE\nclick NewPlayerBoard/GetRewardButton\nwait 1");
        Assert.Equal("兑换码无效", board.m_Tips.text);
        Assert.Equal(2000, PD.m_Money);
    }

    [Fact]
    public void PurchaseIsLoggedSavedAndSent()
    {
        using GameSession game = new GameSession(3);
        PD.m_Diamond = 10;
        game.Run("click M_Board/IntoShopButton\nclick ShopBoard/IntoGoldShopButton\nclick GoldItem(Clone)/BugButton");
        List<PlayerLogData> log = LogMananger.getInstance().m_LogDataList;
        Assert.Equal(1000, PD.m_Money);
        Assert.Equal(1, Assert.Single(log).m_GoodsID);
        Assert.Equal(PD.m_Guid, log[0].m_Guid);

        // The map again: the saved record is loaded, and sent when the connection test passes (+2 s).
        game.Run("scene 3\nwait 1");
        Assert.Single(log);
        game.Run("wait 2");
        Assert.Empty(log);
        Assert.Equal("[]", PlayerPrefs.GetString("m_LogDataListStr", ""));
    }

    // A server that answers every request with REPLY (the draw a case needs).
    static HttpListener Answering(string reply, out string address)
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        address = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        HttpListener http = new HttpListener();
        http.Prefixes.Add(address);
        http.Start();
        byte[] body = System.Text.Encoding.UTF8.GetBytes(reply);
        new Thread(() => { try { while (true) { HttpListenerContext c = http.GetContext(); c.Response.OutputStream.Write(body); c.Response.Close(); } } catch (Exception) { } }) { IsBackground = true }.Start();
        return http;
    }

    [Fact]
    public void GambleReRollKeepsTheInputLockedAndAFailedRequestScoresNothing()
    {
        using GameSession game = new GameSession(0);
        GambleManager gm = BetOneOnEach(game);
        // Fruit 1 (ring position 15), then a re-roll back to fruit 8 (position 12): 5 + 100 on the bets of 1.
        int reward = 105 * GambleData.GambleMoneyOnce;
        using (Answering("{\"id\":\"1-8\",\"score\":105}", out string address))
        {
            NetConfig.BaseAddress = address;
            game.Run("click " + Gamble + "BeginGambleButton");
            for (int i = 0; i < 200 && !gm.m_Board.m_GambleItemList[12].m_blink; i++) game.Run("wait 0.1");
        }
        // The backward run has stopped on the win: a touch does not collect yet, the bets stay shown.
        game.Run("click " + Gamble + "BeginGambleButton");
        Assert.Equal(reward, gm.m_RewardNum);
        Assert.Equal("1", gm.m_Board.m_BetLabelList[0].text);
        game.Run("wait 3");
        Assert.False(gm.m_ForbidOP);

        // The server cannot be reached: the guess scores nothing; the spin stops on position 6, slowing down 11 before.
        NetConfig.BaseAddress = "http://127.0.0.1:9/";
        game.Run("click " + Gamble + "SeclectBigButton\nwait 5");
        Assert.Equal(reward, gm.m_RewardNum);
        game.Run("click " + Gamble + "BeginGambleButton\nclick " + Gamble + "AllAddOneButton\nclick " + Gamble + "BeginGambleButton\nwait 4");
        Assert.Equal(reward - 8 * GambleData.GambleMoneyOnce, PD.m_Money);
        Assert.Equal(24 + 6 - 11, gm.m_LowDownPos);
    }
}
