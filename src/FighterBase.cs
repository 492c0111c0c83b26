using UnityEngine;

/// <summary>
/// Base of the fighter (defender) controllers, the fighter twin of PlantBase. Subclasses run their
/// own Start/FixedUpdate/Action, call Init every step and fall back to the state handlers here.
/// </summary>
[RequireComponent (typeof(Health))]
[RequireComponent (typeof (SpriteInfo))]
[RequireComponent (typeof (Damage))]

public class FighterBase : MonoBehaviour {

	// basic information
	public int Row;
	public int Col;
	public int ID;
	public int HP;
	public int Force;
	public float FireRate;
	public int FireMaxAngle;
	public bool WeaponUseGravity;
	public int WeaponCountOneTime;
	public int WeaponID;
	public int CrazyWeaponID;
	public float CrazyTime;
	public int NeedLevel;
	public float PlaceTime;
	public int Cost;

	public string Name = string.Empty;
	public string PrefabName = string.Empty;
	public string ShowName = string.Empty;
	public string Description = string.Empty;

	// manager
	public GameObject _GroundManager;
	public GameObject GroundClipObj;

	// weapons
	public GameObject WeaponPrefab;
	public GameObject CrazyWeaponPrefab;
	private string WeaponPrefabPath = "Prefabs/Weapons/";

	// uproot refund
	public GameObject EnergyPrefab;
	public GameObject SmallEnergyPrefab;
	private string EnergyPrefabPath = "Prefabs/Energy/";

	public enum FIGHTER_STATE {
		PUT = 0,
		IDLE = 1,
		FIGHT = 2,
		CRAZY = 3,
		UPROOT = 4,
		DEAD = 5,
	}
	public FIGHTER_STATE _Fighter_State;
	public bool StatusChange;
	/// <summary>
	/// Every assignment, even to the same value, raises StatusChange, so the new state's entry
	/// work runs once on the next Action call.
	/// </summary>
	public FIGHTER_STATE Fighter_State
	{
		get{ return _Fighter_State;}
		set{ _Fighter_State = value; StatusChange = true;}
	}
	private bool HasInit = false;

	// set by the subclasses in Start
	public float StartTime;
	public bool BeginDoCrazy = false;
	public GameObject SoundManager;

	//
	// Health
	//
	public Health health;

	/// <summary>
	/// Runs only once per fighter. Stats are read from the fighter table entry whose ID matches
	/// SpriteInfo.ID; the tile is the one at SpriteInfo.Row/Col, which PlaceOnGround has set.
	/// </summary>
	public void Init()
	{
		if(!HasInit)
		{
			HasInit = true;
			ID = gameObject.GetComponent<SpriteInfo>().ID;
			Row = gameObject.GetComponent<SpriteInfo>().Row;
			Col = gameObject.GetComponent<SpriteInfo>().Col;

			for(int i=0;i<GlobalData.gFighterData.Count;i++)
			{
				if(ID == GlobalData.gFighterData[i].ID)
				{
					Name = GlobalData.gFighterData[i].Name;
					PrefabName = GlobalData.gFighterData[i].PrefabName;

					int orghp = GlobalData.gFighterData[i].HP;
					float hpRate = (float)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_HP);
					// HP is the table HP times the HP strength multiplier, truncated.
					HP = (int)(orghp*hpRate);

					Force = GlobalData.gFighterData[i].Force;
					FireRate = GlobalData.gFighterData[i].FireRate;
					FireMaxAngle = GlobalData.gFighterData[i].FireMaxAngle;
					WeaponUseGravity = GlobalData.gFighterData[i].WeaponUseGravity;
					WeaponCountOneTime = GlobalData.gFighterData[i].WeaponCountOneTime;
					WeaponID = GlobalData.gFighterData[i].WeaponID;
					CrazyWeaponID = GlobalData.gFighterData[i].CrazyWeaponID;
					CrazyTime = GlobalData.gFighterData[i].CrazyTime;
					// The crazy-time strength value is added, not multiplied.
					CrazyTime += (float)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_CRAZYTIME);
					gameObject.GetComponent<SpriteInfo>().CrazyTime = CrazyTime;

					NeedLevel = GlobalData.gFighterData[i].NeedLevel;
					PlaceTime = GlobalData.gFighterData[i].PlaceTime;
					Cost = GlobalData.gFighterData[i].Cost;
					ShowName = GlobalData.gFighterData[i].ShowName;
					Description = GlobalData.gFighterData[i].Description;
				}
			}
			gameObject.GetComponent<SpriteInfo>().PrefabName = PrefabName;

			// the weapon and the crazy weapon
			foreach(GlobalData.FighterWeaponData fd in GlobalData.gFighterWeaponData)
			{
				if(fd.ID == WeaponID)
				{
					WeaponPrefab = Resources.Load(WeaponPrefabPath + fd.PrefabName,typeof(GameObject)) as GameObject;
				}
				if(fd.ID == CrazyWeaponID)
				{
					CrazyWeaponPrefab = Resources.Load(WeaponPrefabPath + fd.PrefabName,typeof(GameObject)) as GameObject;
				}
			}

			// change the layer depth
			tk2dSprite[] _sprites;
			_sprites = gameObject.GetComponentsInChildren<tk2dSprite>();

			foreach(tk2dSprite _sprite in _sprites)
			{
				_sprite.SortingOrder = gameObject.GetComponent<SpriteInfo>().OrderInLayer;
			}

			health = gameObject.GetComponent<Health>();
			health.SetHealth(HP);

			// The tile the fighter stands on; Row and Col are 1-based.
			_GroundManager = GameObject.Find("GroundManager");
			GroundController groundMgr = _GroundManager.GetComponent<GroundController>();
			GroundClipObj = groundMgr.RowManager[Row-1].GetComponent<GroundRowController>().GroundRow[Col-1];

			// Entry 0 of the energy table is the full energy and entry 1 the small one.
			EnergyPrefab = Resources.Load(EnergyPrefabPath + GlobalData.gEnergyData[0].PrefabName,typeof(GameObject)) as GameObject;
			SmallEnergyPrefab = Resources.Load(EnergyPrefabPath + GlobalData.gEnergyData[1].PrefabName,typeof(GameObject)) as GameObject;

			// sound manager
			SoundManager = GameObject.Find("SoundManager");
			Fighter_State = FIGHTER_STATE.PUT;
		}
	}

	//
	// Put
	//
	public void Put()
	{
		if(StatusChange)
		{
			StatusChange = false;
			animation.Play(PrefabName + "_put");

			// placement sound
			SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Place_Plant);
		}
	}

	//
	// IDLE
	//
	public void Idle()
	{
		if(StatusChange)
		{
			StatusChange = false;
			animation.Play(PrefabName + "_idle");
		}
	}

	//
	// Fight: the attack clip's animation events fire the weapon and end the attack.
	//
	public void Fight()
	{
		if(StatusChange)
		{
			StatusChange = false;
			animation.Play(PrefabName + "_attack");
		}
	}

	//
	// Crazy
	//
	public void Crazy()
	{
		if(StatusChange)
		{
			StatusChange = false;
			// BeginDoCrazy is set only by a skill tap, so re-entering CRAZY from the SpriteInfo
			// status check does not start the boost twice.
			if(BeginDoCrazy)
			{
				BeginDoCrazy = false;
				gameObject.GetComponent<CrazyController>().Crazy();
			}
		}

		// SpriteInfo status is the source of truth. Once it leaves CRAZY the fighter falls back
		// to IDLE.
		if(gameObject.GetComponent<SpriteInfo>().Artor_Status != ARTOR_STATUS.CRAZY)
		{
			Fighter_State = FIGHTER_STATE.IDLE;
		}
	}

	/// <summary>
	/// Tutorial: the guide sends the fighter on the training tile into frenzy, as a skill tap does.
	/// </summary>
	public void TrainningCrazy()
	{
		gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.CRAZY;
		BeginDoCrazy = true;
		Fighter_State = FIGHTER_STATE.CRAZY;
		SkillBarManager.getInstance().UseSugar();
	}

	//
	// Damage
	//
	public void Damage(int force)
	{
		health.DoDamage(force);

		tk2dSprite[] _sprites;
		_sprites = gameObject.GetComponentsInChildren<tk2dSprite>();

		foreach(tk2dSprite _sprite in _sprites)
		{
			_sprite.color = Color.red;
		}

		// The red tint is cleared after 0.5 s.
		Invoke("AfterDamage",0.5f);
	}

	private void AfterDamage()
	{
		tk2dSprite[] _sprites;
		_sprites = gameObject.GetComponentsInChildren<tk2dSprite>();

		foreach(tk2dSprite _sprite in _sprites)
		{
			_sprite.color = Color.white;
		}
	}

	//
	// Uproot
	//
	public void Uproot()
	{
		if(StatusChange)
		{
			StatusChange = false;
			// No refund if the tile no longer points to a fighter, for example after a second
			// uproot.
			if(null == GroundClipObj.GetComponent<GroundClipController>().PlantObj)
			{
				return;
			}
			float rade = (float)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_SHOVEL);
			// The refund is Cost times the shovel multiplier, split into full energies plus one
			// small remainder.
			int cost = (int)(Cost * rade);
			int Count = cost/GlobalData.gEnergyData[0].Value;
			int SmallValue = cost%GlobalData.gEnergyData[0].Value;
			if(SmallValue != 0)
			{
				GameObject _small = (GameObject)Instantiate(SmallEnergyPrefab,gameObject.transform.position+Vector3.up*0.5f,Quaternion.identity);
				_small.GetComponent<EnergyOneController>().SmallValue = SmallValue;
			}

			for(int i=0;i<Count;i++)
			{
				Invoke("DoUproot",0.2f*i);
			}
			// Change to null
			GroundClipObj.GetComponent<GroundClipController>().PlantObj = null;

			Invoke("AfterUproot", Count*0.22f);
		}
	}
	private void DoUproot()
	{
		Object.Instantiate(EnergyPrefab, gameObject.transform.position+Vector3.up*0.5f, Quaternion.identity);
	}

	private void AfterUproot()
	{
		StatusChange = false;

		if(gameObject.GetComponent<CrazyController>().CrazyObj != null)
		{
			Destroy(gameObject.GetComponent<CrazyController>().CrazyObj);
		}

		Destroy(gameObject);
	}

	//
	// Dead
	//
	public void Dead()
	{
		// Drops any pending refund spawns or tint resets before destroying the fighter.
		CancelInvoke();
		Destroy(gameObject);
	}

	//
	// Event: skill and shovel, for the fighters without their own handlers
	//
	private void OnFingerUp( FingerUpEvent e )
	{
		if( e.Selection==gameObject )
		{
			OnSelect();
		}
	}

	private void OnTap( TapGesture gesture )
	{
		if(gesture.Selection==gameObject )
		{
			OnSelect();
		}
	}

	private void OnSelect()
	{
		if(UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SKILL)
		{
			// A skill press on a fighter that is already crazy is used up without any effect.
			if(gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY || Fighter_State == FIGHTER_STATE.CRAZY)
			{
				UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
				return;
			}
			UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
			gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.CRAZY;
			BeginDoCrazy = true;
			Fighter_State = FIGHTER_STATE.CRAZY;
			SkillBarManager.getInstance().UseSugar();
		}
		// Checked after the skill branch, which resets the selection, so a single tap never
		// both boosts and uproots.
		if(UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SHOVEL)
		{
			if(Fighter_State != FIGHTER_STATE.CRAZY)
			{
				Fighter_State = FIGHTER_STATE.UPROOT;
				UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
			}
		}
	}
}
