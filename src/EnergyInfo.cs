/*
 * Holds two flags and a Transform reference for other scripts.
 */
using UnityEngine;

public class EnergyInfo : MonoBehaviour {

	public bool SnailGetFlag = false;
	
	public bool SunWait = false;
	
	public Transform SnailPoint;
}
