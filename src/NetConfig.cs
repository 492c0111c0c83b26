using UnityEngine;

/// <summary>
/// The server addresses. All start from BaseAddress (a server on 127.0.0.1 by default), which the start
/// may set; each address follows it.
/// </summary>
public class NetConfig
{
    public static string BaseAddress = "http://127.0.0.1:8642/";

    public static string RegAdress { get { return BaseAddress + "user/reg"; } }
    public static string ShoppingAdress { get { return BaseAddress + "shop/buy"; } }
    public static string GambleBeginAdress { get { return BaseAddress + "gamble/begin"; } }
    public static string GambleBeginGuessBigOrSmallAdress { get { return BaseAddress + "gamble/guess"; } }
    public static string LoginRewardAdress { get { return BaseAddress + "login/reward"; } }
    public static string GetGMRewardAdress { get { return BaseAddress + "login/gm"; } }
    public static string NewPlayerRewardAdress { get { return BaseAddress + "card/code"; } }
    public static string NoticeAdress { get { return BaseAddress + "notice/list"; } }
}
