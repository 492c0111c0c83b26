using UnityEngine;

/// <summary>
/// Holds the depth assigned to this row by EnemyController.
/// </summary>
public class EnemyRowController : MonoBehaviour
{
	public float Z_Pos;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
