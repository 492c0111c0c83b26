/*
 * Runs the betting game as one shared state object. The player stakes chips on eight cells,
 * BeginGamble sends the stakes to the server, and the reply is turned into winning cell positions
 * for the board to animate. After a win, Double and Half trade part of the reward against the
 * player's currency, and GuessBigOrSmall lets the player risk it on a server-drawn number that
 * GambleRradomNum shows. RecyclePossession finally credits the reward. The steps share m_BetList,
 * m_RewardNum, m_CurrentGamebleMod and PlayerData, and UI updates go through m_Board, which must
 * be set before most calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class GambleManager
{
    /// <summary>
    /// Created lazily by getInstance; the private constructor keeps every caller on this one
    /// instance.
    /// </summary>
    private static GambleManager m_Manager;
    public GambleBoard m_Board;
    public GambleChooseModBoard m_ChooseModBoard;
    public GAMBLE_MOD m_CurrentGamebleMod;//大富翁本次游戏以什么为赌注
    public bool m_ForbidOP;//九宫格滚动过程中，禁止用户操作
    public int m_RewardNum;//奖品奖励数额

    public bool m_BetBan;//不能下注
    public bool m_BreakLoop;//停止九宫格循环

    public bool m_CompairBan = true;
    public float m_IntervalTime = 0.5f;
    public float m_MinTime = 0.001f;
    public float m_SubTime = 0.005f;

    public float m_LowDownTime = 0.001f;//降速时减速延时
    public float m_LowDownAddTime = 0.04f;//降速时间隔递增量
    public int m_LowDownPos;//当前位置

    public float m_ReRollTime = 0.05f;//跳转函数延时
    public int m_ReRollPos;//当前位置 跳转函数

    //跳转函数计算标记点 
    public GambleItem m_LastMarkItem;
    public GambleItem m_FirstPosItem;
    public GambleItem m_SecondPosItem;


    private REWARDSTATE _CurrRewardState;  //翻倍或者折半后如果用户没有终止游戏，就讲翻倍按钮和折半按钮停用直到下一轮

    public BIGORSMALL m_SeclectBigOrSmall;



    //扑克牌相关变量
    public bool isHaveResult;
    /// <summary>
    /// Number drawn by the server for the big-or-small guess; 0 marks a failed request, and
    /// CalculateRandomResult then leaves the reward unscored.
    /// </summary>
    public int m_RandomResult;

    public float m_RandomNumTime = 0.01f;

    //请求服务器用的
    public bool BeginContect;
    /// <summary>
    /// BeginContect is set and ContectCurrentTime zeroed when a request is sent, and both are
    /// cleared again in its callback, so elapsed time is measured per request against
    /// ContectTimeOut.
    /// </summary>
    public float ContectCurrentTime;
    public float ContectTimeOut = 10f;

    public Dictionary<int, int> m_BetDic = new Dictionary<int, int>();
    /// <summary>
    /// Holds chip counts, not currency: one chip costs GambleMoneyOnce or GambleDiamondOnce
    /// depending on the mode, so a cell's stake is its count times that unit.
    /// </summary>
    public int[] m_BetList = new int[8]; //a[0]  从左上角算起 第一个格子开始

    private GambleManager()
    {
        for (int i = 0; i < 8; i++)
        {
            m_BetList[i] = 0;
        }
    }
    public static GambleManager getInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new GambleManager();
        }
        return m_Manager;
    }
    /// <summary>
    /// Opens the mode chooser on top of the gamble board. The board object is activated but its
    /// main game panel is hidden, the map is locked, and the double/half state is reset for a new
    /// session. Passing false only hides the chooser and leaves the board as it is.
    /// </summary>
    public void ShowChooseMod(bool show)
    {
        if (this.m_ChooseModBoard == null)
        {
            Debug.Log("m_ChooseModBoard is null");
            return;
        }
        if (show)
        {
            _CurrRewardState = REWARDSTATE.REWARDSTATE_QUONDAM;
            this.m_Board.gameObject.SetActive(true);
            UIManager.getInstance().m_LockMap = true;
            this.m_Board.m_MainGambleObj.SetActive(false);
        }
        this.m_ChooseModBoard.gameObject.SetActive(show);
        Debug.Log("m_ChooseModBoard.gameObject.SetActive(b)");
    }
    //界面是否显示
    public void Show(bool show)
    {
        if (this.m_Board == null)
        {
            Debug.Log("GambleBoard is null");
            return;
        }
        this.m_Board.gameObject.SetActive(show);
        UIManager.getInstance().m_LockMap = show;
        this.m_Board.m_MainGambleObj.SetActive(show);
        // PrepareUI runs only when opening, after the main panel has been activated.
        if (show)
        {
            this.m_Board.PrepareUI();
        }

    }
    //开始游戏
    public void BeginGamble()
    {
        // A request needs a server user id, so the id is fetched first and BeginGamble is passed
        // as the callback to run again.
        if (PlayerData.getInstance().m_Guid == "0")
        {
            PlayerData.getInstance().GetPlayerGuid(this.BeginGamble);
            return;
        }
        int totalBet = 0;
        for (int i = 0; i < 8; i++)
        {
            totalBet += m_BetList[i];
        }
        // Nothing is sent when no cell holds a chip.
        if (totalBet <= 0)
        {
            return;
        }


        // Sends the eight cell counts as int1 to int8 in m_BetList order and the mode as its enum
        // value; the reply goes to BeginGambleSuc.
        NetBase beginRequest = new NetBase(NetConfig.GambleBeginAdress);
        beginRequest.AddValue("userId", PlayerData.getInstance().m_Guid.ToString());
        beginRequest.AddValue("int1", this.m_BetList[0].ToString());
        beginRequest.AddValue("int2", this.m_BetList[1].ToString());
        beginRequest.AddValue("int3", this.m_BetList[2].ToString());
        beginRequest.AddValue("int4", this.m_BetList[3].ToString());
        beginRequest.AddValue("int5", this.m_BetList[4].ToString());
        beginRequest.AddValue("int6", this.m_BetList[5].ToString());
        beginRequest.AddValue("int7", this.m_BetList[6].ToString());
        beginRequest.AddValue("int8", this.m_BetList[7].ToString());
        beginRequest.AddValue("type", ((int)this.m_CurrentGamebleMod).ToString());
        beginRequest.m_func = this.BeginGambleSuc;
        beginRequest.send();

        // From here the player cannot act until the roll and its result handling unblock it.
        m_ForbidOP = true;

        this.m_Board.BeginGamble();

        BeginContect = true;
        ContectCurrentTime = 0f;

        // Roll speed and position values go back to their start values so each round's roll begins
        // the same way.
        m_IntervalTime = 0.5f;
        m_LowDownTime = 0.001f;
        m_LowDownPos = 0;
        m_ReRollPos = 0;
        m_BetDic.Clear();
        // The stake was already taken from the balance in AllAddOne, so the counts are cleared
        // without a refund once the request has read them.
        for (int i = 0; i < 8; i++)
        {
            m_BetList[i] = 0;
        }
    }
    //开始游戏成功之后的回调函数
    private void BeginGambleSuc(string josn)
    {
        //开始接受数据，关闭倒计时
        BeginContect = false;
        ContectCurrentTime = 0;

        // "-1" marks a failed request; the board is still sent the fixed positions 6 and -1, and
        // no result is parsed.
        if (josn == "-1")
        {
            //服务器连接不上
            this.m_Board.InvokeIntoTwoStage(6, -1);
            Debug.Log("Gamble error!");
            return;
        }
        this._handle(josn);
    }
    //处理服务器返回的中奖结果
    private void _handle(string josn)
    {

        //                  { "id":"1-2",
        //                              "name":"goldmining",
        //                              "category":2,
        //                              "score":35,
        //                              "count":4,
        //                              "currentTime":1433922330221,
        //                              "result":true }
        IDictionary dic = (IDictionary)Json.Deserialize(josn);

        // The id holds one or two item ids joined by '-': "1-2" gives id1 1 and id2 2, while "3"
        // gives id1 3 and leaves id2 at 0 with no second position.
        string RewardId = dic["id"].ToString();

        int id1 = 0, id2 = 0;

        string[] result = RewardId.Split('-');

        id1 = int.Parse(result[0]);

        if (result.Length == 2)
        {
            id2 = int.Parse(result[1]);
        }

        // score counts reward units and is scaled by the per-unit cost of the current mode, e.g.
        // score 35 becomes 35 × GambleMoneyOnce in money mode.
        this.m_RewardNum = int.Parse(dic["score"].ToString());

        if (m_CurrentGamebleMod == GAMBLE_MOD.GAMBLE_MOD_DIAMOND)
        {
            m_RewardNum = m_RewardNum * GambleData.GambleDiamondOnce;
        }
        else
        {
            m_RewardNum = m_RewardNum * GambleData.GambleMoneyOnce;
        }

        // Board item ids are mapped to their position indexes; an id that matches no item leaves
        // its position at -1, and pos2 stays -1 when only one id was sent.
        int pos1 = -1, pos2 = -1;
        foreach (GambleItem item in this.m_Board.m_GambleItemList)
        {
            if (item.m_ItemId == id1)
            {
                pos1 = item.m_PosIndex;
            }
            if (result.Length == 2 && item.m_ItemId == id2)
            {
                pos2 = item.m_PosIndex;
            }
        }

        this.m_Board.InvokeIntoTwoStage(pos1, pos2);
    }
    //每个格子的筹码数量都加一倍
    public void AllAddOne()
    {
        // Adds one chip to every cell at once, so the cost is eight units, taken from the balance
        // before any count changes. If the balance is short, only the not-enough popup is shown
        // and nothing changes.
        if (this.m_CurrentGamebleMod == GAMBLE_MOD.GAMBLE_MOD_MONEY)
        {
            if (PlayerData.getInstance().m_Money < GambleData.GambleMoneyOnce * 8)
            {
                //钱不够时显示一个消息框
                getInstance().m_Board.m_MoneyNotEnough.SetActive(true);
                return;
            }

            PlayerData.getInstance().m_Money -= GambleData.GambleMoneyOnce * 8;
        }
        else
        {
            if (PlayerData.getInstance().m_Diamond < GambleData.GambleDiamondOnce * 8)
            {
                //钻石不够时显示一个消息框
                getInstance().m_Board.m_DiamondNotEnough.SetActive(true);
                return;
            }
            PlayerData.getInstance().m_Diamond -= GambleData.GambleDiamondOnce * 8;
        }
        for (int i = 0; i < 8; i++)
        {
            m_BetList[i]++;

            // Each label is updated as its count changes, so the board matches m_BetList after the
            // loop.
            this.m_Board.m_BetLabelList[i].text = m_BetList[i].ToString();
        }
        //发声
        getInstance().m_Board.m_SounderManager.Play_A_Sound(SoundController.m_Bet);
        this.m_Board.ReFreshSouceLabel();

    }
    //刷新所有筹码数量的文字
    public void ReFreshBetLabel()
    {
        for (int i = 0; i < 8; i++)
        {
            this.m_Board.m_BetLabelList[i].text = m_BetList[i].ToString();
        }
    }
    //翻倍
    public void Double()
    {

        // Double and Half work as a small state machine on _CurrRewardState: a second Double in a
        // row is refused, and Double after Half returns the state to QUONDAM. Example: a reward of
        // 100 in diamond mode with 150 diamonds leaves 50 diamonds and a reward of 200.
        if (m_RewardNum == 0 || _CurrRewardState == REWARDSTATE.REWARDSTATE_DOUBLE)
        {
            return;
        }

        if (this.m_CurrentGamebleMod == GAMBLE_MOD.GAMBLE_MOD_DIAMOND)
        {
            if (PlayerData.getInstance().m_Diamond >= m_RewardNum)
            {
                //如果资源足够1倍的奖励额，就减少1倍的奖励，增加2倍的奖励
                PlayerData.getInstance().m_Diamond -= m_RewardNum;
                m_RewardNum *= 2;
                this.m_Board.m_SouceNumLabel.text = PlayerData.getInstance().m_Diamond.ToString();
            }
        }
        else
        {
            if (PlayerData.getInstance().m_Money >= m_RewardNum)
            {
                //如果资源足够1倍的奖励额，就减少1倍的奖励，增加2倍的奖励
                PlayerData.getInstance().m_Money -= m_RewardNum;
                m_RewardNum *= 2;
                this.m_Board.m_SouceNumLabel.text = PlayerData.getInstance().m_Money.ToString();
            }
        }


        this.m_Board.m_RewardLabel.text = m_RewardNum.ToString();

        if (_CurrRewardState == REWARDSTATE.REWARDSTATE_HALF)
        {
            _CurrRewardState = REWARDSTATE.REWARDSTATE_QUONDAM;
        }
        else if (_CurrRewardState == REWARDSTATE.REWARDSTATE_QUONDAM)
        {
            _CurrRewardState = REWARDSTATE.REWARDSTATE_DOUBLE;
        }

    }
    //折半
    public void Half()
    {
        if (m_RewardNum == 0 || _CurrRewardState == REWARDSTATE.REWARDSTATE_HALF)
        {
            return;
        }

        // Moves the rounded-down half of the reward back to the balance and keeps the larger share
        // in the reward: a reward of 7 becomes 4 and 3 is given back. A second Half in a row is
        // refused, and Half after Double returns the state to QUONDAM.
        int halfReward = 0;
        //如果是奇数，把多于的部分给用户

        halfReward = m_RewardNum / 2;
        m_RewardNum -= halfReward;
        if (this.m_CurrentGamebleMod == GAMBLE_MOD.GAMBLE_MOD_DIAMOND)
        {
            PlayerData.getInstance().m_Diamond += halfReward;
            this.m_Board.m_SouceNumLabel.text = PlayerData.getInstance().m_Diamond.ToString();
        }
        else
        {
            PlayerData.getInstance().m_Money += halfReward;
            this.m_Board.m_SouceNumLabel.text = PlayerData.getInstance().m_Money.ToString();
        }
        this.m_Board.m_RewardLabel.text = m_RewardNum.ToString();

        if (_CurrRewardState == REWARDSTATE.REWARDSTATE_QUONDAM)
        {
            _CurrRewardState = REWARDSTATE.REWARDSTATE_HALF;
        }
        else if (_CurrRewardState == REWARDSTATE.REWARDSTATE_DOUBLE)
        {
            _CurrRewardState = REWARDSTATE.REWARDSTATE_QUONDAM;
        }
    }
    //猜大小，向服务器提交奖励数，大小，类型
    public void GuessBigOrSmall()
    {
        // Same user-id fetch and retry as in BeginGamble.
        if (PlayerData.getInstance().m_Guid == "0")
        {
            PlayerData.getInstance().GetPlayerGuid(this.GuessBigOrSmall);
            return;
        }

        // A zero reward has nothing to stake.
        if (m_RewardNum <= 0)
        {
            return;
        }

        // GambleRradomNum keeps cycling random numbers while this flag is false.
        isHaveResult = false;

        NetBase guessRequest = new NetBase(NetConfig.GambleBeginGuessBigOrSmallAdress);
        guessRequest.AddValue("userId", PlayerData.getInstance().m_Guid);
        string scores;
        // Money rewards are sent in hundreds with integer division, e.g. 250 is sent as "2";
        // diamond rewards are sent unchanged.
        if (m_CurrentGamebleMod == GAMBLE_MOD.GAMBLE_MOD_MONEY)
        {
            scores = (m_RewardNum / 100).ToString();
        }
        else
        {
            scores = m_RewardNum.ToString();
        }

        guessRequest.AddValue("scores", scores);
        // The big or small choice is sent as its enum value.
        guessRequest.AddValue("stakes", ((int)m_SeclectBigOrSmall).ToString());
        guessRequest.AddValue("type", ((int)m_CurrentGamebleMod).ToString());

        guessRequest.m_func = this._GuessBigOrSmallCallBack;
        guessRequest.send();

        BeginContect = true;
        ContectCurrentTime = 0f;

        // Operations stay blocked until CalculateRandomResult runs at the end of the number
        // animation.
        m_ForbidOP = true;

        this.m_Board.m_RandomNumObj.RandomNum();
        getInstance().m_Board.m_SounderManager.Stop_Sound();
        getInstance().m_Board.m_SounderManager.Play_A_Sound(SoundController.m_Bet);
    }

    //回调函数
    private void _GuessBigOrSmallCallBack(string josn)
    {
        BeginContect = false;
        ContectCurrentTime = 0f;
        if (josn == "-1")
        {
            m_RandomResult = 0;// no draw: the reward stays as it is
            _CurrRewardState = REWARDSTATE.REWARDSTATE_QUONDAM;
            this.m_Board.InvokeFuc();

            Debug.Log("_GuessBigOrSmallCallBack error");
            return;
        }

        // A successful reply is the bare drawn number as text, not JSON. Both paths reset the
        // double/half state, so the new reward can be doubled or halved again.
        m_RandomResult = int.Parse(josn);

        _CurrRewardState = REWARDSTATE.REWARDSTATE_QUONDAM;
        this.m_Board.InvokeFuc();
    }
    //根据结果计算最新值
    public void CalculateRandomResult()
    {
        // BIG wins on 8 to 14 and SMALL on 1 to 7; a win doubles the reward and a loss sets it to
        // 0. Example: a reward of 200 with BIG becomes 400 on a draw of 9 and 0 on a draw of 5.
        if (m_RandomResult == 0)
        {
            // The guess request failed (0, no draw): the reward is not scored.
        }
        else if (this.m_SeclectBigOrSmall == BIGORSMALL.BIGORSMALL_BIG)
        {
            if (8 <= m_RandomResult && m_RandomResult <= 14)
            {
                m_RewardNum *= 2;
                getInstance().m_Board.m_SounderManager.Stop_Sound();
                getInstance().m_Board.m_SounderManager.Play_A_Sound(SoundController.m_Cover);
            }
            else
            {
                m_RewardNum = 0;
            }
        }
        else
        {
            if (1 <= m_RandomResult && m_RandomResult <= 7)
            {
                m_RewardNum *= 2;
                getInstance().m_Board.m_SounderManager.Stop_Sound();
                getInstance().m_Board.m_SounderManager.Play_A_Sound(SoundController.m_Cover);
            }
            else
            {
                m_RewardNum = 0;
            }
        }

        // The reward is only changed here, not credited; RecyclePossession later adds m_RewardNum
        // to the balance.
        this.m_Board.m_RewardLabel.text = m_RewardNum.ToString();
        PlayerData.getInstance().SavePossession();
        m_ForbidOP = false;
    }
    //回收资源-更新玩家数据
    public void RecyclePossession()
    {
        // Credits the whole current reward to the mode's currency and saves, then zeroes the
        // reward so a second call adds nothing.
        if (m_CurrentGamebleMod == GAMBLE_MOD.GAMBLE_MOD_MONEY)
        {
            PlayerData.getInstance().m_Money += m_RewardNum;
        }
        else
        {
            PlayerData.getInstance().m_Diamond += m_RewardNum;
        }

        PlayerData.getInstance().SavePossession();
        this.m_Board.ReFreshSouceLabel();
        ReFreshBetLabel();
        this.m_Board.m_RewardLabel.text = "0";
        m_RewardNum = 0;
    }
    //清除所有筹码
    public void ClearBet()
    {
        // Zeroes every count without a refund; RecycleBet is the refunding variant.
        for (int i = 0; i < 8; i++)
        {
            m_BetList[i] = 0;
            this.m_Board.m_BetLabelList[i].text = m_BetList[i].ToString();
        }
    }
    //回收筹码
    public void RecycleBet()
    {
        // Refunds each cell's chips at the per-unit cost, e.g. 3 chips on a cell return 3 ×
        // GambleMoneyOnce in money mode, then zeroes all counts.
        if (this.m_CurrentGamebleMod == GAMBLE_MOD.GAMBLE_MOD_MONEY)
        {
            for (int i = 0; i < 8; i++)
            {
                if (m_BetList[i] != 0)
                {
                    PlayerData.getInstance().m_Money += GambleData.GambleMoneyOnce * m_BetList[i];
                }
            }
        }
        else
        {
            for (int i = 0; i < 8; i++)
            {
                if (m_BetList[i] != 0)
                {
                    PlayerData.getInstance().m_Diamond += GambleData.GambleDiamondOnce * m_BetList[i];
                }
            }
        }

        for (int i = 0; i < 8; i++)
        {
            m_BetList[i] = 0;
        }
    }

}
