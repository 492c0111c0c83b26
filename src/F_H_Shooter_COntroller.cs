/*
 * Drives a three-lane shooter. Each fixed tick it syncs its row from the ground slot, looks for
 * enemies in its own row and in the rows directly above and below, picks a fighter state and
 * dispatches it through Action. Fire_H_Shooter1 spawns one volley per lane from the fire points
 * cached in Start. H_Shooter_Crazying spawns the sweeping crazy-mode volleys, stepping
 * FireCrazyAngle and CrazyVolleyCount between calls. Crazy arms the crazy controller and resets
 * that sweep state, and OnDestroy releases the ground slot and bumps GameData._GameLostMarks.
 */
using UnityEngine;

public class F_H_Shooter_COntroller : FighterBase 
{
	/// <summary>
	/// Time of the last normal volley; FixedUpdate compares it with FireRate to decide when to
	/// enter FIGHT again.
	/// </summary>
	private float H_Shooter_FireStartTime;
	/// <summary>
	/// Only read in FixedUpdate, where it sends the shooter back to IDLE while the fire-rate wait
	/// is still running.
	/// </summary>
	private bool H_Shooter_OKForNext;
	/// <summary>
	/// These are copies of world positions taken once in Start, so moving the shooter afterwards
	/// does not move where its bullets spawn.
	/// </summary>
	private Vector3 FirePoint1;//Up
	private Vector3 FirePoint2;//Down
	private Vector3 FirePoint3;//Middle
	
	/// <summary>
	/// Only the y of the FireUp and FireDown children is kept; every bullet receives both values
	/// through SetFireUp and SetFireDown.
	/// </summary>
	private float FireUp;
	private float FireDown;
	
	/// <summary>
	/// Sweep angle passed to SetEuler in crazy mode; it moves by FireCrazyAngleStep on each crazy
	/// volley and is put back to 5 with a step of 5 by Crazy and F_Shooter_AfterCrazy.
	/// </summary>
	private int FireCrazyAngle=5;
	private int FireCrazyAngleStep=5;
	/// <summary>
	/// Counts crazy volleys since Crazy last reset it; the middle lane fires only when it is even.
	/// </summary>
	private int CrazyVolleyCount;


	// Use this for initialization
	void Start () 
	{
		StartTime=Time.time;
		
		// Matches children by exact name across the whole hierarchy; a missing child leaves its
		// field at zero, and a later duplicate name overwrites an earlier one.
		foreach(Transform child in gameObject.GetComponentsInChildren<Transform>())
		{
			if(child.gameObject.name=="FirePoint1")
				FirePoint1=child.position;
			else if(child.gameObject.name=="FirePoint2")
				FirePoint2=child.position;
			else if(child.gameObject.name=="FirePoint3")
				FirePoint3=child.position;
			else if(child.gameObject.name=="FireUp")
				FireUp=child.position.y;
			else if(child.gameObject.name=="FireDown")
				FireDown=child.position.y;
		}
		
		StatusChange=true;
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		if (GameData._PlayerPause) //如果游戏暂停
			return;
		
		if (Time.time-StartTime<0.3f)//如果还在播放种植动画
			return;

		Init();  //初始化各种组件全局变量
		
		if(GroundClipObj!=null)//识别物体
		if(Row != GroundClipObj.GetComponent<GroundClipController>().Row)
		{
			Row   =GroundClipObj.GetComponent<GroundClipController>().Row;
			gameObject.GetComponent<SpriteInfo>().Row=Row;
		}
		

		// Once dead, the state becomes DEAD before the uproot check, so the first Action call
		// below runs Dead().
		if(health.Dead)//被掐死了
			Fighter_State=FIGHTER_STATE.DEAD;
		
		
		if (Fighter_State == FIGHTER_STATE.UPROOT)  //如果被铲除
		{
			Fighter_State = FIGHTER_STATE.UPROOT;
			
			Uproot();
			return;
		}
		
		
		// Runs the state left from the previous tick before this tick's targeting overwrites
		// Fighter_State; the call at the end runs the newly chosen state.
		Action();
		
		
		
		//对敌人索敌
		bool EnemyFound=false;
		// Enemies are found by tag, one tag per row; for Row 3 the tags checked are EnemyRow_3,
		// EnemyRow_2 and EnemyRow_4.
		GameObject[] EnemysInRow=GameObject.FindGameObjectsWithTag("EnemyRow_"+Row);//同行
		if(EnemysInRow.Length>0)
				EnemyFound=true;
		
		// Rows run from 1 to 5, so row 1 has no row above and row 5 none below; these checks keep
		// the tag search inside that range.
		if(Row!=1)//上面一行
		{
			GameObject[] EnemysInRowUp=GameObject.FindGameObjectsWithTag("EnemyRow_"+(Row-1));
			if(EnemysInRowUp.Length>0)
				EnemyFound=true;
		}
		
		if(Row!=5)//下面一行
		{
			GameObject[] EnemysInRowDown=GameObject.FindGameObjectsWithTag("EnemyRow_"+(Row+1));
			if(EnemysInRowDown.Length>0)
				EnemyFound=true;
		}
		
		if(!EnemyFound)
			Fighter_State=FIGHTER_STATE.IDLE;
		
		//对敌种族					
		if(EnemyFound)
		{
			// With FireRate 2, a volley at t=10 means FIGHT is chosen again only after t=12; in
			// between the state is left as it was unless H_Shooter_OKForNext sends it to IDLE.
			if(Time.time-H_Shooter_FireStartTime>FireRate)//打出子弹
				Fighter_State=FIGHTER_STATE.FIGHT;
			else if(H_Shooter_OKForNext)//如果子弹到了自己发射口
				Fighter_State=FIGHTER_STATE.IDLE;
		}
		
		
		// Crazy status on the sprite overrides every targeting result, even when no enemy is near.
		if(gameObject.GetComponent<SpriteInfo>().Artor_Status==ARTOR_STATUS.CRAZY)
			Fighter_State=FIGHTER_STATE.CRAZY;
		

		// The finish flag is cleared as it is read, so the return to IDLE happens once per crazy
		// run.
		if(gameObject.GetComponent<CrazyController>().FlagFinishCrazy)//如果狂化已经完成
		{
			gameObject.GetComponent<CrazyController>().FlagFinishCrazy = false;
			Fighter_State = FIGHTER_STATE.IDLE;
		}


		Action();
	}
	
	// 功能性调用
	private void Action()
	{
		// No state runs after a win or loss, and ShowIdleMode forces Idle whatever Fighter_State
		// holds.
		if (GameData._Win || GameData._Lost)
			return;

		if (gameObject.GetComponent<SpriteInfo>().ShowIdleMode)
		{
			Idle();
			return;
		}

		
		switch(Fighter_State)
		{
		case FIGHTER_STATE.PUT:
			Put();
			break;
		case FIGHTER_STATE.IDLE:
			Idle();
			break;
		case FIGHTER_STATE.FIGHT:
			Fight();
			break;
		case FIGHTER_STATE.CRAZY:
			Crazy();
			break;
		case FIGHTER_STATE.UPROOT:
			Uproot();
			break;
		case FIGHTER_STATE.DEAD:
			Dead();
			break;
		default:break;
		}
	}
	
	void OnEnable()//从其他状态进入
	{
		// Raising StatusChange makes the next state handler treat its state as newly entered.
		StatusChange=true;
	}
	
	#region MotionToPerform
	
	/// <summary>
	/// Fires one normal volley. Bullets from FirePoint1 get state 2 and Row+1, from FirePoint2
	/// state 1 and Row-1, and from FirePoint3 state 0 and the own Row, each row also written to
	/// WeaponInfo. With WeaponCountOneTime 2 in row 3 that is six bullets, two each for rows 2, 3
	/// and 4.
	/// </summary>
	private void Fire_H_Shooter1()//攻击
	{
		if (GameData._Win || GameData._Lost)
			return;
		
		// Restarting this clock is what keeps FixedUpdate out of FIGHT until FireRate has passed
		// again.
		H_Shooter_FireStartTime=Time.time; //计时
		// The spacing is zero, so every bullet of a volley spawns on the same fire point; the 0.1 z
		// offset only puts it in front of the shooter.
		float spacing=0;
		
		if(Row!=5)//下面一行
		{
			for(int i=0;i<WeaponCountOneTime;i++)
			{
				GameObject bullet=(GameObject)Instantiate(WeaponPrefab,new Vector3(FirePoint1.x+i*spacing,FirePoint1.y+i*spacing,FirePoint1.z-0.1f-i*spacing),Quaternion.identity);
				bullet.GetComponent<Weapon_H_ShooterBullet>().SetState(2);
				bullet.GetComponent<Weapon_H_ShooterBullet>().SetEuler(FireMaxAngle);
				bullet.GetComponent<Weapon_H_ShooterBullet>().SetFireUp(FireUp);
				bullet.GetComponent<Weapon_H_ShooterBullet>().SetFireDown(FireDown);
				bullet.GetComponent<Weapon_H_ShooterBullet>().Row=Row+1;
				bullet.GetComponent<WeaponInfo>().Row=Row+1;
				bullet.GetComponent<Weapon_H_ShooterBullet>().ID=WeaponID;
				bullet.SetActive(true);
			}
		}
		
		if(Row!=1)//上面一行
		{
			for(int i=0;i<WeaponCountOneTime;i++)
			{
				GameObject bullet=(GameObject)Instantiate(WeaponPrefab,new Vector3(FirePoint2.x+i*spacing,FirePoint2.y+i*spacing,FirePoint2.z-0.1f-i*spacing),Quaternion.identity) ;
				bullet.GetComponent<Weapon_H_ShooterBullet>().SetState(1);
				bullet.GetComponent<Weapon_H_ShooterBullet>().SetEuler(FireMaxAngle);
				bullet.GetComponent<Weapon_H_ShooterBullet>().SetFireUp(FireUp);
				bullet.GetComponent<Weapon_H_ShooterBullet>().SetFireDown(FireDown);
				bullet.GetComponent<Weapon_H_ShooterBullet>().Row=Row-1;
				bullet.GetComponent<WeaponInfo>().Row=Row-1;
				bullet.GetComponent<Weapon_H_ShooterBullet>().ID=WeaponID;
				bullet.SetActive(true);
			}
		}
		
		for(int i=0;i<WeaponCountOneTime;i++)//最中间
		{
			GameObject bullet=(GameObject)Instantiate(WeaponPrefab,new Vector3(FirePoint3.x+i*spacing,FirePoint3.y+i*spacing,FirePoint3.z-0.1f-i*spacing),Quaternion.identity);
			bullet.GetComponent<Weapon_H_ShooterBullet>().SetState(0);
			bullet.GetComponent<Weapon_H_ShooterBullet>().SetEuler(FireMaxAngle);
			bullet.GetComponent<Weapon_H_ShooterBullet>().SetFireUp(FireUp);
			bullet.GetComponent<Weapon_H_ShooterBullet>().SetFireDown(FireDown);
			bullet.GetComponent<Weapon_H_ShooterBullet>().Row=Row;
			bullet.GetComponent<WeaponInfo>().Row=Row;
			bullet.GetComponent<Weapon_H_ShooterBullet>().ID=WeaponID;
			bullet.SetActive(true);
		}
	}
	
	
	//狂化模式热
	public void Crazy()//狂化
	{
		// BeginDoCrazy makes this setup one-shot: the controller is started and the sweep angle,
		// step and volley count are reset only on the first call after the flag is set.
		if (BeginDoCrazy) 
		{
			BeginDoCrazy = false;
			
			gameObject.GetComponent<CrazyController>().Crazy();
			FireCrazyAngle=5;
			FireCrazyAngleStep=5;
			CrazyVolleyCount=0;
		}
		
		// The state drops back to IDLE as soon as the sprite leaves CRAZY status.
		if(gameObject.GetComponent<SpriteInfo>().Artor_Status!=ARTOR_STATUS.CRAZY)
			Fighter_State=FIGHTER_STATE.IDLE;
	}
	
	/// <summary>
	/// Each crazy volley advances the sweep first. From 5 with step 5, the angles are 10, 15, and
	/// so on up to 60, where the step turns to -5, so later volleys use 55, 50 and onward. The
	/// equality test hits because the angle moves in whole steps of 5 from 5. Unlike the normal
	/// volley, the upper and lower lanes here fire even at the board edges.
	/// </summary>
	private void H_Shooter_Crazying()
	{
		float spacing=0;
		FireCrazyAngle+=FireCrazyAngleStep;
		
		if(FireCrazyAngle==60)
			FireCrazyAngleStep=-FireCrazyAngleStep;
		
		CrazyVolleyCount++;
		
		//下面一行
		for(int i=0;i<WeaponCountOneTime;i++)
		{
			GameObject bullet=(GameObject)Instantiate(WeaponPrefab,new Vector3(FirePoint1.x+i*spacing,FirePoint1.y+i*spacing,FirePoint1.z-0.1f-i*spacing),Quaternion.identity);
			
			bullet.GetComponent<Weapon_H_ShooterBullet>().SetState(2);
			bullet.GetComponent<Weapon_H_ShooterBullet>().SetEuler(FireCrazyAngle);
			bullet.GetComponent<Weapon_H_ShooterBullet>().SetFireUp(FireUp);
			bullet.GetComponent<Weapon_H_ShooterBullet>().SetCrazy(true);
			bullet.GetComponent<Weapon_H_ShooterBullet>().SetFireDown(FireDown);
			bullet.GetComponent<Weapon_H_ShooterBullet>().ID=WeaponID;
			bullet.SetActive(true);
		}

		//上面一行
		for(int i=0;i<WeaponCountOneTime;i++)
		{
			GameObject bullet=(GameObject)Instantiate(WeaponPrefab,new Vector3(FirePoint2.x+i*spacing,FirePoint2.y+i*spacing,FirePoint2.z-0.1f-i*spacing),Quaternion.identity) ;
			bullet.GetComponent<Weapon_H_ShooterBullet>().SetState(1);
			bullet.GetComponent<Weapon_H_ShooterBullet>().SetEuler(FireCrazyAngle);
			bullet.GetComponent<Weapon_H_ShooterBullet>().SetFireUp(FireUp);
			bullet.GetComponent<Weapon_H_ShooterBullet>().SetCrazy(true);
			bullet.GetComponent<Weapon_H_ShooterBullet>().SetFireDown(FireDown);
			bullet.GetComponent<Weapon_H_ShooterBullet>().ID=WeaponID;
			bullet.SetActive(true);
		}

		//最中间
		if(CrazyVolleyCount%2==0)
		{
			for(int i=0;i<WeaponCountOneTime;i++)
			{
				GameObject bullet=(GameObject)Instantiate(WeaponPrefab,new Vector3(FirePoint3.x+i*spacing,FirePoint3.y+i*spacing,FirePoint3.z-0.1f-i*spacing),Quaternion.identity);
				bullet.GetComponent<Weapon_H_ShooterBullet>().SetState(0);
				bullet.GetComponent<Weapon_H_ShooterBullet>().SetEuler(FireCrazyAngle);
				bullet.GetComponent<Weapon_H_ShooterBullet>().SetFireUp(FireUp);
				bullet.GetComponent<Weapon_H_ShooterBullet>().SetCrazy(true);
				bullet.GetComponent<Weapon_H_ShooterBullet>().SetFireDown(FireDown);
				bullet.GetComponent<Weapon_H_ShooterBullet>().ID=WeaponID;
				bullet.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Puts the sweep back at 5 with a +5 step, the same values Crazy sets, so the next crazy run
	/// starts its sweep from the beginning.
	/// </summary>
	private void F_Shooter_AfterCrazy()
	{
		FireCrazyAngle=5;
		FireCrazyAngleStep=5;
	}
	

	/// <summary>
	/// Ends an attack by clearing StatusChange and going IDLE; FixedUpdate picks FIGHT again once
	/// FireRate has passed and an enemy is still near.
	/// </summary>
	private void Fire_H_AfterFight()
	{
		StatusChange=false;
		Fighter_State=FIGHTER_STATE.IDLE;
	}
	
	void OnDestroy()
	{
		// The slot is cleared only if it still points at this shooter, so a slot holding another
		// object is left alone.
		if(GroundClipObj!=null && GroundClipObj.GetComponent<GroundClipController>().PlantObj==gameObject)
		   GroundClipObj.GetComponent<GroundClipController>().PlantObj=null;
		
		if(gameObject.GetComponent<CrazyController>().CrazyObj!=null)
		    Destroy(gameObject.GetComponent<CrazyController>().CrazyObj);
		
		// Every destruction, however caused, adds one to GameData._GameLostMarks.
		GameData._GameLostMarks++;
	}
	
	#endregion
}
