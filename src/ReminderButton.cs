/*
 * Routes taps on the help board's buttons by this GameObject's name to ReminderManager: three
 * names open a section and one closes the board.
 */
using UnityEngine;

public class ReminderButton : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

    void OnClick()
    {
        // Only direct children of a GameObject named ReminderBoard react. For those, the click
        // sound plays even when the name matches no case.
        if (transform.parent.name == "ReminderBoard")
        {
            switch (transform.name)
            {
                case "IntoHelpButton":

                    ReminderManager.getInstance().OpenReminderByType(REMINDER_TYPE.REMINDER_TYPE_HELP);

                    break;

                case "IntoMonsterButton":

                    ReminderManager.getInstance().OpenReminderByType(REMINDER_TYPE.REMINDER_TYPE_MONSTER);                    

                    break;

                case "IntoProtecterButton":
                    
                    ReminderManager.getInstance().OpenReminderByType(REMINDER_TYPE.REMINDER_TYPE_REMINDER_PROTECTER);
					
                    break;
                case "CloseButton":

                    ReminderManager.getInstance().Show(false);

                    break;
            }

            GameObject.Find("/SoundManager").GetComponent<SoundController>().Play_A_Sound(SoundController.m_Click);
        }
    }

}
