/*
 * Plays an opening story sequence: the "Story" text fades in, holds, and fades out, then a cartoon
 * object is shown and a skip button appears. Update drives the text alpha through three phases,
 * tracked by _fadehalf, _fadeHode and _fadeOk, which share the currentTime counter. Start
 * schedules the cartoon and the skip button with Invoke, using the same timing fields. A saved
 * flag makes the skip button wait for the whole cartoon only on the first launch.
 */
using UnityEngine;

public class BeginAnimation : MonoBehaviour {
    public tk2dTextMesh m_StoryText;
    public GameObject m_CartoonObj;

    public GameObject m_StoryObj;

    public GameObject m_SkipButton;

    bool _fadehalf;
    bool _fadeOk;
    bool _fadeHode;
    bool _firstRun;

    float currentTime;
    /// <summary>
    /// Phase lengths in seconds: fade-in, a hold until 7 s from the start (1.5 + 5.5), then
    /// fade-out. Their sum, 8.5 s, is when the cartoon is shown.
    /// </summary>
    float _startTime = 1.5f;
    float _textTime = 5.5f;
    float _endTime = 1.5f;


    float _CartoonTime = 15;
	// Use this for initialization
    void Awake() {
        // Awake runs before Start, so these builders run before Start reads the "Story" entry from
        // UiProperties.UiPropertieDict.
        BuildUiProperties.getInstance().GetUiProperties();
        BuildGambleConfigurations.getInstance().GetGambleConfigurations();
    }

	void Start () {
        m_StoryText.text = UiProperties.UiPropertieDict["Story"];
        if (null != m_CartoonObj)
        {
            Invoke("PlayCartoon", _startTime + _textTime + _endTime);
        }
       
        
        PlayerData.getInstance().LoadSkipCarton();
        // A value of 0 means the cartoon has not been seen. It is set to 1 and saved at once, so
        // only the first launch waits 8.5 + 15 = 23.5 s for the skip button, and later launches
        // show it immediately.
        if (PlayerData.getInstance().m_SkipCarton == 0)
        {
            PlayerData.getInstance().m_SkipCarton = 1;
            PlayerData.getInstance().SaveSkipCarton();
            _firstRun = true;
            Invoke("OpenSkipButton", _startTime + _textTime + _endTime + _CartoonTime);
        }
        else
        {
            OpenSkipButton();
        }
	}

    void PlayCartoon()
    {
        m_CartoonObj.SetActive(true);

        // Showing the cartoon also shows the skip button, except on the first run, which waits
        // for the cartoon's 15 s.
        if (null != m_CartoonObj && !_firstRun)
        {
           OpenSkipButton();
        }
    }

    void OpenSkipButton()
    {
        m_SkipButton.SetActive(true);  
    }
	
	// Update is called once per frame
	void Update () {
        if (_fadeOk)
            return;
        if (!_fadehalf)
        {
            currentTime += Time.deltaTime;
            m_StoryText.color = new Color(m_StoryText.color.r, m_StoryText.color.g, m_StoryText.color.b, LerpTools.LerpSalce(0, 1, _startTime, currentTime));
            // Fade-in ends only when the alpha equals exactly 1. currentTime is not reset here, so
            // the hold below is measured from the start of the sequence.
            if (m_StoryText.color.a == 1)
            {
                _fadehalf = true;
            }
        }
        else
        {
            currentTime += Time.deltaTime;
            if (!_fadeHode)
            {
                // The hold ends once currentTime passes 7 s in total. currentTime is then reset so
                // the fade-out runs from 1 to 0 over _endTime.
                if (currentTime > _textTime+_startTime)
                {
                    _fadeHode = true;
                    currentTime = 0;
                }
                else
                {
                    return;
                }
            }
            m_StoryText.color = new Color(m_StoryText.color.r, m_StoryText.color.g, m_StoryText.color.b, LerpTools.LerpSalce(1, 0, _endTime, currentTime));
            if (m_StoryText.color.a == 0)
            {
                _fadeOk = true;
            }
        }
    }
}
