/*
 * Controls a gas fighter that attacks its own row and the rows numbered one above and one below
 * it. FixedUpdate waits out a pause and a 0.3 s warm-up, then syncs its row from the ground clip.
 * It sets the state from death, uproot, FindEnemy, the FireRate cooldown and the crazy status, and
 * runs Action both before and after that choice. Fire_Gas spawns normal projectiles into up to
 * three lanes. The crazy sequence steps through Gas_Crazy1, Gas_Crazy2 and Gas_Crazy3 by playing
 * named clips, and Gas_Crazy_Fire places area bombs on up to nine tiles ahead. Rows are treated as
 * numbered 1 to 5, and rows 1 and 5 each lack one neighbour.
 */
using UnityEngine;

public class F_Gas_Controller : FighterBase {
	
	/// <summary>
	/// Time of the last Fire_Gas; the cooldown against FireRate is measured from here.
	/// </summary>
	private float Gas_FireStartTime = 0;
	private bool Gas_OKForNext = false;
	/// <summary>
	/// World positions are copied once in Start and, being Vector3 values, do not follow the
	/// fighter if it moves later. FirePoint1 feeds the Row-1 lane, FirePoint2 the own row and
	/// FirePoint3 the Row+1 lane.
	/// </summary>
	private Vector3 FirePoint1;
	private Vector3 FirePoint2;
	private Vector3 FirePoint3;
	
	
	//====body
	void Start () {		
		StartTime = Time.time;
		
		// The search includes the root object, and when names repeat the last match is kept.
		foreach(Transform child in gameObject.GetComponentsInChildren<Transform>())
		{
			if(child.gameObject.name == "FirePoint1")
			{
				FirePoint1 = child.position;
				continue;
			}
			if(child.gameObject.name == "FirePoint2")
			{
				FirePoint2 = child.position;
				continue;
			}
			if(child.gameObject.name == "FirePoint3")
			{
				FirePoint3 = child.position;
				continue;
			}
		}
		
		StatusChange = true;
	}
	
	//根据状态穿件子弹
	void FixedUpdate () {
		if(GameData._PlayerPause)
			return;
		//只有当前时间大于开始时间才会执行
		if(Time.time - StartTime < 0.3f)
			return;
		
		Init();
		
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
		
		// FindEnemy looks at up to three rows, so a target in range in a neighbouring row alone is
		// enough to leave IDLE.
		if(!FindEnemy())
		{
			Fighter_State = FIGHTER_STATE.IDLE;
		}
		
		if(FindEnemy())
		{
			// Example: FireRate 2 and last shot at 5.0; from just after 7.0, an enemy in range
			// switches the state to FIGHT.
			if(Time.time - Gas_FireStartTime > FireRate)
				Fighter_State = FIGHTER_STATE.FIGHT;
			else if(Gas_OKForNext)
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
	bool FindEnemy()
	{
		// An enemy counts when its x is below the fighter's x plus 2.1. With the fighter at x = 3,
		// an enemy at 5.0 qualifies and one at 5.2 does not. Enemies at lower x, behind the
		// fighter, count as well.
		GameObject[] enemyObjs = GameObject.FindGameObjectsWithTag("EnemyRow_"+Row);
		if(enemyObjs.Length > 0)
		{
			foreach(GameObject enemy in enemyObjs)
			{
				if(enemy.transform.position.x < gameObject.transform.position.x + 2.1f)
					return true;
			}
		}
		//第一行
		if(Row != 1)
		{
			// Row 1 has no Row-1 lane, so this search is skipped there; the guard on 5 below skips
			// the Row+1 lane the same way.
			GameObject[] enemyObjs2 = GameObject.FindGameObjectsWithTag("EnemyRow_"+(Row-1));
			if(enemyObjs2.Length > 0)
			{
				foreach(GameObject enemy in enemyObjs2)
				{
					if(enemy.transform.position.x < gameObject.transform.position.x + 2.1f)
						return true;
				}
			}
		}
		//第五行
		if(Row != 5)
		{
			GameObject[] enemyObjs2 = GameObject.FindGameObjectsWithTag("EnemyRow_"+(Row+1));
			if(enemyObjs2.Length > 0)
			{
				foreach(GameObject enemy in enemyObjs2)
				{
					if(enemy.transform.position.x < gameObject.transform.position.x + 2.1f)
						return true;
				}
			}
		}
		// Reached only when no tagged enemy is in range in any of the searched rows.
		return false;
	}
	
	void Action()
	{
		// Once the game is won or lost nothing is dispatched, and ShowIdleMode forces Idle over
		// any state.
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
	
	void Fire_Gas()
	{
		// After a win or loss nothing spawns, and the cooldown time is not updated either.
		if(GameData._Win || GameData._Lost)
			return;
		// The cooldown counts from the shot.
		Gas_FireStartTime = Time.time;
		// With spacing 0, every projectile of one lane spawns at the same point, 0.1 in front of
		// its fire point in z; WeaponCountOneTime only sets how many stack there.
		float spacing = 0.0f;
		
		
		//发送给上一行
		if(Row != 5)
		{
			// The Row+1 lane is skipped on row 5 and the Row-1 lane on row 1, while the own row is
			// always served. Example: on row 1 with WeaponCountOneTime 2, four projectiles spawn,
			// two for row 2 and two for row 1.
			for(int i = 0; i < WeaponCountOneTime; i++)
			{
				GameObject WeaponObj = (GameObject)Instantiate(WeaponPrefab,new Vector3(FirePoint3.x + i*spacing, FirePoint3.y+i*spacing, FirePoint3.z-0.1f - i*spacing), Quaternion.identity);
				WeaponObj.GetComponent<Weapon_Gas>().Row = Row + 1;
				WeaponObj.GetComponent<WeaponInfo>().Row = Row + 1;
				WeaponObj.GetComponent<Weapon_Gas>().ID = WeaponID;
				WeaponObj.SetActive(true);
			}
		}
		//发送给下一行
		if(Row != 1)
		{
			for(int i = 0; i < WeaponCountOneTime; i++)
			{
				GameObject WeaponObj = (GameObject)Instantiate(WeaponPrefab,new Vector3(FirePoint1.x + i*spacing, FirePoint1.y+i*spacing, FirePoint1.z-0.1f - i*spacing), Quaternion.identity);
				WeaponObj.GetComponent<Weapon_Gas>().Row = Row - 1;
				WeaponObj.GetComponent<WeaponInfo>().Row = Row - 1;
				WeaponObj.GetComponent<Weapon_Gas>().ID = WeaponID;
				WeaponObj.SetActive(true);
			}
		}
		
		//给当前行发送
		for(int i = 0; i < WeaponCountOneTime; i++)
		{
			GameObject WeaponObj = (GameObject)Instantiate(WeaponPrefab,new Vector3(FirePoint2.x + i*spacing, FirePoint2.y+i*spacing, FirePoint2.z-0.1f - i*spacing), Quaternion.identity);
			WeaponObj.GetComponent<Weapon_Gas>().Row = Row;
			WeaponObj.GetComponent<WeaponInfo>().Row = Row;
			WeaponObj.GetComponent<Weapon_Gas>().ID = WeaponID;
			WeaponObj.SetActive(true);
		}
	}
	
	void Gas_Crazy1()
	{
		// Each step of the crazy chain plays the next named clip, and Gas_Crazy3 ends the chain.
		animation.Play("Gas_crazy2");
	}
	
	void Gas_Crazy_Fire()
	{
		// Looked up by name on every call; its GroundController tile arrays supply the bomb
		// positions.
		GameObject groundManager = GameObject.Find("GroundManager");
		//其他行的地图
		if(Row != 1)
		{
			// RowManager is indexed one below the row number, so RowManager[Row-2] holds row
			// Row-1. Likewise GroundRow[Col] is the tile passed to SetPostion as Col+1, so bombs
			// cover tiles Col+1 to Col+3, and any with a number of 10 or more is skipped.
			if(Col+1 < 10)
			{
				Vector3 tilePosition = groundManager.
					GetComponent<GroundController>().RowManager[Row-2].GetComponent<GroundRowController>().GroundRow[Col].transform.position;
				// The bomb takes the tile's x and y but the fighter's z, so it draws at the
				// fighter's depth.
				GameObject BombObj = (GameObject)Instantiate(CrazyWeaponPrefab, new Vector3(tilePosition.x,tilePosition.y,gameObject.transform.position.z), Quaternion.identity);
				BombObj.GetComponent<Weapon_Gas_Z>().Row = Row-1;
				BombObj.GetComponent<WeaponInfo>().Row = Row-1;
				BombObj.GetComponent<Weapon_Gas_Z>().ID = CrazyWeaponID;
				BombObj.GetComponent<Weapon_Gas_Z>().SetPostion(Row-1,Col + 1);
				// Each bomb also gets its row and column through SetPostion, plus the fighter's
				// CrazyTime.
				BombObj.GetComponent<Weapon_Gas_Z>().SetCrazyTime(CrazyTime);
				BombObj.SetActive(true);
			}
			if(Col+2 < 10)
			{
				Vector3 tilePosition = groundManager.
					GetComponent<GroundController>().RowManager[Row-2].GetComponent<GroundRowController>().GroundRow[Col+1].transform.position;
				GameObject BombObj = (GameObject)Instantiate(CrazyWeaponPrefab, new Vector3(tilePosition.x,tilePosition.y,gameObject.transform.position.z), Quaternion.identity);
				BombObj.GetComponent<Weapon_Gas_Z>().Row = Row-1;
				BombObj.GetComponent<WeaponInfo>().Row = Row-1;
				BombObj.GetComponent<Weapon_Gas_Z>().ID = CrazyWeaponID;
				BombObj.GetComponent<Weapon_Gas_Z>().SetPostion(Row-1,Col + 2);
				BombObj.GetComponent<Weapon_Gas_Z>().SetCrazyTime(CrazyTime);
				BombObj.GetComponent<Weapon_Gas_Z>().SetCrazyTime(CrazyTime);
				BombObj.SetActive(true);
			}
			// Example: with Col 7, Col+1 = 8 and Col+2 = 9 pass but Col+3 = 10 fails, so each row
			// gets two bombs, at GroundRow[7] and GroundRow[8].
			if(Col+3 < 10)
			{
				Vector3 tilePosition = groundManager.
					GetComponent<GroundController>().RowManager[Row-2].GetComponent<GroundRowController>().GroundRow[Col+2].transform.position;
				GameObject BombObj = (GameObject)Instantiate(CrazyWeaponPrefab, new Vector3(tilePosition.x,tilePosition.y,gameObject.transform.position.z), Quaternion.identity);
				BombObj.GetComponent<Weapon_Gas_Z>().Row = Row-1;
				BombObj.GetComponent<WeaponInfo>().Row = Row-1;
				BombObj.GetComponent<Weapon_Gas_Z>().ID = CrazyWeaponID;
				BombObj.GetComponent<Weapon_Gas_Z>().SetPostion(Row-1,Col + 3);
				BombObj.GetComponent<Weapon_Gas_Z>().SetCrazyTime(CrazyTime);
				BombObj.SetActive(true);
			}
		}
		
		//当前行
		if(Col+1 < 10)
		{
			// For the own row, RowManager[Row-1] holds row Row; these bombs are placed whatever
			// the row number.
			Vector3 tilePosition = groundManager.
				GetComponent<GroundController>().RowManager[Row-1].GetComponent<GroundRowController>().GroundRow[Col].transform.position;
			GameObject BombObj = (GameObject)Instantiate(CrazyWeaponPrefab, new Vector3(tilePosition.x,tilePosition.y,gameObject.transform.position.z), Quaternion.identity);
			BombObj.GetComponent<Weapon_Gas_Z>().Row = Row;
			BombObj.GetComponent<WeaponInfo>().Row = Row;
			BombObj.GetComponent<Weapon_Gas_Z>().ID = CrazyWeaponID;
			BombObj.GetComponent<Weapon_Gas_Z>().SetPostion(Row,Col + 1);
			BombObj.GetComponent<Weapon_Gas_Z>().SetCrazyTime(CrazyTime);
			BombObj.SetActive(true);
		}
		if(Col+2 < 10)
		{
			Vector3 tilePosition = groundManager.
				GetComponent<GroundController>().RowManager[Row-1].GetComponent<GroundRowController>().GroundRow[Col+1].transform.position;
			GameObject BombObj = (GameObject)Instantiate(CrazyWeaponPrefab, new Vector3(tilePosition.x,tilePosition.y,gameObject.transform.position.z), Quaternion.identity);
			BombObj.GetComponent<Weapon_Gas_Z>().Row = Row;
			BombObj.GetComponent<WeaponInfo>().Row = Row;
			BombObj.GetComponent<Weapon_Gas_Z>().ID = CrazyWeaponID;
			BombObj.GetComponent<Weapon_Gas_Z>().SetPostion(Row,Col + 2);
			BombObj.GetComponent<Weapon_Gas_Z>().SetCrazyTime(CrazyTime);
			BombObj.SetActive(true);
		}
		if(Col+3 < 10)
		{
			Vector3 tilePosition = groundManager.
				GetComponent<GroundController>().RowManager[Row-1].GetComponent<GroundRowController>().GroundRow[Col+2].transform.position;
			GameObject BombObj = (GameObject)Instantiate(CrazyWeaponPrefab, new Vector3(tilePosition.x,tilePosition.y,gameObject.transform.position.z), Quaternion.identity);
			BombObj.GetComponent<Weapon_Gas_Z>().Row = Row;
			BombObj.GetComponent<WeaponInfo>().Row = Row;
			BombObj.GetComponent<Weapon_Gas_Z>().ID = CrazyWeaponID;
			BombObj.GetComponent<Weapon_Gas_Z>().SetPostion(Row,Col + 3);
			BombObj.GetComponent<Weapon_Gas_Z>().SetCrazyTime(CrazyTime);
			BombObj.SetActive(true);
		}
		
		// RowManager[Row] holds row Row+1, and this block is skipped on row 5. In total a middle
		// row yields up to nine bombs, and rows 1 or 5 up to six.
		if(Row != 5)
		{
			if(Col+1 < 10)
			{
				Vector3 tilePosition = groundManager.
					GetComponent<GroundController>().RowManager[Row].GetComponent<GroundRowController>().GroundRow[Col].transform.position;
				GameObject BombObj = (GameObject)Instantiate(CrazyWeaponPrefab, new Vector3(tilePosition.x,tilePosition.y,gameObject.transform.position.z), Quaternion.identity);
				BombObj.GetComponent<Weapon_Gas_Z>().Row = Row+1;
				BombObj.GetComponent<WeaponInfo>().Row = Row+1;
				BombObj.GetComponent<Weapon_Gas_Z>().ID = CrazyWeaponID;
				BombObj.GetComponent<Weapon_Gas_Z>().SetPostion(Row+1,Col + 1);
				BombObj.GetComponent<Weapon_Gas_Z>().SetCrazyTime(CrazyTime);
				BombObj.SetActive(true);
			}
			if(Col+2 < 10)
			{
				Vector3 tilePosition = groundManager.
					GetComponent<GroundController>().RowManager[Row].GetComponent<GroundRowController>().GroundRow[Col+1].transform.position;
				GameObject BombObj = (GameObject)Instantiate(CrazyWeaponPrefab, new Vector3(tilePosition.x,tilePosition.y,gameObject.transform.position.z), Quaternion.identity);
				BombObj.GetComponent<Weapon_Gas_Z>().Row = Row+1;
				BombObj.GetComponent<WeaponInfo>().Row = Row+1;
				BombObj.GetComponent<Weapon_Gas_Z>().ID = CrazyWeaponID;
				BombObj.GetComponent<Weapon_Gas_Z>().SetPostion(Row+1,Col + 2);
				BombObj.GetComponent<Weapon_Gas_Z>().SetCrazyTime(CrazyTime);
				BombObj.SetActive(true);
			}
			if(Col+3 < 10)
			{
				Vector3 tilePosition = groundManager.
					GetComponent<GroundController>().RowManager[Row].GetComponent<GroundRowController>().GroundRow[Col+2].transform.position;
				GameObject BombObj = (GameObject)Instantiate(CrazyWeaponPrefab, new Vector3(tilePosition.x,tilePosition.y,gameObject.transform.position.z), Quaternion.identity);
				BombObj.GetComponent<Weapon_Gas_Z>().Row = Row+1;
				BombObj.GetComponent<WeaponInfo>().Row = Row+1;
				BombObj.GetComponent<Weapon_Gas_Z>().ID = CrazyWeaponID;
				BombObj.GetComponent<Weapon_Gas_Z>().SetPostion(Row+1,Col + 3);
				BombObj.GetComponent<Weapon_Gas_Z>().SetCrazyTime(CrazyTime);
				BombObj.SetActive(true);
			}
		}
	}
	
	void Gas_Crazy2()
	{
		animation.Play("Gas_crazy3");
	}
	
	void Gas_Crazy3()
	{
		// Last step of the crazy chain: it returns the state to IDLE, and the next FixedUpdate
		// chooses again.
		Fighter_State = FIGHTER_STATE.IDLE;
	}
	
	void OnDestroy()
	{
		// Frees the ground clip only if it still points at this object, then removes the crazy
		// object if present and increments _GameLostMarks.
		if(GroundClipObj != null && GroundClipObj.GetComponent<GroundClipController>().PlantObj == gameObject)
			GroundClipObj.GetComponent<GroundClipController>().PlantObj = null;
		
		if(gameObject.GetComponent<CrazyController>().CrazyObj != null)
			Destroy(gameObject.GetComponent<CrazyController>().CrazyObj);
		
		GameData._GameLostMarks++;
	}
}
