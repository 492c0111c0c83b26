/*
 * Handles the begin and close buttons of the level-entry board, choosing the action by this
 * GameObject's own name and then playing a click sound.
 */
using UnityEngine;

public class ReadyIntoLevelButton : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    void OnClick()
    {
        // Only buttons whose direct parent is named ReadyIntoLevelBoard react. Anything else
        // returns before the click sound.
        if (transform.parent.name != "ReadyIntoLevelBoard")
        {
            return;
        }

        switch (transform.name)
        {
            case "BeginButton":

                ReadyIntoLevelManager.getInstance().BeginFightLevel();
                break;

            case "CloseButton":

                ReadyIntoLevelManager.getInstance().Show(false);
                break;

        }

        GameObject.Find("/SoundManager").GetComponent<SoundController>().Play_A_Sound(SoundController.m_Click);
    }

}
