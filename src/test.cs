using UnityEngine;

/// <summary>
/// Holds one enemy reference set in the Inspector. Start and Update do nothing.
/// </summary>
public class test : MonoBehaviour
{	
	public GameObject enemy;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
