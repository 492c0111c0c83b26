/*
 * Describes a placed unit or enemy and routes calls to its behaviour script by the name in
 * SpriteControllerName. Assigning ID runs StartScipt, which, for a positive ID, enables the
 * matching component among four named controller types. Damage forwards to the same component; any
 * other name or an ID of zero or less does nothing.
 */
using UnityEngine;


public class SpriteInfo : MonoBehaviour {

	#region Field
	public SPRITE_INFO SpriteType;
	public string SpriteControllerName = string.Empty;
	public string PrefabName = string.Empty;
	public string PlantType = string.Empty;
	public string EnemyType = string.Empty;
	
	private int _ID;
	public int ID {
		get {
			return this._ID;
		}
		// Every assignment, even of the same value, re-runs StartScipt, so SpriteControllerName
		// has to be set before ID for a script to be enabled.
		set {
			_ID = value;
			StartScipt();
		}
	}

	public int Row;
	public int Col;
	public float MoveSpeed;

	public GameObject WeaponPrefab;
	public Transform FirePoint;
	public float CrazyTime;

	public ARTOR_STATUS Artor_Status;
	public int OrderInLayer;
	public bool ShowIdleMode;

	public GameObject GroundClipObj;

	public int Golds;
	public int BeanCount;


	#endregion






	#region UnityCallback
	#endregion


	public void TrainningCrazy()//转indle状态时引导layer层次变化了
	{
		// Only fighter units respond; any other controller name ignores the call.
		if(this.SpriteControllerName == "FighterBase")
		{
			this.gameObject.GetComponent<FighterBase>().TrainningCrazy();
		}
	}

	public void StartScipt()
	{
		if(_ID > 0)
		{
			if(this.SpriteControllerName == "FighterBase")
			{
				this.gameObject.GetComponent<FighterBase>().enabled = true;
			}
			else if(this.SpriteControllerName == "PlantBase")
			{
				this.gameObject.GetComponent<PlantBase>().enabled = true;
			}
			else if(this.SpriteControllerName == "EnemyBase")
			{
				this.gameObject.GetComponent<EnemyBase>().enabled = true;
			}
			else if(this.SpriteControllerName == "F_Carrot_Controller")
			{
				this.gameObject.GetComponent<F_Carrot_Controller>().enabled = true;
			}
		}
	}
	public void Damage(int force)
	{
		if(_ID > 0)
		{
			if(this.SpriteControllerName == "FighterBase")
			{
				this.gameObject.GetComponent<FighterBase>().Damage(force);
			}
			else if(this.SpriteControllerName == "PlantBase")
			{
				this.gameObject.GetComponent<PlantBase>().Damage(force);
			}
			else if(this.SpriteControllerName == "EnemyBase")
			{
				// EnemyBase.Damage takes no argument, so the force is dropped for enemies.
				this.gameObject.GetComponent<EnemyBase>().Damage();
			}
			else if(this.SpriteControllerName == "F_Carrot_Controller")
			{
				this.gameObject.GetComponent<F_Carrot_Controller>().Damage(force);
			}
		}
	}

	void OnDestroy()
	{
	}
}
