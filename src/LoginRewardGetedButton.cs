using UnityEngine;

public class LoginRewardGetedButton : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    void OnClick()
    {
        // Only the instance under the middle-center anchor releases the map lock.
        if (this.transform.parent.name == "Anchor (MiddleCenter)")
        {
            UIManager.getInstance().m_LockMap = false;
        }
        this.gameObject.SetActive(false);
    }
}
