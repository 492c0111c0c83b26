using UnityEngine;

public class PlantZController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Row 2, column 3 gives 203. Values stay distinct while Col is below 100.
	/// </summary>
	public static int GetRowZPos(int Row, int Col)
	{
		return Row * 100 + Col;
	}
}
