using UnityEngine;

public class NetErrorButton : MonoBehaviour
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
        // Closing the popup also unlocks the map.
        NetErrorManager.getInstance().Show(false);
    }
}
