/*
 * Controls a one-shot leaping fighter. Start derives its reach from the ground cell spacing.
 * FixedUpdate latches the first same-row enemy within that reach and switches to FIGHT, and Fight
 * plays the attack animation. SetAttackState and SetAttackStateEnd bracket the leap, during which
 * FixedUpdate moves the fighter toward the stored target; after landing, the trigger kills enemies
 * in its row, and AfterAttack frees the ground slot and destroys the fighter. In crazy mode
 * Crazying1 spawns two F_Jelly_Crazy bombs at targets picked by two row searches.
 */
using UnityEngine;

public class F_Jelly_Comtroller : FighterBase 
{
	private float Jelly_StartTime;


	/// <summary>
	/// Reach in world units, one and a half ground cells wide.
	/// </summary>
	private float Range;
	private bool StateAttack;
	private bool FindedEmeny;
	/// <summary>
	/// Target position shared by the leap and by Crazying1, which overwrites it with each bomb
	/// target.
	/// </summary>
	private float TargetX,TargetY,TargetZ;
	private float BaseX,BaseY,BaseZ;
	private  int CrazyCount;

	

	/// <summary>
	/// Armed by SetAttackStateEnd; until then OnTriggerEnter kills nothing.
	/// </summary>
	private bool  CanKill;

	private bool  HasInit1;
	private bool  BeginCrazy;

	private float AttackStartTime;
	
	private int TargetRow;

	// Use this for initialization
	void Start () 
	{
		Jelly_StartTime=Time.time;
		
		GameObject Ground=GameObject.Find("GroundManager");
		// Cell spacing is measured between the cells at indices 3 and 4 of the row at index 2;
		// cells 1.2 units apart give a Range of 1.8.
		Range=Mathf.Abs(Ground.GetComponent<GroundController>().RowManager[2].GetComponent<GroundRowController>().GroundRow[3].transform.position.x-
						Ground.GetComponent<GroundController>().RowManager[2].GetComponent<GroundRowController>().GroundRow[4].transform.position.x);
		Range=Range*1.5f;
		
		// Crazying1 places its fallback bombs 1.8 to the right of and 0.3 above this base
		// position.
		BaseX=transform.position.x;
		BaseY=transform.position.y;
		BaseZ=transform.position.z;
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		if (GameData._PlayerPause) //如果游戏暂停
			return;
		
		if (Time.time-Jelly_StartTime<0.3f)//如果还在播放种植动画
			return;
		
		Init();
		
		if(GroundClipObj!=null)
			if(Row != GroundClipObj.GetComponent<GroundClipController>().Row)
		{
			Row   =GroundClipObj.GetComponent<GroundClipController>().Row;
			gameObject.GetComponent<SpriteInfo>().Row=Row;
		}
		
		if (Fighter_State == FIGHTER_STATE.UPROOT)  //如果被铲除
		{
			Fighter_State = FIGHTER_STATE.UPROOT;
			
			Uproot();
			return;
		}
		
		Action();
		
		if(GroundClipObj!=null)
		if(Row != GroundClipObj.GetComponent<GroundClipController>().Row)
		{
			Row   =GroundClipObj.GetComponent<GroundClipController>().Row;
			gameObject.GetComponent<SpriteInfo>().Row=Row;
		}
		
		//寻找同行敌人
		if(!FindEnemy())
			Fighter_State=FIGHTER_STATE.IDLE;
		else
		{
			Fighter_State=FIGHTER_STATE.FIGHT;
		}
		
		
		if(gameObject.GetComponent<SpriteInfo>().Artor_Status==ARTOR_STATUS.CRAZY)
			Fighter_State=FIGHTER_STATE.CRAZY;
		
		
		if(StateAttack)//如果像对敌
		{
			// Progress grows with elapsed time scaled by fixedDeltaTime. At the usual 0.02 s step
			// it rises by about 0.727 per second, giving 0.36 after 0.5 s, and is capped at 1
			// after about 1.38 s. Each Lerp starts from the current position, so the fighter
			// closes that fraction of the remaining gap every tick and arrives sooner than a
			// straight blend would.
			float progress = (Time.time-AttackStartTime)*Time.fixedDeltaTime* 31.25f / 0.86f; //根据4.4/0.05(s) 来确定浮点数
			if(progress>1f)
				progress=1f;
				
			transform.position = new Vector3(Mathf.Lerp(transform.position.x,TargetX,progress),
												Mathf.Lerp(transform.position.y,TargetY,progress),
												Mathf.Lerp(transform.position.z,TargetZ,progress));
		}
		
		Action();
	}
	
	/// <summary>
	/// Takes the first enemy the row tag search returns whose horizontal distance, on either side,
	/// is under Range, which is not necessarily the closest one. The coordinates are copied once
	/// and never refreshed, so a moving enemy leaves the stored target behind.
	/// </summary>
	private bool FindEnemy()//搜索同行最近敌人
	{
		if(!FindedEmeny)
		{
			GameObject[] EnemysInRow=GameObject.FindGameObjectsWithTag("EnemyRow_"+Row);
			foreach(GameObject enemy in EnemysInRow)
			{
				float distance=Mathf.Abs(enemy.transform.position.x-gameObject.transform.position.x);
				if(distance<Range)
				{
					TargetX=enemy.transform.position.x;
					TargetY=enemy.transform.position.y;
					TargetZ=enemy.transform.position.z;
					FindedEmeny=true;
					return true;
				}
			}
		}
		else
			return true;
		
		return false;
	}
	
	//功能性调用
	private void Action()
	{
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
		StatusChange=true;
	}
	
	#region MotionToPerform
	
	/// <summary>
	/// StatusChange makes this one-shot: the attack animation starts at 1.6 times speed on the
	/// first FIGHT call, and repeated calls leave it playing.
	/// </summary>
	public void Fight()
	{
		if(StatusChange)
		{	
			StatusChange=false;

			animation[PrefabName+"_attack"].speed=1.6f;
			animation.Play(PrefabName+"_attack");
		}
	}
	
	private void AfterAttack()//攻击之后销毁自己
	{
		GameObject Ground=GameObject.Find("GroundManager");//清除种植物品
		// Row and Col are 1-based, hence the -1 on both indices into the ground grid.
		Ground.GetComponent<GroundController>().RowManager[Row-1].GetComponent<GroundRowController>().GroundRow[Col-1].GetComponent<GroundClipController>().PlantObj=null;

		Destroy(gameObject);
	}
	
	private void DestrySelf()
	{
		Destroy(gameObject);
	}
	
	
	private void SetAttackState()
	{
		StateAttack=true;
		AttackStartTime=Time.time;
		
		// The collider stays off for the whole leap, so no trigger contacts happen in mid-flight.
		gameObject.collider.enabled=false;
	}
	
	private void SetAttackStateEnd()
	{
		StateAttack=false;
		
		// Turning the collider back on together with CanKill lets OnTriggerEnter hit whatever
		// overlaps the landing spot.
		gameObject.collider.enabled=true;

		CanKill=true;
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Only objects on layer 12 that share this fighter's SpriteInfo row are killed, by setting
		// Health.Dead directly rather than by dealing damage.
		if(CanKill && (other.gameObject.layer == 12))
			if(gameObject.GetComponent<SpriteInfo>().Row==other.gameObject.GetComponent<SpriteInfo>().Row)
				other.gameObject.GetComponent<Health>().Dead=true;
	}
	
	
	//狂化状态
	private void Crazying1()
	{
		// With Row 3 and enemies only in rows 2 and 4, this search picks row 4 and the second
		// search picks row 2, so the two bombs split across both rows. With no enemies anywhere,
		// both bombs land at the base offset in the fighter's own row.
		if(!FindCrazyEnemy())
		{
			TargetX=BaseX+1.8f;
			TargetY=BaseY+0.3f;
			TargetZ=BaseZ;
			TargetRow = Row;
		}
		
		// The prefab is loaded from Resources on each call and reused for both bombs.
		GameObject BombPrefab1 = Resources.Load ("Prefabs/Fighters/Jelly_Crazy", typeof(GameObject)) as GameObject;//爆炸1
		
		GameObject BombObj_1 = (GameObject)Instantiate(BombPrefab1, new Vector3(TargetX,TargetY,TargetZ),Quaternion.identity);
		BombObj_1.GetComponent<F_Jelly_Crazy>().Row = TargetRow;
		
		if(!FindCrazyEnemy1())
		{
			TargetX=BaseX+1.8f;
			TargetY=BaseY+0.3f;
			TargetZ=BaseZ;
			TargetRow = Row;
		}

		
		GameObject BombObj_2 = (GameObject)Instantiate(BombPrefab1, new Vector3(TargetX,TargetY,TargetZ),Quaternion.identity);
		BombObj_2.GetComponent<F_Jelly_Crazy>().Row = TargetRow;
	}
	
	/// <summary>
	/// Scans from the fighter's own row down to row 5, then wraps to rows 1 through Row-1; the
	/// target is the first object the tag search returns in the first non-empty row, raised 0.3 in
	/// y.
	/// </summary>
	private bool FindCrazyEnemy()//玩家停止状态检测,从自己的row开始检测
	{
		int Begin=Row;
		for(int i=Begin;i<=5;i++)
		{
			GameObject[] enemiesInRow=GameObject.FindGameObjectsWithTag("EnemyRow_"+i);
			
			if(enemiesInRow.Length>0)
			{
				TargetX=enemiesInRow[0].transform.position.x;
				TargetY=enemiesInRow[0].transform.position.y+0.3f;
				TargetZ=enemiesInRow[0].transform.position.z;
				TargetRow = i;
				return true;
			}
		}
		
		for(int i=1;i<Begin;i++)
		{
			GameObject[] enemiesInRow=GameObject.FindGameObjectsWithTag("EnemyRow_"+i);
			
			if(enemiesInRow.Length>0)
			{
				TargetX=enemiesInRow[0].transform.position.x;
				TargetY=enemiesInRow[0].transform.position.y+0.3f;
				TargetZ=enemiesInRow[0].transform.position.z;
				TargetRow = i;
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Scans the rows above the fighter first, starting at row 1, then its own row down to 5, so
	/// with enemies both above and below it picks a different row than FindCrazyEnemy.
	/// </summary>
	private bool FindCrazyEnemy1()//玩家停止状态检测,从自己的row开始检测
	{
		int Begin=Row;
		//向上寻找
		for(int i=1;i<Begin;i++)
		{
			GameObject[] enemiesInRow=GameObject.FindGameObjectsWithTag("EnemyRow_"+i);
			
			if(enemiesInRow.Length>0)
			{
				TargetX=enemiesInRow[0].transform.position.x;
				TargetY=enemiesInRow[0].transform.position.y+0.3f;
				TargetZ=enemiesInRow[0].transform.position.z;
				TargetRow = i;
				return true;
			}
		}
		
		//向下寻找
		for(int i=Begin;i<=5;i++)
		{
			GameObject[] enemiesInRow=GameObject.FindGameObjectsWithTag("EnemyRow_"+i);
			
			if(enemiesInRow.Length>0)
			{
				TargetX=enemiesInRow[0].transform.position.x;
				TargetY=enemiesInRow[0].transform.position.y+0.3f;
				TargetZ=enemiesInRow[0].transform.position.z;
				TargetRow = i;
				return true;
			}
		}
		
		return false;
	}
	
	void OnDestroy()
	{
		if(GroundClipObj!=null && GroundClipObj.GetComponent<GroundClipController>().PlantObj==gameObject)
			GroundClipObj.GetComponent<GroundClipController>().PlantObj=null;
		
		if(gameObject.GetComponent<CrazyController>().CrazyObj!=null)
			Destroy(gameObject.GetComponent<CrazyController>().CrazyObj);
		
		GameData._GameLostMarks++;
	}
	
	#endregion
}
