/*
 * Builds a damage zone that does not move, lasts CrazyTime seconds and hurts every layer-12
 * collider it touches, whatever its Row. Start stamps BeginTime, SetCrazyTime supplies the
 * lifetime, and FixedUpdate removes the object once the elapsed time exceeds it. Setting ID runs
 * Init, which loads weapon data, scales Force and starts the animation named PrefabName. Damage is
 * dealt when a collider enters and again on every stay callback.
 */
using UnityEngine;

public class Weapon_Gas_Z : MonoBehaviour {
	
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
	
	private int Fire_State;
	
	float TargetX;
	float TargetY;
	float TargetZ;
	
	float BeginTime;
	float CrazyTime;

	void Start()
	{
		BeginTime = Time.time;
	}
	
	void Init()
	{
		foreach(var weaponData in GlobalData.gFighterWeaponData){
			if(weaponData.ID == ID){
				Name = weaponData.Name;
				PrefabName = weaponData.PrefabName;
				
				// Truncated to int after scaling: table Force 10 with strength 1.5 gives 15.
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
		
		// Plays the clip named exactly PrefabName, so it must come after PrefabName is loaded
		// above, and it relies on an Animation component on the object.
		animation.Play(PrefabName);
		
		if(null != _EnemyManager){
			_EnemyRowManager = _EnemyManager.GetComponent<EnemyController>().RowManager;
		}
		
		var EnemiesByTag = GameObject.FindGameObjectsWithTag("EnemyRow_"+Row);
		
		HasInit = true;
	}
	
	void FixedUpdate()
	{
		if(GameData._PlayerPause){
			return;
		}
		
		// If SetCrazyTime is never called, CrazyTime stays 0 and the first unpaused step after any
		// time has passed removes the zone. With CrazyTime 3 the zone stays for just over 3
		// seconds after Start.
		if(Time.time - BeginTime > CrazyTime){
			DestroyWeapon();
		}
	}
	
	void OnTriggerEnter(Collider other){
			
		if(other.gameObject.layer == 12){
				other.gameObject.GetComponent<Health>().DoDamage(Force);
				
		}	
	}
	
	void OnTriggerStay(Collider other){
		// Runs for each overlapping collider on every physics step while that collider stays
		// inside, so total damage grows with the time spent in the zone, on top of the hit on
		// entry.
		if(other.gameObject.layer == 12){
			other.gameObject.GetComponent<Health>().DoDamage(Force);
		}
	}
	
	void DestroyWeapon()
	{
		// Cancels any pending Invoke calls on this component before the object goes away.
		CancelInvoke();
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Accepts a row and a column but does nothing with them.
	/// </summary>
	public void SetPostion(int row,int col){
		
	}
	
	public void SetCrazyTime(float crazyTime){
		CrazyTime = crazyTime;
	}
}
