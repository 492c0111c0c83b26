using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The daily login rewards, one a day in order. ItemID 100 is gold, 200 diamonds, any other a
/// chip id.
/// </summary>
public class LoginRewardInformation
{
    public static List<LoginRewardData> LoginRewardList = new List<LoginRewardData>();
}

public class LoginRewardData
{
    public int ItemID, RewardNum;
    public string IconName, Tips, introduce;
}

public class BuildLoginRewardConfigurations
{
    private static BuildLoginRewardConfigurations m_instance;

    public static BuildLoginRewardConfigurations getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BuildLoginRewardConfigurations();
        }
        return m_instance;
    }

    public void GetLoginReardConfigurations()
    {
        ConfigXml.Fill(LoginRewardInformation.LoginRewardList, ConfigXml.Load("Config/LoginReward"), "Day");
    }
}
