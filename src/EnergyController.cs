using UnityEngine;
using System.Collections.Generic;

public class EnergyController : MonoBehaviour {

	/// <summary>
	/// Shared list of the sunlight-producing objects in the level.
	/// </summary>
	public List<GameObject> SunLightersList = new List<GameObject>();
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
