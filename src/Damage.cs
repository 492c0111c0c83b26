using UnityEngine;

/// <summary>
/// A hit on the unit: hands it to SpriteInfo.Damage, which passes it on to the unit's controller.
/// </summary>
public class Damage : MonoBehaviour {

	public void DoDamage(int force)
	{
		gameObject.GetComponent<SpriteInfo>().Damage(force);
	}
}
