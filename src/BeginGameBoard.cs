/*
 * Sets up the title screen. On Start it registers itself with BeginGameManager, applies the saved
 * music and sound switches, and plays the cover intro. A small pack just shows the static cover
 * image and buttons. Otherwise, in the login state the logo and cover play their first animations
 * and switch to idle ones after 2.1 s and 7.5 s; from any other state they go straight to idle.
 * ShowEffect repeats this when BeginGameManager.show displays the board again.
 */
using UnityEngine;

public class BeginGameBoard : MonoBehaviour {
    public GameObject m_Logo;

    public GameObject m_Cover;

    public GameObject m_BeginButton;

    public GameObject m_ButtonBoard;

    public GameObject m_CoverImg;


    SoundController soundmanager;
	// Use this for initialization
	void Start () {
        // BeginGameManager.show reaches this board only through this field, so it must be set
        // before show is called.
        BeginGameManager.getInstance().m_Board = this;

        soundmanager = GameObject.Find("SoundManager").GetComponent<SoundController>();
        PlayerData.getInstance().LoadSetup();

        // A saved value of 1 means on, and any other value turns the channel off.
        if (PlayerData.getInstance().m_MusicOpen == 1)
            soundmanager.Enable_Music();
        else
            soundmanager.Disable_Music();

        if (PlayerData.getInstance().m_SoundOpen == 1)
            soundmanager.Enable_Sound();
        else
            soundmanager.Disable_Sound();
        laterPlay();
	}

    void laterPlay()
    {
        soundmanager.Loop_Music(SoundController.m_Cover);
        if (UiProperties.IsSmallPack)
        {
            m_CoverImg.SetActive(true);
            m_ButtonBoard.SetActive(true);
        }
        else
        {
            if (UIManager.getInstance().m_CurrentUiState == GameUiState.GameUiState_Login)
            {
                m_Logo.animation.Play("Logo_Jump");
                m_Cover.animation.Play("Animation_01");

                Invoke("_PlayLogoAnimation2", 2.1f);
                Invoke("_PlayCoverAnimation2", 7.5f);
            }
            else
            {
                _PlayLogoAnimation2();
                _PlayCoverAnimation2();
            }
        }
    }

    public void ShowEffect() {
        
        soundmanager.Loop_Music(SoundController.m_Cover);
        if (UiProperties.IsSmallPack)
        {
            m_CoverImg.SetActive(true);
            m_ButtonBoard.SetActive(true);
        }
        else
        {
            if (UIManager.getInstance().m_CurrentUiState == GameUiState.GameUiState_Login)
            {
                m_Logo.animation.Play("Logo_Jump");
                m_Cover.animation.Play("Animation_01");

                Invoke("_PlayLogoAnimation2", 2.1f);
                Invoke("_PlayCoverAnimation2", 7.5f);
            }
            else
            {
                // Coming back from another UI state locks the map before jumping straight to the
                // idle animations.
                UIManager.getInstance().m_LockMap = true;
                ReturnBeginGameBoard();


            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}    

    void ReturnBeginGameBoard() {
        _PlayLogoAnimation2();
        _PlayCoverAnimation2();
    }

    void _LockMap()
    {
        UIManager.getInstance().m_LockMap = true;
    }

    void _PlayLogoAnimation2()
    {
        m_Logo.animation.Play("Logo_Idel");
        m_ButtonBoard.SetActive(true);
    }

    void _PlayCoverAnimation2()
    {
        m_Cover.animation.Play("Animation_02");
    }
}
