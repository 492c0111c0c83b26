/*
 * A crazy-mode bomb that replays its animation every fixed tick and deals 99999 damage to each
 * layer-12 object in its Row whose EnemyType is not "No".
 */
using UnityEngine;

public class F_Jelly_Crazy : MonoBehaviour 
{
	/// <summary>
	/// Set by the spawner; only targets with this SpriteInfo row are hit.
	/// </summary>
	public int Row ;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		animation.Play("Jelly_crazy2");
	}
	
	private void DestrySelf()
	{
		Destroy(gameObject);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 12 && Row==other.gameObject.GetComponent<SpriteInfo>().Row &&
			other.gameObject.GetComponent<SpriteInfo>().EnemyType!="No")
		{
			other.gameObject.GetComponent<Health>().DoDamage(99999);
		}
	}
}
