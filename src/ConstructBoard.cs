/*
 * Fills a board's title and tip labels with text looked up by key, and hides the board when
 * clicked.
 */
using UnityEngine;

public class ConstructBoard : MonoBehaviour 
{
    public tk2dTextMesh m_TittleLabel;
    public tk2dTextMesh m_TipsLabel;
    public string m_TittleKey;
    public string m_TipsKey;
    // Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    /// <summary>
    /// Both label fields must be assigned before this is called.
    /// </summary>
    public void Init(string TittleKey, string TipsKey)
    {
        m_TittleLabel.text = UiProperties.GetDict(TittleKey);
        m_TipsLabel.text = UiProperties.GetDict(TipsKey);
    }

    void OnClick()
    {
        this.gameObject.SetActive(false);
    }
}
