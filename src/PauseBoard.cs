/*
 * The pause panel: Awake registers it with the PauseManager singleton, which calls Init each time
 * the panel is shown, so the four toggle buttons re-run their own Init and the tips label takes
 * the current level's star tips.
 */
using UnityEngine;

public class PauseBoard : MonoBehaviour
{
    public GameObject m_MusicButton;
    public GameObject m_SoundButton;
    public GameObject m_LefeButton;
    public GameObject m_EffectButton;
    public tk2dTextMesh m_StarTipsLabel;
    // Use this for initialization

    void Awake()
    {
        PauseManager.getInstance().m_board = this;
    }
    void Start ()
    {
   
    }

    public void Init()
    {
        m_MusicButton.GetComponent<ClickBoxComponent>().Init();
        m_SoundButton.GetComponent<ClickBoxComponent>().Init();
        m_LefeButton.GetComponent<ClickBoxComponent>().Init();
        m_EffectButton.GetComponent<ClickBoxComponent>().Init();
        m_StarTipsLabel.text = ReadyIntoLevelManager.getInstance().m_CurrentStarTips;
    }
	// Update is called once per frame
	void Update () {
	
	}
}
