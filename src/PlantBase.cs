/*
 * Runs one placed producer plant as a state machine ticked from FixedUpdate. Init copies the
 * plant's stats from GlobalData.gProductorData once and then enters PUT, which snaps the plant
 * onto the ground tile chosen in GroundController and registers it there. Each fixed step sets the
 * state from health, the SpriteInfo crazy status, the CrazyController finish flag and the
 * production timer, and Action runs the handler for the current state between those checks.
 * Handlers do their entry work only while StatusChange is raised by the Plant_State setter. Touch
 * events start crazy mode or uprooting, and uprooting refunds energy before the plant is
 * destroyed.
 */
using UnityEngine;

[RequireComponent (typeof(Health))]
[RequireComponent (typeof (SpriteInfo))]
[RequireComponent (typeof (Damage))]
   
public class PlantBase : MonoBehaviour {
	
	// basic information
	public int Row;
	public int Col;
	public int ID ;
	public int HP;
	/// <summary>
	/// Seconds between productions; FixedUpdate enters PRODUCT once this much unpaused time has
	/// passed since ProductStartTime.
	/// </summary>
	public float ProductTime;
	public int ProductCount;
	public int CrazyEnergyCount;
	public float CrazyTime;
	public int NeedLevel;
	public float PlaceTime;
	public int Cost;

	public string Name = string.Empty;
	public string PrefabName = string.Empty;
	public string ShowName = string.Empty;
	public string Description = string.Empty;

	// manager
	public GameObject _EnemyManager;
	public GameObject _EnemyRowController;
	public GameObject _GroundManager;
	public GameObject _GroundRowController;
	public GameObject _PlantManager;
	public GameObject _PlantRowController;
	public GameObject _FighterManager;
	public GameObject _FighterRowController;
	public GameObject _EngergyManager;
	public GameObject GroundClipObj;

	// output management
	public GameObject EnergyPrefab;
	public GameObject SmallEnergyPrefab;
	private string EnergyPrefabPath = "Prefabs/Energy/";
	private string EnergyPrefabName = string.Empty;
	private string SmallEnergyPrefabName = string.Empty;
	/// <summary>
	/// Z used for the plant's position when Put snaps it onto its tile.
	/// </summary>
	public float Z_Pos = 0.1f;
	private string CrazyPrefabName =  "Prefabs/Productors/CrazyEffects/";
	private GameObject CrazyPrefab;
	public GameObject CrazyObj;
	private FighterCrazy fc;

	/// <summary>
	/// INIT has no handler in Action, so a plant does nothing until Init sets PUT; UPROOT and DEAD
	/// both end in Destroy.
	/// </summary>
	public  enum PLANT_STATE {
		INIT = 0,
		PUT = 1,
		IDLE = 2,
		PRODUCT = 3,
		CRAZY = 4,
		UPROOT = 5,
		DEAD = 6,
	}
	public PLANT_STATE _Plant_State;
	private PLANT_STATE _Org_Plant_State;
	public bool StatusChange;
	/// <summary>
	/// Every assignment, even of the same state, saves the old state in _Org_Plant_State and raises
	/// StatusChange; each handler clears the flag after its one-time entry work, so reassigning a
	/// state replays that work.
	/// </summary>
	public PLANT_STATE Plant_State
	{
		get{ return _Plant_State;}
		set{ _Org_Plant_State = _Plant_State; _Plant_State = value; StatusChange = true;}
	}
	public int DamageValue;
	private bool HasInit = false;
	
	// Use this for initialization
	private float ProductStartTime;
	private float StartTime;
	private Transform ProductPoint;
	public bool BeginDoCrazy = false;
	public GameObject SoundManager;
	
	void Start () {
		StartTime = Time.time;
		ProductStartTime = Time.time;
	}
	
	public float _PauseStartTime = 0.0f;
	public float _PauseEndTime = 0.0f;
	public bool _Pause = false;
	
	/// <summary>
	/// Skips all work while the player pause flag is set and for the first 0.1 s after Start, then
	/// calls Init, which works only once. Four state checks follow, each followed by Action, so a
	/// handler for a newly set state runs in the same step. Death wins over the crazy status, and
	/// the production check skips PRODUCT and CRAZY, so production never interrupts crazy mode.
	/// </summary>
	void FixedUpdate ()
	{		
		// check pause
		if(GameData._PlayerPause)
		{
			if(!_Pause)
			{
				// Only the first paused step records the start, so later paused steps don't move
				// it.
				_PauseStartTime = Time.time;
			}
			_Pause = true;
			return;
		}
		else
		{
			if(_Pause)
			{
				_Pause = false;
				_PauseEndTime = Time.time;
				// Example: paused at 10 s and resumed at 13 s, a timer started at 8 s becomes 11
				// s, keeping the 2 s already counted.
				ProductStartTime += _PauseEndTime - _PauseStartTime;
			}
		}
		
		
		// check start at first
		if(Time.time - StartTime < 0.1f)
			return;

		// init
		Init();
		// action()
		Action();
		
		// Check IsDead
		if(health.Dead)
		{
			Plant_State = PLANT_STATE.DEAD;
		}
		// Check aotor status
		else if(gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY)
		{
			// Assigned on every step while SpriteInfo reports CRAZY, so StatusChange is raised
			// each time; Crazy starts CrazyController only when BeginDoCrazy is also set.
			Plant_State = PLANT_STATE.CRAZY;
		}
		Action();
		// doing crazy
		
		// Check finish crazy
		if(gameObject.GetComponent<CrazyController>().FlagFinishCrazy)
		{
			// Cleared here so one finish returns the plant to IDLE only once.
			gameObject.GetComponent<CrazyController>().FlagFinishCrazy = false;
			Plant_State = PLANT_STATE.IDLE;
		}
		Action();
		
		// Check product smart
		if(Time.time - ProductStartTime > ProductTime && Plant_State != PLANT_STATE.PRODUCT 
		&& Plant_State != PLANT_STATE.CRAZY)
		{
			Debug.Log("Go to product.............");
			Plant_State = PLANT_STATE.PRODUCT;
		} 
		Action();
	}

	private void Action()
	{
		// Does nothing after a win or loss.
		if(GameData._Win || GameData._Lost)
		{
			return;
		}
		
		// While SpriteInfo requests idle mode, the real state is kept but not acted on; its entry
		// work (StatusChange) waits for the mode to end.
		if(gameObject.GetComponent<SpriteInfo>().ShowIdleMode)
		{
			animation.Play(PrefabName + "_idle");
			return;
		}
		
		switch(Plant_State)
		{
			case PLANT_STATE.PUT:
				Put();
				break;
			case PLANT_STATE.IDLE:
				Idle();
				break;
			case PLANT_STATE.PRODUCT:
				Product();
				break;
			case PLANT_STATE.CRAZY:
				Crazy();
				break;
			case PLANT_STATE.UPROOT:
				Uproot();
				break;
			case PLANT_STATE.DEAD:
				Dead();
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Runs once, on the first FixedUpdate after the start delay. Takes ID, Row and Col from
	/// SpriteInfo, then scans every gProductorData entry for that ID; with duplicates the last one
	/// wins, and with none the stats keep their current values.
	/// </summary>
	public void Init()
	{
		if(!HasInit)
		{
			HasInit = true;
			ID = gameObject.GetComponent<SpriteInfo>().ID;
			Row = gameObject.GetComponent<SpriteInfo>().Row;
			Col = gameObject.GetComponent<SpriteInfo>().Col;
			
			for(int i=0;i<GlobalData.gProductorData.Count;i++)
			{
				if(ID == GlobalData.gProductorData[i].ID)
				{
					Name = GlobalData.gProductorData[i].Name;
					PrefabName = GlobalData.gProductorData[i].PrefabName;
					HP = GlobalData.gProductorData[i].HP;
					
					int orghp = GlobalData.gProductorData[i].HP;
					float hpRate = (float)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_HP);
					// HP scaled by the HP strength rate and truncated: base 200 at rate 1.25 gives
					// 250, and 201 at 1.25 gives 251 after dropping .25.
					HP = (int)(orghp*hpRate);
					
					ProductTime = GlobalData.gProductorData[i].ProductTime;
					ProductCount = GlobalData.gProductorData[i].ProductCount;
					CrazyEnergyCount = GlobalData.gProductorData[i].CrazyEnergyCount;
					CrazyTime = GlobalData.gProductorData[i].CrazyTime;
					// The crazy-time strength value is added, not multiplied, and the total is
					// handed to SpriteInfo.
					CrazyTime += (float)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_CRAZYTIME);
					gameObject.GetComponent<SpriteInfo>().CrazyTime = CrazyTime;

					NeedLevel = GlobalData.gProductorData[i].NeedLevel;
					PlaceTime = GlobalData.gProductorData[i].PlaceTime;
					Cost = GlobalData.gProductorData[i].Cost;
					ShowName = GlobalData.gProductorData[i].ShowName;
					Description = GlobalData.gProductorData[i].Description;
					gameObject.GetComponent<SpriteInfo>().CrazyTime = CrazyTime;
				}
			}
			gameObject.GetComponent<SpriteInfo>().PrefabName = PrefabName;
			
			// change the layer depth
			tk2dSprite[] _sprites;
			_sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
			
			foreach(tk2dSprite _sprite in _sprites)
			{
				// Every child sprite takes the order in layer from SpriteInfo.
				_sprite.SortingOrder = gameObject.GetComponent<SpriteInfo>().OrderInLayer;
			}
			
			
			health = gameObject.GetComponent<Health>();
			health.SetHealth(HP);
			
			_GroundManager = GameObject.Find("GroundManager");
			_PlantManager = GameObject.Find("PlantManager");
			
			// Entry 0 is the energy spawned by production and uprooting, entry 1 the small
			// remainder drop; both load from Resources under EnergyPrefabPath.
			EnergyPrefabName = GlobalData.gEnergyData[0].PrefabName;
			EnergyPrefab = Resources.Load(EnergyPrefabPath + EnergyPrefabName,typeof(GameObject)) as GameObject;
			SmallEnergyPrefabName = GlobalData.gEnergyData[1].PrefabName;
			SmallEnergyPrefab = Resources.Load(EnergyPrefabPath + SmallEnergyPrefabName,typeof(GameObject)) as GameObject;

			
			{
				// GetComponentsInChildren includes the plant itself; if several objects are named
				// ProductPoint the last one found is kept, and with none ProductPoint stays null.
				foreach(Transform child in gameObject.GetComponentsInChildren<Transform>())
				{
					if(child.gameObject.name == "ProductPoint")
					{
						ProductPoint = child;
					}
				}
			}
			// sound manager
			SoundManager = GameObject.Find("SoundManager");
			// Last step, so Put runs with every field above already set.
			Plant_State = PLANT_STATE.PUT;
		}
	}
	
	//
	// IDLE
	// 
	public void Idle()
	{
		// Plays the idle animation once per entry into IDLE.
		if(StatusChange)
		{
			animation.Play(PrefabName + "_idle");
			StatusChange = false;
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
			// Find the row
			GroundController groundMgr = _GroundManager.GetComponent<GroundController>();
			// CurRow and CurCol count from 1, since they index the arrays below at Row-1 and
			// Col-1.
			Row = groundMgr.CurRow;
			Col = groundMgr.CurCol;
			
			// find the plant Clip on that row,then add the position add z index
			Vector3 _pos = groundMgr.RowManager[Row-1].GetComponent<GroundRowController>().GroundRow[Col-1].transform.position;
			// save the plant obj under the planController obj
			gameObject.transform.position = new Vector3(_pos.x,_PlantManager.GetComponent<PlantController>().RowManager[Row-1].transform.position.y,Z_Pos);
			// set the tag as same as the row tag
			gameObject.tag = "PlantRow_" + Row;
			gameObject.layer = 9;
			// Tile link that Uproot and OnDestroy use to free the tile.
			GroundClipObj = groundMgr.RowManager[Row-1].GetComponent<GroundRowController>().GroundRow[Col-1];
			if(null != GroundClipObj)
			{
				GroundClipObj.GetComponent<GroundClipController>().PlantObj = gameObject;
			}

			animation.Play(PrefabName + "_put");
			
			// placement sound
			SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Place_Plant);
		}
	}
	
	/// <summary>
	/// The setter raises StatusChange again after it is cleared here, so Idle plays its animation
	/// on the next Action.
	/// </summary>
	private void AfterPut()
	{
		StatusChange = false;
		Plant_State = PLANT_STATE.IDLE;
	}
	
	//
	// Product
	//
	public void Product()
	{
		// Starts the product animation once per entry; the plant stays in PRODUCT until
		// AfterProduct.
		if(StatusChange)
		{
			StatusChange = false;
			animation.Play(PrefabName + "_product");
		}
	}
	
	private void DoProduct()
	{
		// Spawns one energy at ProductPoint with z set to -8.
		Vector3 _pos = ProductPoint.position;
		Object.Instantiate(EnergyPrefab, new Vector3(_pos.x,_pos.y,-8.0f), Quaternion.identity);

	}
	
	private void AfterProduct()
	{
		// Restarting the timer here makes the next production due ProductTime seconds after this
		// one ends, not after it began.
		ProductStartTime = Time.time;
		Plant_State = PLANT_STATE.IDLE;
	}
	
	
	//
	// Crazy
	//
	public void Crazy()
	{
		if(StatusChange)
		{
			StatusChange = false;
			// BeginDoCrazy is set only by the touch handlers, so CrazyController.Crazy starts once
			// per skill use, not on every step that reasserts CRAZY.
			if(BeginDoCrazy)
			{
				BeginDoCrazy = false;
				gameObject.GetComponent<CrazyController>().Crazy();
			}
		}
		
		// Leaves crazy mode as soon as SpriteInfo stops reporting CRAZY, even before
		// CrazyController raises its finish flag.
		if(gameObject.GetComponent<SpriteInfo>().Artor_Status != ARTOR_STATUS.CRAZY)
		{
			Plant_State = PLANT_STATE.IDLE;
		}
	}
	private void Crazying()
	{
		// Spawns one energy at ProductPoint, as DoProduct does.
		Vector3 _pos = ProductPoint.transform.position;
		UnityEngine.Object.Instantiate(EnergyPrefab, new Vector3(_pos.x,_pos.y,-8.0f), Quaternion.identity);
	}
	
	
	//
	// Damage
	//
	public void Damage(int force)
	{
		// Tints all child sprites red for 0.5 s and forces IDLE; if SpriteInfo still reports
		// CRAZY, the next FixedUpdate puts the state back to CRAZY.
		health.DoDamage(force);
		
		
		tk2dSprite[] _sprites;
		_sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
		
		foreach(tk2dSprite _sprite in _sprites)
		{
			_sprite.color = Color.red;
		}
		
		Invoke("AfterDamage",0.5f);
		
		Plant_State = PLANT_STATE.IDLE;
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
	private void Uproot()
	{
		if(StatusChange)
		{
			StatusChange = false;
			// cost
			float rade = 0.0f;
			// Returns when the tile no longer holds a plant, as is the case once this method has
			// already cleared it.
			if(null == GroundClipObj.GetComponent<GroundClipController>().PlantObj)
			{
				return;
			}
			rade = (float)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_SHOVEL);
			// Refund example: Cost 100 at shovel rate 0.5 gives 50; with an energy value of 20
			// that is 2 full drops and one small drop worth 10. A cost that divides evenly spawns
			// no small drop.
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
				// Full drops come 0.2 s apart, at 0, 0.2, 0.4 s and so on.
				Invoke("DoUproot",0.2f*i);
			}
			// Change to null 
			GroundClipObj.GetComponent<GroundClipController>().PlantObj = null;
			
			// Count*0.22 s is later than the last drop at (Count-1)*0.2 s, so every drop spawns
			// before the plant is destroyed; with Count 0 the delay is 0.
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
		
		// The crazy effect object belongs to CrazyController and is destroyed along with the
		// plant.
		if(gameObject.GetComponent<CrazyController>().CrazyObj != null)
		{
			Destroy(gameObject.GetComponent<CrazyController>().CrazyObj);
		}
		
		Destroy(gameObject);
	}
	
	//
	// Dead
	//
	private void Dead()
	{
		// Cancels pending AfterDamage, DoUproot and AfterUproot calls before destroying the plant.
		CancelInvoke();
		Destroy(gameObject);
	}
	
	
	void OnDestroy()
	{
		// Frees the tile only if it still points at this plant, so a plant placed there after
		// uprooting keeps its link.
		if(null != GroundClipObj && GroundClipObj.GetComponent<GroundClipController>().PlantObj == gameObject)
		{
			GroundClipObj.GetComponent<GroundClipController>().PlantObj = null;
		}		
		if( gameObject.GetComponent<CrazyController>().CrazyObj != null)
		{
			Destroy(gameObject.GetComponent<CrazyController>().CrazyObj);
		}
		// Counts every destruction of a plant, whether killed or uprooted.
		GameData._GameLostMarks ++;
	}
	
	
	// 
	// Health
	//
	public Health health;
	
	
	//
	// Event
	//
	private void OnFingerUp( FingerUpEvent e ) 
	{
		// Acts only on gestures whose selection is this plant. With the skill selected, a plant
		// already crazy just uses up the selection; otherwise it marks SpriteInfo CRAZY, sets
		// BeginDoCrazy and the CRAZY state, and spends sugar. With the shovel selected, a plant
		// that isn't crazy enters UPROOT, while a crazy one leaves the shovel selected.
		if( e.Selection==gameObject )
		{
			if(UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SKILL)
			{
				if(gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY || Plant_State == PLANT_STATE.CRAZY)
				{
					UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
					return;
				}
				// The selection is reset before the shovel check below, so one gesture never does
				// both.
				UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
				gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.CRAZY;
				BeginDoCrazy = true;
				Plant_State = PLANT_STATE.CRAZY;
				SkillBarManager.getInstance().UseSugar();
			}
			if(UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SHOVEL)
			{
				if(Plant_State != PLANT_STATE.CRAZY)
				{
					Plant_State = PLANT_STATE.UPROOT;
					UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
				}
			}
		}
	}
	
	private void OnTap( TapGesture gesture ) 
	{
		// Same handling as OnFingerUp, for tap gestures.
		if(gesture.Selection==gameObject )
		{
			if(UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SKILL)
			{
				if(gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY || Plant_State == PLANT_STATE.CRAZY)
				{
					UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
					return;
				}
				UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
				gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.CRAZY;
				BeginDoCrazy = true;
				Plant_State = PLANT_STATE.CRAZY;
				SkillBarManager.getInstance().UseSugar();
			}
			
			if(UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SHOVEL)
			{
				if(Plant_State != PLANT_STATE.CRAZY)
				{
					Plant_State = PLANT_STATE.UPROOT;
					UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
				}
			}
			
		}
	}

}
