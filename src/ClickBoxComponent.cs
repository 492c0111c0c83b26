using UnityEngine;

/// <summary>
/// A setting toggle of the pause and settings boards (music, sound, life bar, effects). Init shows
/// the saved setting; a click flips it, saves it and applies the music and sound ones.
/// </summary>
public class ClickBoxComponent : MonoBehaviour
{
    public enum CLICKBOX_TYPE
    {
        MUSIC,
        SOUND,
        LIFE,
        EFFECT,
    }
    // Which setting this box is; set on each box of the boards.
    public CLICKBOX_TYPE m_Type;
    // The tick, shown while the setting is on.
    public GameObject m_CheckObj;

    public void Init()
    {
        m_CheckObj.SetActive(GetValue() == 1);
    }

    public void OnClick()
    {
        int value = 1 - GetValue();
        PlayerData pd = PlayerData.getInstance();
        if (m_Type == CLICKBOX_TYPE.MUSIC)
            pd.m_MusicOpen = value;
        else if (m_Type == CLICKBOX_TYPE.SOUND)
            pd.m_SoundOpen = value;
        else if (m_Type == CLICKBOX_TYPE.LIFE)
            pd.m_LifeOpen = value;
        else
            pd.m_EffectOpen = value;
        pd.SaveSetup();

        SoundController soundmanager = GameObject.Find("SoundManager").GetComponent<SoundController>();
        if (m_Type == CLICKBOX_TYPE.MUSIC)
        {
            if (value == 1)
                soundmanager.Enable_Music();
            else
                soundmanager.Disable_Music();
        }
        else if (m_Type == CLICKBOX_TYPE.SOUND)
        {
            if (value == 1)
                soundmanager.Enable_Sound();
            else
                soundmanager.Disable_Sound();
        }
        Init();
    }

    // 1 = on, 0 = off, as PlayerData keeps it.
    int GetValue()
    {
        PlayerData pd = PlayerData.getInstance();
        if (m_Type == CLICKBOX_TYPE.MUSIC)
            return pd.m_MusicOpen;
        if (m_Type == CLICKBOX_TYPE.SOUND)
            return pd.m_SoundOpen;
        if (m_Type == CLICKBOX_TYPE.LIFE)
            return pd.m_LifeOpen;
        return pd.m_EffectOpen;
    }
}
