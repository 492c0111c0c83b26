/*
 * Builds a bullet that flies right, optionally angled up or down, and damages layer-12 colliders.
 * The spawner sets ID, which runs Init to load data, scale Force and play the _01 clip. It also
 * sets Euler, state, FireUp/FireDown, RandomSpeed and crazy mode through the setters. FixedUpdate
 * moves the bullet on each unpaused physics step according to state and IsCrazy, and removes it
 * once it leaves the bounds. OnTriggerEnter stops the bullet, plays the _02 clip and a hit sound,
 * and applies Force.
 */
using UnityEngine;

public class Weapon_H_ShooterBullet : MonoBehaviour {
	
	/// <summary>
	/// Angle in degrees used by the angled states. It is converted to radians on every step.
	/// </summary>
	private int Euler;
	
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
	
	private float FireUp;
	private float FireDown;
	
	private bool IsCrazy;
	
	public GameObject SoundManager;
	
	void Start()
	{
		SoundManager = GameObject.Find("SoundManager");
	}
	
	/// <summary>
	/// 0 flies straight, 1 climbs and 2 descends; any other value leaves the position unchanged.
	/// </summary>
	private int state;
	
	private float RandomSpeed;
	
	void FixedUpdate()
	{
		if(GameData._PlayerPause){
			return;
		}
		
		float v_MoveUpSpeed = 0;
		
		float radians = Euler/180f*Mathf.PI;
	
		// Rise per step for the normal angled paths, with the forward speed kept fixed: speed 0.1
		// at 30 degrees gives about 0.0577 up per step.
		v_MoveUpSpeed = MoveForwardSpeed * Mathf.Tan(radians);
		
		if(IsCrazy){
			// Crazy mode splits one step of MoveForwardSpeed length between the two axes instead.
			// At 30 degrees and 0.1 that is about 0.0866 right and 0.05 up or down. RandomSpeed is
			// added only in the straight state.
			float stepX = Mathf.Abs(MoveForwardSpeed * Mathf.Cos(radians));
			float stepY = Mathf.Abs(MoveForwardSpeed * Mathf.Sin(radians));
			
			switch(state){
			case 0:
				transform.position += Vector3.right * (MoveForwardSpeed+RandomSpeed);
				break;
			case 1:
				transform.position += Vector3.up * stepY;
				transform.position += Vector3.right * stepX;
				break;
			case 2:
				transform.position += Vector3.down * stepY;
				transform.position += Vector3.right * stepX;
				break;
			}

			// Crazy bullets may leave vertically, so they are also removed once y goes outside -10
			// to 10.
			if(transform.position.x  > 10 || 
				transform.position.y > 10 ||
				transform.position.y < -10){
				Destroy(gameObject);
			}
			
		}else{		
			switch(state){
			case 0:
				transform.position += Vector3.right * (MoveForwardSpeed+RandomSpeed);
				break;
			case 1:
				transform.position += Vector3.up * v_MoveUpSpeed;
				transform.position += Vector3.right * (MoveForwardSpeed+RandomSpeed);
				// When the climb reaches FireUp, the bullet is turned level and switched to state
				// 0, so it continues straight at that height. State 2 mirrors this with FireDown.
				if(transform.position.y>=FireUp && !IsCrazy){
					FireUpDo();
				}
				break;
			case 2:
				transform.position += Vector3.down * v_MoveUpSpeed;
				transform.position += Vector3.right * (MoveForwardSpeed+RandomSpeed);
				if(transform.position.y<=FireDown && !IsCrazy){
					FireDownDo();
				}
				break;
			}
		}
		
		// Applies in both modes. A bullet that has stopped at x 10 or less is not removed here.
		if(transform.position.x >10){
			Destroy(gameObject);
		}
	}
	
	void FireUpDo()
	{
		transform.rotation = Quaternion.Euler(0,0,0);
		SetState(0);
	}
	
	void FireDownDo()
	{
		transform.rotation = Quaternion.Euler(0,0,0);
		SetState(0);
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
		if(other.gameObject.layer == 12){
			// Crazy bullets hit any layer-12 collider; normal bullets hit only those whose
			// SpriteInfo Row equals Row.
			if(IsCrazy){
				// Only MoveForwardSpeed is zeroed and RandomSpeed keeps its value. So normal
				// states 0 to 2 and crazy state 0 still move right by RandomSpeed each step.
				MoveForwardSpeed = 0;
				animation.Play(PrefabName+"_02");
				SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Hit);
				other.gameObject.GetComponent<Health>().DoDamage(Force);
			}else if(other.gameObject.GetComponent<SpriteInfo>().Row == Row){
				MoveForwardSpeed = 0;
				animation.Play(PrefabName+"_02");
				SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Hit);
				other.gameObject.GetComponent<Health>().DoDamage(Force);
			}
		}
	}

	void DestroyWeapon()
	{
		Destroy(gameObject);
	}
	
	public void SetState(int newState)
	{
		state = newState;
	}
	
	public void SetEuler(int angle)
	{
		Euler = angle;
	}
	
	public void SetFireUp(float up)
	{
		FireUp = up;
	}
	
	public void SetFireDown(float down)
	{
		FireDown = down;
	}
	
	public void SetCrazy(bool crazy)
	{
		IsCrazy = crazy;
	}
	
}
