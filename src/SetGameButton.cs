/*
 * Plays the click sound and closes the settings board through SetGameManager, whatever this button
 * is named.
 */
using UnityEngine;

public class SetGameButton : MonoBehaviour {

    void Start()
    {

    }

    void Update()
    {

    }

    void OnClick()
    {

        SoundController soundManager = GameObject.Find("/SoundManager").GetComponent<SoundController>();
        soundManager.Play_A_Sound(SoundController.m_Click);

        SetGameManager.getInstance().Show(false);
    }
}
