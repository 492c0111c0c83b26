/*
 * Start button of the plant selection board; only the object named BeginButton does more than play
 * a click. It hides the select sprite, closes the selection board, switches to the fight board,
 * initialises the top board and calls F_LeftManager.ContrlBanOp(true). After 3.5 seconds it lifts
 * that ban, clears the pause flag and calls GameData.StartWar. At guide step 21 or later, the
 * guide resumes 18 seconds after the click.
 */
using UnityEngine;

public class SeclectPlantButton : MonoBehaviour
{

    private GameObject movetool;

	// Use this for initialization
	void Start ()
	{
        // Found once in Start; OnClick uses it for the halo and the select sprite.
        movetool = GameObject.Find("UIClient/moveTools");
    }
	
	// Update is called once per frame
	void Update ()
	{

	}

    public void OnClick()
    {
        GameObject.Find("/SoundManager").GetComponent<SoundController>().Play_A_Sound(SoundController.m_Click);
        if (gameObject.transform.name == "BeginButton")
        {
            movetool.GetComponent<MoveTools>().SeclectHalo(movetool.transform);
            movetool.GetComponent<MoveTools>().SelectSprite.gameObject.SetActive(false);
            SeclectPlantManager.getInstance().Show(false);
            UIManager.getInstance().IntoFightBoard();
            F_UpManager.getInstance().m_board.Init();
            F_LeftManager.getInstance().ContrlBanOp(true);



            GameData._BeforeStartWar = true;
            GameObject.Find("SoundManager").GetComponent<SoundController>().Play_A_Sound(SoundController.m_ReadyGo);
            Invoke("doanything", 3.5f);



            if (PlayerData.getInstance().m_GuideID >= 21)
            {
                Invoke("OpenGuidePart4", 18.0f);
            }
        }
    }

    void doanything()
    {
        F_LeftManager.getInstance().ContrlBanOp(false);
        GameData._PlayerPause = false;
        GameData.StartWar();
    }
    void OpenGuidePart4()
    {
        GuideManger.getInstance().ContinueGuide();
    }
}
