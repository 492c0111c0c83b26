/*
 * Builds a fixed damage area that lasts BreakTime seconds from Start and hurts layer-12 colliders
 * in its own Row whose SpriteInfo EnemyType is not "Fly". Setting ID runs Init, which loads
 * BreakTime and the other weapon data and scales Force by the player's attack strength.
 * FixedUpdate only checks the lifetime, and the object does not move.
 */
using UnityEngine;

public class Weapon_Reibe : MonoBehaviour {
	
	public int _ID = 1;
	public string Name = string.Empty;
	public string PrefabName = string.Empty;
	public int Row;//角色的修改 第几排倍攻击
	public int Force;//角色的修改 攻击力
	public bool UseGravity; //是否有重力影响 角色的
	public float Mass;//质量 角色的
	public float Drag;//拖动力 角色的
	public float AnimSpeed;//角色的
	public string AfterHitPrefabName = string.Empty;
	public float BreakTime; //角色的
	public float MoveForwardSpeed; //角色
	public float MoveUpSpeed;//角色
	public bool SpecialSkill; //角色? s
	public float SpeedDown = 1.0f;//攻击速度降低 0-1
	public string SkillType = string.Empty;//角色
	public float MaxRange;//攻击范围 角色
	public float MoveSpeed = 100;//移动速度 角色
	
	public int ID
	{
		get{return _ID;}
		set
		{ 
			_ID = value;
			Init ();
		}
	}
	
	GameObject _GroundRow;//子弹所在的row
	GameObject _EnemyRow;//子弹方向的row
	
	public Transform Target;//开枪目标
	public Transform Fighter;//开枪角色
	
	private bool RunOnce = false;
	
	public GameObject _EnemyManager;//用于攻击力计算 
	public GameObject[] _EnemyRowManager;//同上
	
	private bool HasInit = false;
	
	public GameObject CrazyTarget;//交配用物体
	
	private int EnemyCounter = 1;
	
	private float RandomSpeed;
	
	/// <summary>
	/// Taken in Start, so the lifetime counts from the object's first frame and not from when ID
	/// was set.
	/// </summary>
	private float StartTime;

	void Start()
	{
		StartTime = Time.time;
	}
	
	void Init()
	{
		foreach(var weaponData in GlobalData.gFighterWeaponData){
			if(weaponData.ID == ID){
				Name = weaponData.Name;
				PrefabName = weaponData.PrefabName;
				
				// Truncated to int after scaling: table Force 9 with strength 1.2 gives 10.8,
				// stored as 10.
				Force = (int)(weaponData.Force * (float)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_ATTACK));
				
				UseGravity = weaponData.UseGravity;
				Mass = weaponData.Mass;
				Drag = weaponData.Drag;
				AnimSpeed = weaponData.AnimSpeed;
				AfterHitPrefabName = weaponData.AfterHitPrefabName;
				BreakTime = weaponData.BreakTime;
				MoveForwardSpeed = weaponData.MoveForwardSpeed;
				MoveUpSpeed = weaponData.MoveUpSpeed;
				SpecialSkill = weaponData.SpecialSkill;
				SkillType = weaponData.SkillType;
				MaxRange = weaponData.MaxRange;
			}
		}
		
		_EnemyManager = GameObject.Find("EnemyManager");
		
		if(null != _EnemyManager){
			_EnemyRowManager = _EnemyManager.GetComponent<EnemyController>().RowManager;
		}
		
		HasInit = true;
	}
	
	void FixedUpdate()
	{  
		if(GameData._PlayerPause){
			return;
		}
		
		// BreakTime comes from Init, so if ID is never set it stays 0 and the area is removed on
		// the first unpaused step. With BreakTime 0.5 the area lasts just over half a second.
		if(Time.time - StartTime > BreakTime ){
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other){
		// All three conditions must hold: layer 12, the same Row, and an EnemyType other than
		// "Fly". Each collider is damaged once per entry, and staying inside does no further
		// damage.
		if(other.gameObject.layer == 12 &&
			other.gameObject.GetComponent<SpriteInfo>().Row == Row && 
				other.gameObject.GetComponent<SpriteInfo>().EnemyType!="Fly"){
				
				other.gameObject.GetComponent<Health>().DoDamage(Force);
				
		}	
	}

	void DestroyWeapon()
	{
		Destroy(gameObject);
	}

}
