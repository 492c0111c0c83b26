/*
 * Click handler for the result panel's buttons. It hides the panel, shows the loading screen,
 * resets Time.timeScale to 1, clears the map lock, saves player data and plays a click. It then
 * loads scene index 4 for ReBeginButton and 3 for any other name.
 */
using UnityEngine;

public class ResultButton : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

    // 下面几个是可能涉及用的多个按钮，或者是流程上，按钮没有必
    // 要写多份，如果是针对性，需要分开
    void OnClick()
    {
        ResultManager.getInstance().m_Board.gameObject.SetActive(false);
        LoadingManager.getInstance().Show(true);
        Time.timeScale = 1.0f;

        UIManager.getInstance().m_LockMap = false;

        PlayerData.getInstance().SaveData();
        GameObject.Find("/SoundManager").GetComponent<SoundController>().Play_A_Sound(SoundController.m_Click);        
        
        if(transform.name == "ReturnMapButton")
        {
            Application.LoadLevelAsync(3);
        }else if(transform.name == "ReBeginButton")
        {
            Application.LoadLevelAsync(4);
        }else
        {  
            Application.LoadLevelAsync(3);
        }
    }
}
