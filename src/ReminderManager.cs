/*
 * A lazily created singleton between the help board and its callers. Creating it also loads help
 * configurations and plant data, so HelpData and plant open state are ready before the board's
 * Init reads them. Show(true) builds the lists and opens the board with all three sections hidden.
 * OpenReminderByType then shows one section at a time. SetMonsterData and SetPlantData pass item
 * clicks on to the board's detail panels.
 */
using UnityEngine;

public class ReminderManager
{
    private static ReminderManager _manager;
    public ReminderBoard m_board;

    private ReminderManager()
    {

    }

    public static ReminderManager getInstance()
    {
        if (_manager == null)
        {
            _manager = new ReminderManager();

			// Runs only once, when the instance is first created, not on later getInstance calls.
			BuildHelpConfigurations.getInstance().GetHelpConfigurations();
            PlayerData.getInstance().LoadPlant();
        }
        return _manager;
    }

    public void Show(bool show)
    {
        if (m_board == null)
        {
            Debug.Log("ReminderBoard = null");
            return;
        }

        m_board.gameObject.SetActive(show);
        if(show)
        {
            // Init returns early after the first build, so reopening the board keeps the existing
            // rows.
            m_board.Init();

            // The board opens with none of the three sections visible until a section button is
            // pressed.
            m_board.m_HelpPartObj.SetActive(false);
            m_board.m_MonsterPartObj.SetActive(false);
            m_board.m_ProtecterPartObj.SetActive(false);
        }


        // The map stays locked while the help board is open and unlocks when it closes.
        UIManager.getInstance().m_LockMap = show;
    }

    public void OpenReminderByType(REMINDER_TYPE type)
    {
        if (m_board == null)
        {
            Debug.Log("ReminderBoard == null");
            return;
        }

        // Hiding all three first means switching sections never leaves two open. A type not in the
        // switch leaves all three hidden.
        m_board.m_HelpPartObj.SetActive(false);
        m_board.m_MonsterPartObj.SetActive(false);
        m_board.m_ProtecterPartObj.SetActive(false);
        
        switch (type)
        {
            case REMINDER_TYPE.REMINDER_TYPE_HELP:

                m_board.m_HelpPartObj.SetActive(true);

                break;

            case REMINDER_TYPE.REMINDER_TYPE_MONSTER:

                m_board.m_MonsterPartObj.SetActive(true);

                break;

            case REMINDER_TYPE.REMINDER_TYPE_REMINDER_PROTECTER:

                m_board.m_ProtecterPartObj.SetActive(true);

                break;
        }
    }

    public void SetMonsterData(MonsterHelpData monster)
    {
        m_board.SetMonsterHelpData(monster);
    }

    public void SetPlantData(PlantHelpData plant)
    {
        m_board.SetPlantHelpData(plant);
    }
}
