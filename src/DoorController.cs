using UnityEngine;

/// <summary>
/// Goal at the end of the lanes: each attacker reaching it is counted and removed.
/// </summary>
public class DoorController : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
	    
	}
	
	// Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == 12)
        {
            GameData.EnemyWinCount++;
            Destroy(other.gameObject);
        }
    }
}
