/*
 * CURRENTSECLECT names what the player has selected, as held in UIManager.m_SeclectType.
 * UIClient's Awake creates the UIManager singleton before the scene's Start calls. Its Start hides
 * the bottom, top, ground and left panels, along with the pause, result and plant selection
 * boards.
 */
using UnityEngine;

public enum CURRENTSECLECT
{
        CURRENTSECLECT_NONE,CURRENTSECLECT_PLANT,CURRENTSECLECT_SHOVEL,CURRENTSECLECT_SKILL
}
public class UIClient : MonoBehaviour
{

    public bool m_ForbidSendRay = true;
    void Awake()
    {
        UIManager.getInstance();
    }

    // Use this for initialization
    void Start()
    {
        F_BottonManager.getInstance().Show(false);
        F_UpManager.getInstance().Show(false);
        F_GroudManger.getInstance().Show(false);
        F_LeftManager.getInstance().Show(false);
        PauseManager.getInstance().Show(false);
        ResultManager.getInstance().m_Board.gameObject.SetActive(false);

        SeclectPlantManager.getInstance().Show(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
