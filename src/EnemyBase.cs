/*
 * Drives one enemy as a state machine: after a short start delay it loads its stats from
 * GlobalData.gEnemyData, then each fixed step moves it left while walking, bites the plant it
 * touches while eating, and runs a handler for the current ENEMY_STATE. Assigning Enemy_State
 * always sets StatusChange, and most handlers do their one-time entry work only while that flag is
 * set and then clear it, so assigning even the same state again replays the entry. Trigger
 * contacts choose slows, red flashes, poisoning or eating, and global GameData flags force freeze,
 * poison or lethal damage. Timed effects end through Invoke callbacks, and AfterAfterDead pays out
 * rewards and destroys the object.
 */
using UnityEngine;

[RequireComponent(typeof(Health))]
[RequireComponent(typeof(SpriteInfo))]
[RequireComponent(typeof(Damage))]
public class EnemyBase:MonoBehaviour
{
	public int ID = 1;
	
	public string Name = string.Empty;
	public int Row;
	public int HP;
	public int Force;
	public string PrefabName  = string.Empty;
	public float MoveSpeed;
	public float EatSpeed;
	
	public int ParentID;
	public int ChildID;
	public int ToolID;
	public int GameMark;
	public int SkillCount;
	public int Skill01ID;
	public string Skill01Name = string.Empty;
	public int Skill02ID;
	public string Skill02Name = string.Empty;
	public int Skill03ID;
	public string Skill03Name = string.Empty;
	public string ShowName = string.Empty;
	public string Description = string.Empty;
	
	public GameObject _EnemyManager;
	public GameObject _EnemyRowController;
	public GameObject _GroundManager;
	public GameObject _GroundRowController;
	public GameObject _PlantManager;
	public GameObject _PlantRowController;
	public GameObject _FighterManager;
	public GameObject _FighterRowController;
	public GameObject _EngergyManager;
	public GameObject ShadowPrefab;
	public GameObject shadow;
	public string _tag = string.Empty;
	
	public enum ENEMY_STATE 
	{
		CREATE_INTO_SCENE,
		IDLE,
		WALK,
		DAMAGE,
		EAT,
		DIE01,
		DIE02,
		FREEZE,
		POISONING,
		GETSUNLIGHT,
		FLY,
		FIRE,
		PUT,
		ATTACK,
		DESTROY
	};
	
	/// <summary>
	/// Backing field; writing it directly bypasses the setter, so StatusChange and the history
	/// fields are not updated.
	/// </summary>
	public ENEMY_STATE _Enemy_State;
	public ENEMY_STATE Enemy_State
	{
		get
		{
			return this._Enemy_State;
		}
		// Every assignment stores the prior state in _Org_Enemy_State and sets StatusChange, even
		// when the value is unchanged. BeforeFreeze is stored only on a real change into FREEZE,
		// so assigning FREEZE again keeps the state to return to.
		set
		{
			this._Org_Enemy_State = this._Enemy_State;
			if(this._Enemy_State != value)
			{
				if(value == ENEMY_STATE.FREEZE)
				{
					this.BeforeFreeze = this._Enemy_State;
				}
			}
			this._Enemy_State = value;
			this.StatusChange = true;
		}
	}
	public ENEMY_STATE _Org_Enemy_State;
	public Health health;
	public bool FreezeNow;
	public bool _FreezeFlag;
	public bool EatPlant;
	public bool StatusChange;
	public bool BoomDead;
	public bool StayFlag;
	public Vector3 StayPos;
	public int BeanCount;
	public int Golds;
	public GameObject WeaponCollider;
	public GameObject PlantCollider;
	public LayerMask Enemy_Layer = 12;
	public float Z_Pos = 0.1f;
	public float EatStartTime;
	public bool HasInit;
	public float StartTime;
	public bool Slowing;
	public ENEMY_STATE BeforeFreeze;
	public bool IsPoisoning;
	public GameObject IceEffectPrefab;
	public GameObject IceEffectObj;
	public GameObject MoneyPrefab;
	public GameObject SugarPrefab;
	public GameObject SoundManager;
	
	public bool DieOnce;
	
	void Start()
	{
		StartTime = Time.time;
	}
	
	void FixedUpdate () 
	{
		if (GameData._PlayerPause)
		{
			return;
		}
		// Waits just over 0.01 s after Start before Init and normal actions; Init does its work
		// only on its first call.
		if(Time.time - StartTime > 0.01f)
		{
			Init();
			Action();
			
			if(Enemy_State == ENEMY_STATE.WALK)
			{
				// MoveSpeed is a distance per fixed step: 0.02 at a 0.02 s step moves 1 unit per
				// second.
				gameObject.transform.position += Vector3.left * MoveSpeed ;
			}
			
			if(Enemy_State == ENEMY_STATE.EAT)
			{
				// With EatSpeed 1, bites land 1 s, 2 s, 3 s after contact, each passing Force to
				// the plant's Damage component.
				if(Time.time - EatStartTime >= EatSpeed)
				{
					if(PlantCollider != null)
					{
						EatPlant = true;
						PlantCollider.GetComponent<Damage>().DoDamage(Force);
						SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Attack2);
						EatStartTime = Time.time;
					}
				}
				
				// Unity's == treats a destroyed object as null, so once the plant is destroyed the
				// enemy walks again.
				if(PlantCollider == null)
				{
					EatPlant = false;
					Debug.Log("walk again..................");
					PlantCollider = null;
					Enemy_State = ENEMY_STATE.WALK;
				}
			}
		}
		
		// Death checks begin after 0.3 s; ChangeToDead runs every step but switches state only
		// once.
		if(Time.time - StartTime > 0.3f)
		{
			ChangeToDead();
		}
		if(GameData.AllFreezeFlag)
		{
			// The check keeps a held flag from re-arming Freeze and its UnFreeze timer every step.
			if(Enemy_State != ENEMY_STATE.FREEZE)
			{
				Enemy_State = ENEMY_STATE.FREEZE;
			}
		}
		if(GameData.AllPoisoningFlag)
		{
			// IsPoisoning stays true until AfterPoisoning, so a held flag restarts poisoning about
			// every 9.5 s rather than every step.
			if(!IsPoisoning)
			{
				IsPoisoning = true;
				Enemy_State = ENEMY_STATE.POISONING;
			}
		}
		if(GameData.AllBoomFlag)
		{
			// Deals 9999 damage on every step the flag stays set; this path does not set BoomDead.
			if(health!= null)
			{
				health.DoDamage(9999);
			}
		}
		if(gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.FREEZE)
		{
			// The SpriteInfo request is consumed by resetting it to IDLE, but FREEZE is assigned
			// even if already frozen, which re-runs Freeze.
			Enemy_State = ENEMY_STATE.FREEZE;
			gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.IDLE;
		}
		
		// Not before the wait above: in the initial state Action would run Init early.
		if(HasInit)
		{
			Action();
		}
	}
	
	void OnEnable() 
	{
		
	}
	
	public void Init()
	{
		// If no gEnemyData entry has the SpriteInfo ID, the stat fields keep their current values
		// and that HP is given to Health.
		if(!HasInit)
		{
			HasInit = true;
			ID = gameObject.GetComponent<SpriteInfo>().ID;
			Row = gameObject.GetComponent<SpriteInfo>().Row;
			for(int i=0;i<GlobalData.gEnemyData.Count;i++)
			{
				if(GlobalData.gEnemyData[i].ID == ID)
				{
					Name = GlobalData.gEnemyData[i].Name;
					HP = GlobalData.gEnemyData[i].HP;
					Force = GlobalData.gEnemyData[i].Force;
					PrefabName = GlobalData.gEnemyData[i].PrefabName;
					MoveSpeed = GlobalData.gEnemyData[i].MoveSpeed;
					gameObject.GetComponent<SpriteInfo>().MoveSpeed = MoveSpeed;
					EatSpeed = GlobalData.gEnemyData[i].EatSpeed;
					ParentID = GlobalData.gEnemyData[i].ParentID;
					ChildID = GlobalData.gEnemyData[i].ChildID;
					ToolID = GlobalData.gEnemyData[i].ToolID;
					GameMark = GlobalData.gEnemyData[i].GameMark;
					SkillCount = GlobalData.gEnemyData[i].SkillCount;
					Skill01ID = GlobalData.gEnemyData[i].Skill01ID;
					Skill01Name =GlobalData.gEnemyData[i].Skill01Name;
					Skill02ID = GlobalData.gEnemyData[i].Skill02ID;
					Skill02Name = GlobalData.gEnemyData[i].Skill02Name;
					Skill03ID = GlobalData.gEnemyData[i].Skill03ID;
					Skill03Name = GlobalData.gEnemyData[i].Skill03Name;
					ShowName = GlobalData.gEnemyData[i].ShowName;
					Description = GlobalData.gEnemyData[i].Description;
					break;
				}
			}
			
			_EnemyManager = GameObject.Find("EnemyManager");
			
			tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
			foreach(tk2dSprite s in sprites)
			{
				s.SortingOrder = gameObject.GetComponent<SpriteInfo>().OrderInLayer;
			}
			
			health = gameObject.GetComponent<Health>();
			// The same table HP is added to the level marks when the enemy is removed.
			health.SetHealth( HP );
			
			ShadowPrefab = Resources.Load("Prefabs/Enemys/Shadow",typeof(GameObject)) as GameObject;
			
			gameObject.layer = 12;
			// Parented so the shadow follows the enemy and is destroyed with it; its z is fixed at
			// 0.05.
			shadow = (GameObject)(Instantiate(ShadowPrefab, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0.05f), Quaternion.identity));
			shadow.transform.parent = gameObject.transform;
			IceEffectPrefab = Resources.Load("Prefabs/Effect/IceEffect",typeof(GameObject)) as GameObject;
			MoneyPrefab = Resources.Load("Prefabs/Energy/Money",typeof(GameObject)) as GameObject;
			SugarPrefab = Resources.Load("Prefabs/Energy/Sugar",typeof(GameObject)) as GameObject;
			
			SoundManager = GameObject.Find("SoundManager");
			
			if(GameData._StartWar)
			{
				Enemy_State = ENEMY_STATE.WALK;
			}
			else
			{
				Enemy_State = ENEMY_STATE.IDLE;
			}
		}
	}
	
	public void Idle()
	{
		if(StatusChange)
		{
			StatusChange = false;
			// Clips are looked up as PrefabName plus a suffix, so the Animation is expected to
			// hold _idle, _walk, _attack, _die and _boom clips.
			animation.Play (PrefabName + "_idle");
		}
	}
	
	public void Walk()
	{
		if(StatusChange)
		{
			StatusChange = false;
			animation.Play (PrefabName + "_walk");
		}
	}
	
	public void Eat()
	{
		if(StatusChange)
		{
			StatusChange = false;
			// Undoes a slow or poison halving of the walk clip; MoveSpeed is not restored here.
			animation[PrefabName + "_walk"].speed = 1;
			animation.CrossFade(PrefabName + "_attack");
		}
	}
	
	/// <summary>
	/// Only a visual flash: child sprites turn red for 0.5 s; no HP changes here.
	/// </summary>
	public void Damage()
	{
		tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
		foreach(tk2dSprite s in sprites)
		{
			s.color = GameColors.Red();
		}
		Invoke( "AfterDamage" , 0.5f);
	}
	
	public void AfterDamage()
	{
		tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
		foreach(tk2dSprite s in sprites)
		{
			// A frozen enemy returns to its freeze blue; a slow or poison tint is replaced by
			// white.
			if(FreezeNow)
			{
				s.color = GameColors.Blue();
			}
			else
			{
				s.color = GameColors.White();
			}
		}
	}
	
	public bool ChangeToDead()
	{
		// Returns whether Health reports death, or false without Health. The guard against
		// existing death states keeps the death entry from replaying each step.
		if(health != null)
		{
			if(health.Dead)
			{
				if(Enemy_State != ENEMY_STATE.DIE01 && Enemy_State != ENEMY_STATE.DIE02)
				{
					if(!BoomDead)
					{
						Enemy_State = ENEMY_STATE.DIE01;
					}
					else
					{
						Enemy_State = ENEMY_STATE.DIE02;
					}
				}
			}
		}
		if(health != null)
		{
			return health.Dead;
		}
		return false;
	}
	
	public void Die01()
	{
		if(StatusChange)
		{
			StatusChange = false;
			
			if(IsPoisoning)
			{
				tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
				foreach(tk2dSprite s in sprites)
				{
					s.color = GameColors.Green();
				}
			}
			// DieOnce stops the die clip and sound from replaying if DIE01 is assigned again.
			if(!DieOnce)
			{
				DieOnce = true;
				animation.Play (PrefabName + "_die" );
				SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Enemy_Die1);
			}
			gameObject.collider.enabled = false;
			gameObject.tag = "Enemy_No_Row";
		}
	}
	
	public void Die02()
	{
		if(StatusChange)
		{
			animation.Play (PrefabName + "_boom");
			gameObject.collider.enabled = false;
			StatusChange = false;
		}
	}
	
	public void SelfDom()
	{
		if(StatusChange)
		{
			animation.CrossFade(PrefabName + "_selfdom");
			StatusChange = false;
		}
	}
	
	public void SelfDom2()
	{
		if(StatusChange)
		{
			animation.CrossFade(PrefabName + "_selfdom2");
			StatusChange = false;
		}
	}
	
	public void Freeze()
	{
		if(StatusChange)
		{
			StatusChange = false;
			FreezeNow = true;
			
			//Color it
			tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
			
			foreach(tk2dSprite s in sprites)
			{
				s.color = GameColors.Blue();
			}
			
			if(IceEffectObj == null)
			{
				IceEffectObj = (GameObject)Instantiate(IceEffectPrefab , new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 0.1f, gameObject.transform.position.z) , Quaternion.identity);
			}
			
			// _Org_Enemy_State is the state before FREEZE was assigned, so only a walking or
			// eating clip is paused; movement and bites stop anyway because FixedUpdate acts only
			// in WALK and EAT.
			if(_Org_Enemy_State == ENEMY_STATE.WALK)
			{
				animation[PrefabName + "_walk"].speed = 0;
			}
			else if(_Org_Enemy_State == ENEMY_STATE.EAT)
			{
				animation[PrefabName + "_attack"].speed = 0;
			}
			Invoke( "UnFreeze" , 8.1f);
		}
	}
	
	public void UnFreeze()
	{
		FreezeNow = false;
		if(IceEffectObj != null)
		{
			Destroy(IceEffectObj);
			IceEffectObj = null;
		}
		tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
			
		foreach(tk2dSprite s in sprites)
		{
			s.color = GameColors.White();
		}
		
		// Only WALK and EAT are restored; from any other earlier state the enemy remains in
		// FREEZE.
		if(BeforeFreeze == ENEMY_STATE.WALK)
		{
			animation[PrefabName + "_walk"].speed = 1;
			Enemy_State = ENEMY_STATE.WALK;
		}
		
		if(BeforeFreeze == ENEMY_STATE.EAT)
		{
			animation[PrefabName + "_attack"].speed = 1;
			Enemy_State = ENEMY_STATE.EAT;
		}
		
		ChangeToDead();
	}
	
	public void AfterDead()
	{
		Debug.Log("Enemy Dead ........");
		Invoke("AfterAfterDead" , 0.4f);
	}
	
	public void AfterAfterDead()
	{
		// Drops every pending Invoke on this component, such as UnFreeze, AfterSlow and poison
		// ticks, before the object goes.
		CancelInvoke();
		// Adds the table HP, not the damage dealt, to the level marks.
		GameData._GameLevelMarks += HP;
		// Drops read Golds and BeanCount from SpriteInfo, not this class's fields, and spawn 1.5
		// left and 2 lower in z than the enemy.
		if(gameObject.GetComponent<SpriteInfo>().Golds > 0)
		{
			GameObject _Money = (GameObject)Instantiate(MoneyPrefab , gameObject.transform.position + Vector3.left * 1.5f + Vector3.back * 2f, Quaternion.identity);
			_Money.GetComponent<GoldsScript>().Value = gameObject.GetComponent<SpriteInfo>().Golds;
		}
		if(gameObject.GetComponent<SpriteInfo>().BeanCount > 0)
		{
			Instantiate(SugarPrefab , gameObject.transform.position + Vector3.left * 1.5f + Vector3.back * 2f, Quaternion.identity);
		}
		if(IceEffectObj != null)
		{
			Destroy(IceEffectObj);
		}
		Destroy(gameObject);
	}
	
	void Action()
	{
		// No state work once the game is won or lost; ShowIdleMode overrides any state with Idle.
		if(GameData._Win || GameData._Lost)
		{
			return;
		}
		
		if(gameObject.GetComponent<SpriteInfo>().ShowIdleMode)
		{
			Idle();
			return;
		}
		
		switch (Enemy_State)
		{
		case ENEMY_STATE.CREATE_INTO_SCENE:
			Init ();
			break;
		case ENEMY_STATE.IDLE:
			Idle();
			break;
		case ENEMY_STATE.WALK:
			Walk();
			break;
		case ENEMY_STATE.EAT:
			Eat();
			break;
		case ENEMY_STATE.DIE01:
			Die01();
			break;
		case ENEMY_STATE.DIE02:
			Die02();
			break;
		case ENEMY_STATE.FREEZE:
			Freeze();
			break;
		case ENEMY_STATE.DESTROY:
			Destroy(gameObject);
			break;
		case ENEMY_STATE.POISONING:
			Poisoning();
			break;
		// DAMAGE and other states without a case do nothing here.
		default:
			break;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// A Poisoning contact marks IsPoisoning in any row and even after death; only the
		// row-checked branch below enters POISONING.
		if(other.gameObject.layer == 11 && other != null && other.gameObject != null)
		{
			if(other.gameObject.tag == "Poisoning")
			{
				IsPoisoning = true;
			}
		}
		if(ChangeToDead())
		{
			return;
		}
		
		if(other.gameObject.tag == "Attack")
		{
			return;
		}
		
		// Layer 10 objects with PlantType Freeze or NoEnemy are passed through and never eaten.
		if(other != null && other.gameObject.layer == 10 && other.gameObject.GetComponent<SpriteInfo>().PlantType == "Freeze")
		{
			return;
		}
		
		if(other != null && other.gameObject.layer == 10 && other.gameObject.GetComponent<SpriteInfo>().PlantType == "NoEnemy")
		{
			return;
		}
		
		if(other != null && other.gameObject != null && other.gameObject.layer == 11)
		{
			if(other.gameObject.tag == "Slow")
			{
				// A weapon Row of 0 matches every row; otherwise it must equal this enemy's Row.
				if(other.gameObject.GetComponent<WeaponInfo>().Row == Row || other.GetComponent<WeaponInfo>().Row == 0)
				{
					Slow();
				}
			}
			else if(other.gameObject.tag == "Slow_Gravity" && other.gameObject.GetComponent<WeaponInfo>() != null &&other.gameObject.GetComponent<WeaponInfo>().Target != null &&
			   other.gameObject.GetComponent<WeaponInfo>().Target.gameObject == gameObject)
			{
				// Gravity slows hit only the enemy set as their Target, whatever the row.
				Slow();
			}
			else if(other != null && other.gameObject != null)
			{
				if(other.gameObject.tag == "NormalWeapon")
				{
					if(other.gameObject.GetComponent<WeaponInfo>().Row == Row || other.GetComponent<WeaponInfo>().Row == 0)
					{
						Damage();
					}
				}
				else if(other.gameObject.tag == "UseGravityWeapon" && other.gameObject.GetComponent<WeaponInfo>().Target != null &&
				   other.gameObject.GetComponent<WeaponInfo>().Target.gameObject == gameObject)
				{
					Damage();
				}
				else if(other.gameObject.tag == "Poisoning" && other.gameObject.GetComponent<WeaponInfo>().Row == Row)
				{
					IsPoisoning = true;
					Enemy_State = ENEMY_STATE.POISONING;
				}
			}
		}
		// Only one plant is eaten at a time; other contacts are ignored until PlantCollider
		// becomes null. A frozen enemy does not start eating, and the bite timer starts at
		// contact.
		if(PlantCollider == null)
		{
			if(other.gameObject.layer == 9 || other.gameObject.layer == 10)
			{
				if(other.gameObject.GetComponent<SpriteInfo>().Row == Row)
				{
					if(!FreezeNow)
					{
						Enemy_State = ENEMY_STATE.EAT;
						PlantCollider = other.gameObject;
						EatStartTime = Time.time;
					}
				}
			}
		}
	}
	
	public void Slow()
	{
		// A repeat slow only flashes WhiteBlue for 1 s; it neither halves speed again nor extends
		// the first 10 s timer.
		if(Slowing)
		{
			tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
			
			foreach(tk2dSprite s in sprites)
			{
				s.color = GameColors.WhiteBlue();
			}
			Invoke( "AgainSlow" , 1f);
			return;
		}
		if(!Slowing)
		{
			tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
			
			foreach(tk2dSprite s in sprites)
			{
				s.color = GameColors.Blue();
			}
			Slowing = true;
			Invoke( "AfterSlow" , 10f);
			if(animation != null && animation[PrefabName + "_walk"] != null)
			{
				animation[PrefabName + "_walk"].speed = 0.5f;
			}
			// For example 0.02 becomes 0.01 for 10 s, and AfterSlow doubles it back to 0.02.
			MoveSpeed = MoveSpeed / 2;
		}
	}
	
	public void AgainSlow()
	{
		if(Slowing)
		{
			tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
			
			foreach(tk2dSprite s in sprites)
			{
				s.color = GameColors.Blue();
			}
		}
	}
	
	public void AfterSlow()
	{
		//Recover
		tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
		
		foreach(tk2dSprite s in sprites)
		{
			s.color = GameColors.White();
		}
		
		animation[PrefabName + "_walk"].speed = 1f;
		MoveSpeed = MoveSpeed * 2;
		Slowing = false;
	}
	
	public void DoDamage(int hp)
	{
		// Only reselects the state. Passing through DAMAGE makes it the recorded predecessor. A
		// dead enemy goes to DIE01 whatever BoomDead is; otherwise EAT or WALK, which also takes a
		// frozen enemy out of FREEZE.
		Enemy_State = ENEMY_STATE.DAMAGE;
		
		if(health.Dead)
		{
			Enemy_State = ENEMY_STATE.DIE01;
		}
		else if(EatPlant)
		{
			Enemy_State = ENEMY_STATE.EAT;
		}
		else
		{
			Enemy_State = ENEMY_STATE.WALK;
		}
	}
	
	public void Poisoning()
	{
		// Poison slows animations to half speed but leaves MoveSpeed unchanged.
		if(StatusChange)
		{
			StatusChange = false;
			tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
			
			foreach(tk2dSprite s in sprites)
			{
				s.color = GameColors.Green();
			}
			
			if(GameData.AllPoisoningFlag)
			{
				// Under the global flag, ticks at 0 to 8 s deal 9 × 20 = 180 damage and
				// AfterPoisoning runs at 9.5 s; otherwise the tint clears after 1 s.
				for(int i=0;i<9;i++)
				{
					Invoke("DoAllPoisoning", i);
				}
				Invoke( "AfterPoisoning" , 9.5f);
			}
			else
			{
				Invoke( "AfterPoisoning" , 1f);
			}
			
			if(health != null && health.Dead)
			{
				Enemy_State = ENEMY_STATE.DIE01;
				return;
			}
			else if(EatPlant)
			{
				animation[PrefabName + "_attack"].speed = 0.5f;
				// Assigning EAT or WALK re-arms StatusChange, so the next Action runs Eat or Walk;
				// Eat resets only the walk clip, so the attack clip stays at half speed.
				Enemy_State = ENEMY_STATE.EAT;
			}
			else
			{
				if(animation[PrefabName + "_walk"] != null)
				{
					animation[PrefabName + "_walk"].speed = 0.5f;
				}
				Enemy_State = ENEMY_STATE.WALK;
			}
		}
	}
	
	public void DoAllPoisoning()
	{
		if(health != null)
		{
			health.DoDamage (20);
		}
	}
	
	public void AfterPoisoning()
	{
		tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
		
		foreach(tk2dSprite s in sprites)
		{
			s.color = GameColors.White();
		}
		
		if(Enemy_State == ENEMY_STATE.EAT)
		{
			animation[PrefabName + "_attack"].speed = 1f;
		}
		if(Enemy_State == ENEMY_STATE.WALK)
		{
			animation[PrefabName + "_walk"].speed = 1f;
		}
		// Clearing it lets a still-set AllPoisoningFlag start the next round.
		IsPoisoning = false;
	}
}
