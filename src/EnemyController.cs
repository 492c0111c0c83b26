/*
 * Lays out five enemy rows at fixed anchor points when the scene starts.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
	public GameObject [] RowManager;
	Vector3 [] EnemyAnchorPos;
	public float Z_Pos = -0.5f;
	
	// Use this for initialization
	void Start () 
	{
		EnemyAnchorPos = new Vector3[5];
		for(int i=0;i<5;i++)
		{
			// Row i sits at x 7, y 1 - 0.87i, z Z_Pos - 0.05i; row 2 gives (7, -0.74, -0.6).
			EnemyAnchorPos[i] = new Vector3(7 , 1, Z_Pos + (-0.05f) * i) + Vector3.down * 0.87f * i;
		}
		
		for(int i=0;i<5;i++)
		{
			RowManager[i].transform.position = EnemyAnchorPos[i];
			RowManager[i].GetComponent<EnemyRowController>().Z_Pos = RowManager[i].transform.position.z;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
