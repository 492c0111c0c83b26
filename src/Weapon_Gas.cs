/*
 * Builds a short-lived hit box that slides right along the x axis and damages colliders on layer
 * 12 that share its Row. Setting ID runs Init, which copies the matching entry from
 * GlobalData.gFighterWeaponData, scales Force by the player's attack strength and caches the enemy
 * row managers. Start separately records the spawn x, which sets the travel limit. FixedUpdate
 * moves the object while the game is unpaused and removes it after 1.5 units, and OnTriggerEnter
 * plays a hit sound and applies Force.
 */
using UnityEngine;

public class Weapon_Gas : MonoBehaviour {
	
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
		// Every assignment reruns Init, so the weapon data and Force are reloaded from the table
		// each time.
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
	
	private int EnemyCounter = 1;
	
	public GameObject CrazyTarget;//交配用物体
	
	private float RandomSpeed;
	
	private float StartX;
	
	public GameObject SoundManager;

	
	void Start()
	{
		// Captured once before the first FixedUpdate, so the 1.5-unit range is measured from here
		// and not from the shooter.
		StartX = transform.position.x;
		SoundManager = GameObject.Find("SoundManager");
	}
	
	void Init()
	{
		// Scans the whole table without stopping: with duplicate IDs the last match wins, and with
		// no match every field keeps its current value.
		foreach(var weaponData in GlobalData.gFighterWeaponData){
			if(weaponData.ID == ID){
				Name = weaponData.Name;
				PrefabName = weaponData.PrefabName;
				
				// The product is truncated to int: table Force 7 with strength 1.3 gives 9.1,
				// stored as 9.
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
		
		transform.position += Vector3.right * MoveForwardSpeed;
		// The test is strictly greater than. At MoveForwardSpeed 0.1 the object reaches 1.5 after
		// 15 steps and is removed on about the 16th, float rounding aside.
		if(transform.position.x - StartX > 1.5f){
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other){
		// Each entering collider is damaged once per entry, and the object keeps moving, so it can
		// hit several enemies in the row.
		if(other.gameObject.layer == 12 && other.gameObject.GetComponent<SpriteInfo>().Row == Row){
			
			SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Hit);
			
			other.gameObject.GetComponent<Health>().DoDamage(Force);
		}
	}
	
	void DestroyWeapon()
	{
		Destroy(gameObject);
	}

}
