using UnityEngine;
using System.Collections;

public class PlantRowController : MonoBehaviour {
	
	/// <summary>
	/// An untyped list. Nothing shown adds to it.
	/// </summary>
	public ArrayList PlantList = new ArrayList();
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
