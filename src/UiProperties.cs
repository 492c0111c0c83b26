/*
 * Global settings and flags shared as static fields, with helpers to read a string table, persist
 * the forced XML update flag, and compare the saved and current version strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiProperties
{
	public static Dictionary<string, string> UiPropertieDict = new Dictionary<string, string>();

	public static bool OpenGuide = true;
	public static bool DebugMod = false;//调试模式。各种数值全开
    public static bool Off_lineMod = false;//离线模式。
    public static bool IsSmallPack = true;
    public static bool Need_Update_XML = true;
    public static bool Force_Write_XML = false;
    public static bool Force_Update_XML = true;

    public static string VersionString = "0.3.0.0042.0001";//框架.策划.所属（当前）策划案.（临时）策划案.BUG修改
    /// <summary>
    /// LogMananger.AddConsumeLog parses this as an int, so it must stay numeric.
    /// </summary>
    public static string ChannelNum="0";

    /// <summary>
    /// Total level count, used by PlayerData.GetProgress as the denominator of the percentage.
    /// </summary>
    public static int levelNum = 20;

    /// <summary>
    /// Returns an empty string for unknown keys instead of throwing.
    /// </summary>
    public static string GetDict(string Key)
    {
        if (UiPropertieDict.ContainsKey(Key))
        {
            return UiPropertieDict[Key];
        }
        return string.Empty;
    }

    public static void SaveForceUpdateXML()
    {
        if (Force_Update_XML)
        {
            PlayerPrefs.SetInt("Force_Update_XML", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Force_Update_XML", 0);
        }
    }

    public static bool LoadForceUpdateXML()
    {
        // Defaults to 1, so the flag is true until a 0 has been saved.
        int saved = PlayerPrefs.GetInt("Force_Update_XML", 1);
        if(saved == 0)
        {
            Force_Update_XML = false;
        }
        else
        {
            Force_Update_XML = true;
        }

        return Force_Update_XML;
    }

    /// <summary>
    /// Drops the dots and compares the joined digits as numbers, setting Force_Write_XML when the
    /// saved version is not newer. For example, a saved "0.3.0.0041.0001" becomes 030004100001,
    /// which is below the current value, so the flag is set.
    /// </summary>
    public static void CompareVersion()
    {
        string[] savedParts=PlayerData.getInstance().LoadVersion().Split('.');
        string savedDigits = string.Empty;
        foreach(string s in savedParts)
        {
            savedDigits += s;
        }

        string[] currentParts = VersionString.Split('.');
        string currentDigits = string.Empty;
        foreach (string s in currentParts)
        {
            currentDigits += s;
        }

        long currentVersion = long.Parse(currentDigits);
        long savedVersion = long.Parse(savedDigits);
        if(savedVersion <= currentVersion)
        {
            Force_Write_XML = true;
        }
        else
        {
            Force_Write_XML = false;
        }
    }
}

public class UiStyle
{
    public static Color MapLevelLockColor=new Color(0.47f,0.47f,0.47f);

    public static Color DepthColor = new Color(0.37f, 0.267f, 0.13f);

    public static float LampTime = 0.3f;

    public static float _TimeOneFold = 1.0f;


    public static float _TimeTwoFold = 2.0f;
}
