using UnityEngine;

/// <summary>
/// WeaponBase writes the target it picks into Target here.
/// </summary>
public class WeaponInfo : MonoBehaviour {

    //class which attack the zombie
	
	public string WeaponClassName = string.Empty;
	public string WeaponType = string.Empty;
	

    public int Row;
	public Transform Target;
	
}
