/*
 * Runs the game's player-id request and usage log against an in-process server on a free port. The
 * constructor resets scenes and prefs, points NetConfig at the server, sets the id to "0" and
 * empties the log. Dispose stops the server and restores the address. Replies are handled only as
 * frames pass, so each test calls Frames before it asserts.
 */
using UnityEngine;
using Xunit;

// The game's online parts against the server stand-in, started in-process on a free port.
public class NetworkTests : IDisposable
{
    private GameServer.Server m_server;
    /// <summary>
    /// Read before the constructor changes the address, so that Dispose can put it back for later
    /// tests.
    /// </summary>
    private readonly string m_base = NetConfig.BaseAddress;

    public NetworkTests()
    {
        Scenes.Reset();
        PlayerPrefs.DeleteAll();
        m_server = GameServer.Server.Start(0);
        NetConfig.BaseAddress = "http://127.0.0.1:" + m_server.Port + "/";
        // "0" is the value these tests treat as no id yet.
        PlayerData.getInstance().m_Guid = "0";
        LogMananger.getInstance().m_LogDataList.Clear();
    }

    public void Dispose()
    {
        m_server.Stop();
        NetConfig.BaseAddress = m_base;
    }

    private static void Frames()
    {
        // Advances the game through Player's "wait 1" command so that pending requests finish and
        // their callbacks run.
        Player.Run(new StringReader("wait 1"));
    }

    [Fact]
    public void DeviceGetsUserIdAndKeepsIt()
    {
        bool called = false;
        PlayerData.getInstance().GetPlayerGuid(() => called = true);
        Frames();
        string id = PlayerData.getInstance().m_Guid;
        Assert.True(called);
        Assert.NotEqual("0", id);
        // The id is also saved under m_Guid in PlayerPrefs, so it survives a restart.
        Assert.Equal(id, PlayerPrefs.GetString("m_Guid", "0"));

        // The same device asking again gets the same id.
        PlayerData.getInstance().m_Guid = "0";
        PlayerData.getInstance().GetPlayerGuid(null);
        Frames();
        Assert.Equal(id, PlayerData.getInstance().m_Guid);
    }

    [Fact]
    public void FailureReplyLeavesIdAtZero()
    {
        string channel = UiProperties.ChannelNum;
        UiProperties.ChannelNum = "99";   // a channel the server does not know: it answers "-1"
        try
        {
            bool called = false;
            PlayerData.getInstance().GetPlayerGuid(() => called = true);
            Frames();
            Assert.False(called);
            Assert.Equal("0", PlayerData.getInstance().m_Guid);
            Assert.Equal("0", PlayerPrefs.GetString("m_Guid", "0"));
        }
        finally
        {
            UiProperties.ChannelNum = channel;
        }
    }

    [Fact]
    public void LogSurvivesSaveAndLoad()
    {
        LogMananger log = LogMananger.getInstance();
        log.AddConsumeLog(3, 500);
        log.AddConsumeLog(7);
        log.AddEndGameLog();
        PlayerData.getInstance().SaveData();
        log.m_LogDataList.Clear();

        log.LoadLog();

        Assert.Equal(new[] { 3, 7, 0 }, log.m_LogDataList.Select(d => d.m_GoodsID));
        Assert.Equal(new[] { 500, 0, 0 }, log.m_LogDataList.Select(d => d.m_m_Diamond));
    }

    [Fact]
    public void SendLogDropsWhatWasSentAndKeepsTheRest()
    {
        LogMananger log = LogMananger.getInstance();
        log.AddConsumeLog(3, 500);
        log.AddConsumeLog(7);

        // The server is down: nothing is sent, the records stay.
        int port = m_server.Port;
        m_server.Stop();
        log.SendLog(true);
        Frames();
        Assert.Equal(2, log.m_LogDataList.Count);

        // The server is restarted on the same port because NetConfig.BaseAddress still names it.
        m_server = GameServer.Server.Start(port);
        log.SendLog(true);
        Frames();
        Assert.Empty(log.m_LogDataList);
        // Reloading after the send still finds nothing, so the sent records were removed from the
        // save as well as from memory.
        log.LoadLog();
        Assert.Empty(log.m_LogDataList);
    }
}
