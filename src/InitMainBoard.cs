/*
 * Sets up the main map screen when its scene loads. Awake initialises game data and creates the UI
 * manager before any Start runs. Start hides the loading screen, unlocks scene buttons from
 * cleared levels, opens the map scene that holds the next level and starts its music after a
 * delay. It also resumes the guide, refreshes player data and schedules a log upload.
 */
using UnityEngine;

public class InitMainBoard : MonoBehaviour {
    public SenceButton m_sence1;
    public SenceButton m_sence2;
    public SenceButton m_sence3;

	// Use this for initialization
    void Awake()
    {
        Debug.Log("InitMainBoard Awake!!!!");
        GameManager.getInstance().GameDataInit();

        UIManager.getInstance();

    }
	void Start () 
	{
        
        Debug.Log("InitMainBoard Start!!!!");
        LoadingManager.getInstance().Show(false);

        UIManager.getInstance().m_CurrentUiState = GameUiState.GameUiState_MainBoard;
        SoundController soundManager = GameObject.Find("SoundManager").GetComponent<SoundController>();

        //解锁按钮缓存
        m_sence1.SetLock(false);
        m_sence2.SetLock(true);
        m_sence3.SetLock(true);

        // Scene 2 unlocks once level 201 is in m_CrossLevelDic and scene 3 once 301 is; scene 1 is
        // unlocked unconditionally.
        if (PlayerData.getInstance().m_CrossLevelDic.ContainsKey(201))
        {
            m_sence2.SetLock(false);
        }
        if (PlayerData.getInstance().m_CrossLevelDic.ContainsKey(301))
        {
            m_sence3.SetLock(false);
        }

        if (UIManager.getInstance().m_CurrentUiState != default(GameUiState))
        {
            // The hundreds part of the next level id picks the scene: 0 to 199 opens scene one,
            // and 205 gives 2 for scene two. A value of 401 gives 4, which matches no branch, so
            // no scene opens.
            int senceIndex = MapManager.getInstance().m_NextLevelID / 100;
            if (senceIndex <= 1)
            {
                 MapManager.getInstance().OpenMapSence(MAP_SENCE_TYPE.MAP_SENCE_TYPE_ONE);
                 // Invoke finds the method by its name string, so the name here must match
                 // invokeMusic1.
                 Invoke("invokeMusic1",0.5f);
            }
            else if (senceIndex == 2)
            {
                MapManager.getInstance().OpenMapSence(MAP_SENCE_TYPE.MAP_SENCE_TYPE_TWO);
                Invoke("invokeMusic1",0.5f);
            }
            else if (senceIndex == 3)
            {
                MapManager.getInstance().OpenMapSence(MAP_SENCE_TYPE.MAP_SENCE_TYPE_THREE);
                Invoke("invokeMusic1",0.5f);
            }


            if (PlayerData.getInstance().m_GuideID >= 11)
            {
                GuideManger.getInstance().ContinueGuide();
            }
        }

        PlayerData.getInstance().GetFreePlant();
        PlayerData.getInstance().ReFreshStar();
        GameObject.Find("M_UpBoard").GetComponent<M_UpBoard>().SetLevelupData();
    
        if (PlayerData.getInstance().m_GuideID >= 11)
        {
            GuideManger.getInstance().ContinueGuide();
        }

        Invoke("SendLog", 2f);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    private void invokeMusic1()
    {
        SoundController soundManager = GameObject.Find("SoundManager").GetComponent<SoundController>();
        soundManager.Loop_Music(SoundController.m_MapMusic1);
    }

    public void SendLog()
    {
        NetTool tool = new NetTool();
        // The log sender is passed as the TestConnection success callback, with null as the
        // failure callback.
        StartCoroutine(tool.TestConnection(LogMananger.getInstance().SendLog, null));
    }
}
