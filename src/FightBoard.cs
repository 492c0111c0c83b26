using UnityEngine;

/// <summary>
/// Empty board component with no behaviour.
/// </summary>
public class FightBoard : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }
}
