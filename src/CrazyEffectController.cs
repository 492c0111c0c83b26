using UnityEngine;

/// <summary>
/// Effect object whose animation events relay back to the unit it was spawned for.
/// </summary>
public class CrazyEffectController : MonoBehaviour
{
    public GameObject Father;
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
    }

    void DoCrazy()
    {
        Father.GetComponent<CrazyController>().DoCrazy();
    }

    void FinishCrazy()
    {
        Father.GetComponent<CrazyController>().AfterCrazy();
        // Destroys itself after notifying Father, so Father must still exist.
        Destroy(gameObject);
    }
}
