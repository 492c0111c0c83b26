/*
 * Builds a knife that flies out and comes back along one axis, damaging every layer-12 collider it
 * touches. The spawner calls SetMelon to fix the owner and launch point, SetStartEndPoint for the
 * turn and removal points, and SetState to pick a path. It also sets ID, so Init loads data,
 * scales Force, plays the _01 clip and counts the enemies tagged for Row. FixedUpdate moves the
 * knife while the game is unpaused. OnTriggerEnter applies Force and counts outbound hits, which
 * state 0 uses to decide when to turn.
 */
using UnityEngine;

public class Weapon_MelonKnife : MonoBehaviour {
	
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
	
	/// <summary>
	/// False while travelling out, true while coming back; each path sets it at BackPoint.
	/// </summary>
	private bool Back;

	private Vector3 BackPoint;//回头点
	private Vector3 DestryPoint;//销毁点
	
	/// <summary>
	/// Number of objects tagged for this Row when Init ran; enemies that appear later are not
	/// counted.
	/// </summary>
	private int EnemyCount;
	/// <summary>
	/// Counts only hits made on the way out.
	/// </summary>
	private int HitEnemyCount;
	
	private GameObject FatherMelon;
	
	private Vector3 SendPosition;//发射点，如果飞回来与发射点重合则回收
	
	public GameObject SoundManager;
	
	void Start()
	{
		SoundManager = GameObject.Find("SoundManager");
	}
	
	public void SetMelon(GameObject Melon)
	{
		FatherMelon = Melon;
		// The position is copied at call time, so the return point does not follow the owner if
		// the owner moves later.
		SendPosition = FatherMelon.transform.position;
	}
	
	public void SetStartEndPoint(Vector3 backPoint,Vector3 destroyPoint){
		BackPoint = backPoint;
		DestryPoint = destroyPoint;
	}
	
	void Init()
	{
		foreach(var weaponData in GlobalData.gFighterWeaponData){
			if(weaponData.ID == ID){
				Name = weaponData.Name;
				PrefabName = weaponData.PrefabName;
				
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
		
		// Counted once here, so state 0 compares outbound hits against the row as it was at
		// launch.
		EnemyCount = GameObject.FindGameObjectsWithTag("EnemyRow_"+Row).Length;
		
		HasInit = true;
	}
		
	/// <summary>
	/// 0 is the throw to the right that comes back to the owner; 1 to 4 go right, down, left and up
	/// first, then reverse at BackPoint.
	/// </summary>
	private int state;
	
	public void SetState(int newState)
	{
		state = newState;
	}
	
	void FixedUpdate()
	{
		if(GameData._PlayerPause){
			return;
		}
		
		switch(state){
			case 0:
				if(!Back){
					transform.position+=Vector3.right * MoveForwardSpeed;
				}else{
					transform.position-=Vector3.right * MoveForwardSpeed;
				}
				
				// Turns back after hitting every enemy in the row, after 3 hits, or past
				// BackPoint. With no enemies in the row, 0 >= 0 holds at once, so the knife comes
				// straight back.
				if(HitEnemyCount >= EnemyCount || HitEnemyCount == 3 || transform.position.x>BackPoint.x){
					Back = true;
					// On the return trip hits are not counted, so this stays 0 and Back is only
					// ever set true again.
					HitEnemyCount = 0;
				}
				
				// Crossing back behind the launch x ends the throw: the owner is told through
				// RecoveryKnife if it still exists, and the knife is removed. With launch x 0 and
				// speed 0.2, a knife that turns at x 2 is back after about 10 return steps.
				if(transform.position.x < SendPosition.x){
					if(null != FatherMelon){
						FatherMelon.GetComponent<F_Melon_Controller>().RecoveryKnife();
					}
					Destroy(gameObject);
				}
				break;
			case 1:
				if(!Back){
					transform.position+=Vector3.right * MoveForwardSpeed;
				}else{
					transform.position-=Vector3.right * MoveForwardSpeed;
				}
				
				// The start must lie before BackPoint on this axis. A knife placed more than one
				// step past it flips Back on every step and jitters in place instead of coming
				// back.
				if(transform.position.x>BackPoint.x){
					Back = !Back;
				}
				
				// Removal needs DestryPoint behind the start on the return side. States 2 to 4
				// apply the same checks on their own axis, with the comparisons mirrored.
				if(transform.position.x < DestryPoint.x){
					Destroy(gameObject);
				}
				break;
			case 2:
				if(!Back){
					transform.position+=Vector3.down * MoveForwardSpeed;
				}else{
					transform.position-=Vector3.down * MoveForwardSpeed;
				}
				
				if(transform.position.y<BackPoint.y){
					Back = !Back;
				}
				
				if(transform.position.y>DestryPoint.y){
					Destroy(gameObject);
				}
				break;
			case 3:
				if(!Back){
					transform.position+=Vector3.left * MoveForwardSpeed;
				}else{
					transform.position-=Vector3.left * MoveForwardSpeed;
				}
				
				if(transform.position.x<BackPoint.x){
					Back = !Back;
				}
				
				if(transform.position.x > DestryPoint.x){
					Destroy(gameObject);
				}
				break;
			case 4:
				if(!Back){
					transform.position+=Vector3.up * MoveForwardSpeed;
				}else{
					transform.position-=Vector3.up * MoveForwardSpeed;
				}
				
				if(transform.position.y>BackPoint.y){
					Back = !Back;
				}
				
				if(transform.position.y < DestryPoint.y){
					Destroy(gameObject);
				}
				break;
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.layer == 12){
			
			SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Hit);
			
			other.gameObject.GetComponent<Health>().DoDamage(Force);
			
			// Hits on the way back still deal damage but do not count toward the turn.
			if(!Back){
				HitEnemyCount+=1;
			}
		}
	}
	
	void DestroyWeapon()
	{
		Destroy(gameObject);
	}

}
