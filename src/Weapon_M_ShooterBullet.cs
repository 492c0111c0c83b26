/*
 * Builds a straight bullet that travels right in state 0 or left in state 1 and damages layer-12
 * colliders in its own Row. Setting ID runs Init, which loads weapon data, scales Force and plays
 * the _01 clip; the spawner supplies SetState and SetRandomSpeed. FixedUpdate moves the bullet on
 * each unpaused step and removes it past x 10 going right or past x -5 going left. A hit stops it,
 * plays the _02 clip and a sound, and applies Force.
 */
using UnityEngine;

public class Weapon_M_ShooterBullet : MonoBehaviour {
	
	public int _ID = 1;
	public string Name = string.Empty;
	public string PrefabName = string.Empty;
	public string AfterHitPrefabName = string.Empty;
	public int Row;//角色的修改 第几排倍攻击
	public int Force;//角色的修改 攻击力
	public bool UseGravity; //是否有重力影响 角色的
	public float Mass;//质量 角色的
	public float Drag;//拖动力 角色的
	public float AnimSpeed;//角色的
	public float BreakTime; //角色的
	public float MoveForwardSpeed; //角色
	public float MoveUpSpeed;//角色
	public bool SpecialSkill; //角色? s
	public string SkillType = string.Empty;//角色
	public float SpeedDown = 1.0f;//攻击速度降低 0-1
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
	public GameObject SoundManager;
	
	void Start()
	{
		SoundManager = GameObject.Find("SoundManager");
	}
	
	/// <summary>
	/// 0 moves right and 1 moves left. With any other value FixedUpdate neither moves nor removes
	/// the bullet.
	/// </summary>
	private int state;
	
	private float RandomSpeed;
	
	void FixedUpdate()
	{
		if(GameData._PlayerPause){
			return;
		}
		
		if(state == 0)
		{
			// Each step covers the forward speed plus this bullet's extra: 0.1 + 0.02 moves 0.12
			// units per step.
			transform.position += Vector3.right * (MoveForwardSpeed+RandomSpeed);
			if(transform.position.x > 10){
				Destroy(gameObject);
			}
		}else if(state == 1)
		{
			// Subtracts the same distance to travel left. The lower bound of -5 lets the bullet
			// cross further past the origin than a right-moving one does.
			transform.position -= Vector3.right * (MoveForwardSpeed+RandomSpeed);
			if(transform.position.x < -5){
				Destroy(gameObject);
			}
		}

	}
	
	public void SetRandomSpeed(float speed)
	{
		RandomSpeed = speed;
	}
	
	void Init()
	{
		foreach(var weaponData in GlobalData.gFighterWeaponData){
			if(weaponData.ID == ID){
				Name = weaponData.Name;
				PrefabName = weaponData.PrefabName;
				
				// Truncated to int after scaling: table Force 8 with strength 1.25 gives 10.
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
		
		animation.Play(PrefabName+"_01");
		
		if(null != _EnemyManager){
			_EnemyRowManager = _EnemyManager.GetComponent<EnemyController>().RowManager;
		}
		
		var EnemiesByTag = GameObject.FindGameObjectsWithTag("EnemyRow_"+Row);
		
		HasInit = true;
	}
	
	void OnTriggerEnter(Collider other){
		// Both conditions are needed: the collider must be on layer 12 and carry a SpriteInfo
		// whose Row equals this bullet's Row.
		if(other.gameObject.layer == 12 && other.gameObject.GetComponent<SpriteInfo>().Row == Row){
				MoveForwardSpeed = 0;
				// Both speeds are zeroed, so the bullet holds the spot where it hit while the _02
				// clip plays.
				RandomSpeed = 0;
				animation.Play(PrefabName+"_02");
				SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Hit);
				other.gameObject.GetComponent<Health>().DoDamage(Force);
		}
	}
	
	void DestroyWeapon()
	{
		Destroy(gameObject);
	}
	
	public void SetState(int newState)
	{
		if(newState == 1){
			// Turning 180 degrees about Y mirrors the object to face left. Setting state 0
			// afterwards does not turn it back.
			transform.rotation = Quaternion.Euler(0,180,0);
		}
		state = newState;
	}
	
	
}
