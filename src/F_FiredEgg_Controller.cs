/*
 * Runs one placed egg-firing fighter as a small state machine on top of FighterBase. Each fixed
 * step it first waits out a pause and a 0.3 s warm-up, then syncs its row from the ground clip. It
 * picks a state from death, uproot, enemies tagged for its row, the FireRate cooldown and the
 * crazy status, and dispatches it through Action. FiredEgg_Fire, FiredEgg_AfterFire and
 * FiredEgg_Crazying do the spawning and the reset, with the shared fire time and ready flag
 * carrying the cooldown between them.
 */
using UnityEngine;

public class F_FiredEgg_Controller : FighterBase {
	
	/// <summary>
	/// Time of the last FiredEgg_Fire; FixedUpdate compares Time.time minus this against FireRate
	/// before it allows FIGHT again.
	/// </summary>
	private float FiredEgg_FireStartTime = 0;
	/// <summary>
	/// Raised by FiredEgg_AfterFire; while enemies remain and the cooldown is still running, it
	/// sends the state back to IDLE.
	/// </summary>
	private bool FiredEgg_OKForNext  = false;
	private Transform FireEgg_FirePoint;//egg枪位置
	private Transform FireEgg_CrazyFirePoint;
	
	
	
	//====body
	void Start () {
		StartTime = Time.time;
		StatusChange = true;
		// GetComponentsInChildren includes the root itself, and if several children share a name
		// the last one visited is kept.
		foreach(Transform child in gameObject.GetComponentsInChildren<Transform>())
		{
			if(child.gameObject.name == "FirePoint")
			{
				FireEgg_FirePoint = child;
				continue;
			}
			if(child.gameObject.name == "CrazyFirePoint")
			{
				FireEgg_CrazyFirePoint = child;
				continue;
			}
		}
	}
	
	//根据状态穿件子弹
	void FixedUpdate () {
		if(GameData._PlayerPause)
			return;
		//只有当前时间大于开始时间才会执行
		if(Time.time - StartTime < 0.3f)
			return;
		
		Init();
		
		// Keeps Row and the SpriteInfo row matched to the clip the fighter sits on, so the row-tag
		// search below uses the current row.
		if(GroundClipObj != null && Row != GroundClipObj.GetComponent<GroundClipController>().Row)
		{
			Row = GroundClipObj.GetComponent<GroundClipController>().Row;
			gameObject.GetComponent<SpriteInfo>().Row = Row;
		}
		
		if(health.Dead)
		{
			Fighter_State = FIGHTER_STATE.DEAD;
		}
		
		if(Fighter_State == FIGHTER_STATE.UPROOT)
		{
			Fighter_State = FIGHTER_STATE.UPROOT;
			Uproot();
			return;
		}
		
		//执行Action
		Action();//执行更新动作
		
		// Action has already run with last step's state; the state chosen from here on is run by
		// the second Action call at the end.
		GameObject[] enemyObjs = GameObject.FindGameObjectsWithTag("EnemyRow_"+Row);
		if(enemyObjs.Length == 0)
		{
			Fighter_State = FIGHTER_STATE.IDLE;
		}
		if(enemyObjs.Length >0)
		{
			// Example: FireRate 1.5 and last shot at 10.0; at 11.6 the state turns FIGHT, while at
			// 11.2, after a finished shot, it is held at IDLE.
			if(Time.time - FiredEgg_FireStartTime > FireRate)
				Fighter_State = FIGHTER_STATE.FIGHT;
			else if(FiredEgg_OKForNext)
				Fighter_State = FIGHTER_STATE.IDLE;
		}
		
		//疯狂
		if(GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY)
			Fighter_State = FIGHTER_STATE.CRAZY;
		
		// Checked after the crazy override, so the step that consumes this flag ends in IDLE.
		if(GetComponent<CrazyController>().FlagFinishCrazy)
		{
			GetComponent<CrazyController>().FlagFinishCrazy = false;
			Fighter_State = FIGHTER_STATE.IDLE;
		}
		
		Action();
	}
	
	//**************************全部函数***************************************
	void Action()
	{
		if(GameData._Win || GameData._Lost)
			return;
		//乱画解决方案
		if(gameObject.GetComponent<SpriteInfo>().ShowIdleMode)
		{
			Idle();
			return;
		}
		
		switch (Fighter_State) {
		case FighterBase.FIGHTER_STATE.PUT:
			Put();
			break;
		case FighterBase.FIGHTER_STATE.IDLE:
			Idle();
			break;
		case FighterBase.FIGHTER_STATE.FIGHT:
			Fight();
			break;
		case FighterBase.FIGHTER_STATE.CRAZY:
			Crazy();
			break;
		case FighterBase.FIGHTER_STATE.UPROOT:
			Uproot();
			break;
		case FighterBase.FIGHTER_STATE.DEAD:
			Dead();
			break;
		default:
			break;
		}
	}
		
	//====Animation
	void OnEnable()
	{
		StatusChange = true;
	}
	
	void FiredEgg_Fire()
	{
		if(GameData._Win || GameData._Lost)
			return;
		// The cooldown counts from the shot.
		FiredEgg_FireStartTime = Time.time;
		Vector3 firePoint = FireEgg_FirePoint.position;
		float spacing = 0.1f;
		
		for(int i = 0; i < WeaponCountOneTime; i++)
		{
			// Example with three shots: i = 2 spawns at x+0.2, y+0.2 and z−0.3, so the shots
			// stagger diagonally and each one sits a little further forward in depth.
			GameObject WeaponObj = (GameObject)Instantiate(WeaponPrefab,new Vector3(firePoint.x + i*spacing, firePoint.y+i*spacing, firePoint.z-0.1f - i*spacing), Quaternion.identity);
			WeaponObj.GetComponent<WeaponBase>().Row = Row;
			WeaponObj.GetComponent<WeaponInfo>().Row = Row;
			WeaponObj.GetComponent<WeaponBase>().ID = WeaponID;
			WeaponObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Ends a shot by setting IDLE and raising the ready flag, which keeps FixedUpdate holding IDLE
	/// until FireRate has passed.
	/// </summary>
	void FiredEgg_AfterFire()
	{
		StatusChange = false;
		Fighter_State = FIGHTER_STATE.IDLE;
		FiredEgg_OKForNext = true;
	}
	
	void FiredEgg_Crazying()
	{
		float randomSpeed = Random.value*0.05f;
		float deviation = Random.value*0.2f;
		
		float randomUp = Random.value;
		randomUp = Random.value;
		if(randomUp < 0.5) 
			deviation = -deviation;
		
		// Spawns one crazy projectile per call at the CrazyFirePoint position, with the fighter's
		// row and CrazyWeaponID.
		GameObject NewObj = (GameObject)Instantiate(CrazyWeaponPrefab,FireEgg_CrazyFirePoint.transform.position, Quaternion.identity);
		NewObj.GetComponent<Weapon_FiredEggg_Z>().Row = Row;
		NewObj.GetComponent<WeaponInfo>().Row = Row;
		NewObj.GetComponent<Weapon_FiredEggg_Z>().ID = CrazyWeaponID;
		NewObj.SetActive(true);
	}
	
	void OnDestroy()
	{
		// Frees the ground clip only if it still points at this object, so a clip already given to
		// another plant is left alone.
		if(GroundClipObj != null && GroundClipObj.GetComponent<GroundClipController>().PlantObj == gameObject)
			GroundClipObj.GetComponent<GroundClipController>().PlantObj = null;
		
		if(gameObject.GetComponent<CrazyController>().CrazyObj != null)
			Destroy(gameObject.GetComponent<CrazyController>().CrazyObj);
		
		GameData._GameLostMarks++;
	}
}
