/*
 * Registers itself as the loading screen in Awake and, each frame, shows it while
 * Application.isLoadingLevel is true and hides it otherwise.
 */
using UnityEngine;

public class LoadingBoard : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        LoadingManager.getInstance().m_board = this;
	}
    void Start ()
    {
    }

	// Update is called once per frame
	void Update () {

        if (LoadingManager.getInstance().m_board==null)
        {
            return;
        }

        if (Application.isLoadingLevel)
        {
            LoadingManager.getInstance().Show(true);
        }
        else
        {
            LoadingManager.getInstance().Show(false);
        }

	}
}
