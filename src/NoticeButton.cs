using UnityEngine;

/// <summary>
/// Closes the notice popup.
/// </summary>
public class NoticeButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    void OnClick()
    {
        if (transform.name == "OKButton")
        {
            NoticeManager.getInstance().Show(false);
        }
    }
}
