/*
 * Controls a fighter that shoots at enemies ahead of it in its own row and, in crazy mode, drops
 * weapons onto up to three enemies anywhere on the field. FixedUpdate waits 0.3 s after Start,
 * syncs Row, then chooses IDLE or FIGHT from the enemies tagged for its row and the FireRate
 * cooldown, lets crazy status override, and runs Action before and after. F_Toaster_Fire starts
 * the cooldown and schedules SendEgg shots from the FirePoint child found in Start.
 * F_Toaster_AfterPut and F_Toaster_AfterFire return the fighter to IDLE with StatusChange cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class F_Toaster_Controller : FighterBase
{

	/// <summary>
	/// Time of the last F_Toaster_Fire; FixedUpdate does not choose FIGHT again until FireRate has
	/// passed since it.
	/// </summary>
	private float F_Toaster_FireStartTime;
	/// <summary>
	/// Set after placement or a shot; while true during the cooldown, FixedUpdate keeps the state
	/// IDLE.
	/// </summary>
	private bool F_Toaster_OKForNext;
	private Transform F_Toaster_FirePoint;

	
	// Use this for initialization
	void Start () {
		StartTime = Time.time;
		StatusChange = true;
		// The last active Transform named FirePoint, this object included, becomes the spawn point
		// for SendEgg.
		foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
		{
			if (child.gameObject.name == "FirePoint")
			{
				F_Toaster_FirePoint = child;
			}
		}
	} // Start
	

	void FixedUpdate () {
		if (GameData._PlayerPause) // 게임이 정지 되었으면 실행 중지
		{
			return;
		}
		
		// Check Radius After Put
		if (Time.time - StartTime < 0.3f)
		{
			return;
		}

		Init(); // Init Fighter Data
		
		// Ground
		if (GroundClipObj != null)
			if (Row != GroundClipObj.GetComponent<GroundClipController>().Row) // 이동후 Row 셋트
			{
				Row = GroundClipObj.GetComponent<GroundClipController>().Row;
				gameObject.GetComponent<SpriteInfo>().Row = Row;

			}
		
		// Find Enemy =======================================================
		if (health.Dead)
		{
			// Later steps in this tick can still assign another state, for example IDLE when the
			// row is empty.
			Fighter_State = FIGHTER_STATE.DEAD;
		}
		
		// Uproot
		if (Fighter_State == FIGHTER_STATE.UPROOT)
		{
			Fighter_State = FIGHTER_STATE.UPROOT;
			Uproot ();
			return;
		}

		// Acts on last tick's state; the call at the end uses the state chosen below.
		Action (); // 초기 대기 값 실행
		
		GameObject[] EnemyList = GameObject.FindGameObjectsWithTag ("EnemyRow_"+Row);
		if (EnemyList.Length == 0) // 자기열에 적이 없으면 대기
		{
			Fighter_State = FIGHTER_STATE.IDLE;
		}
		
		if (EnemyList.Length > 0) // 자기 적열에 적이 있는지 찾음
		{
			// 발사 중인지 확인
			if (Time.time - F_Toaster_FireStartTime > FireRate)
			{
				// Only enemies with a larger x than the fighter lead to FIGHT; with enemies only
				// behind it the fighter idles.
				bool CheckForFire = false; // 전투 모드 체크
				foreach (GameObject enemy in EnemyList)
				{
					if (enemy.transform.position.x > gameObject.transform.position.x) // 오브젝트보다 크면 전투 모드
					{
						CheckForFire = true;
						break;
					}
				}
				
				if (CheckForFire) // 전투 모드 Before Fire
				{
					Fighter_State = FIGHTER_STATE.FIGHT;
				}
				else
				{
					Fighter_State = FIGHTER_STATE.IDLE;
				}
			}
			
			// 발사 후 다음 발사 까지 기다림
			else if (F_Toaster_OKForNext)
			{
				// During the cooldown the state drops to IDLE; if F_Toaster_OKForNext is false the
				// previous state is kept.
				Fighter_State = FIGHTER_STATE.IDLE;
			}
		}
		// Find Enemy =======================================================
		
		
		// 폭주 마크 서치
		if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY)
		{
			Fighter_State = FIGHTER_STATE.CRAZY;
		}
		
		// 폭주 끝 마크 서치
		if (gameObject.GetComponent<CrazyController>().FlagFinishCrazy) // 가이아 폭주 중지시
		{
			// The flag is consumed at once, so the return to IDLE happens on a single tick.
			gameObject.GetComponent<CrazyController>().FlagFinishCrazy = false;
			Fighter_State = FIGHTER_STATE.IDLE;
		}
		
		
		Action (); // 전투 추이 실행
	} // Update
	
	
	
	
	
	
	// 상태값
	void Action ()
	{
		// 게임 이김
		if (GameData._Win || GameData._Lost)
		{
			return;
		}
		
		if (gameObject.GetComponent<SpriteInfo>().ShowIdleMode)
		{
			Idle ();
			return;
		}
		
		switch (Fighter_State)
		{
			case FIGHTER_STATE.PUT :
				Put();		
				break;
					
			case FIGHTER_STATE.IDLE :
				Idle ();
				break;
				
			case FIGHTER_STATE.FIGHT :
				Fight();
				break;
				
			case FIGHTER_STATE.CRAZY :
				Crazy();
				break;
				
			case FIGHTER_STATE.UPROOT :
				Uproot();
				break;
				
			case FIGHTER_STATE.DEAD :
				Dead();
				break;
					
			default :
				break;
		}
	} // Fighter_state

	
	
	
	
	
	void OnEnable()
	{
		StatusChange = true;
	} // OnEnable
	
	
	
	
	
	// Event On End Put Animation
	void F_Toaster_AfterPut ()
	{
		Fighter_State = FIGHTER_STATE.IDLE;
		// Cleared after the setter, which has just raised it; the same order holds in the fire
		// handlers.
		StatusChange = false;
		F_Toaster_OKForNext = true;
	} // F_Toaster_AfterPut
	

	
	
	
	
	void F_Toaster_Fire ()
	{
		if (GameData._Win || GameData._Lost)
		{
			return;
		}
		
		// Change Status Time
		F_Toaster_FireStartTime = Time.time;
		

		// The cooldown counts from the first shot; with WeaponCountOneTime 3 the shots leave at 0,
		// 0.1 and 0.2 s.
		for (int i = 0; i < WeaponCountOneTime; i++) // 몇개 낼 것인지 설정
		{
			Invoke ("SendEgg", i*0.1f);
		}

		StatusChange = false;
		Fighter_State = FIGHTER_STATE.IDLE;
		F_Toaster_OKForNext = true;
	} // F_Toaster_Fire
	
	
	
	
	
	void SendEgg ()
	{		
			Vector3 firePos = F_Toaster_FirePoint.position;
			// Each shot spawns 0.1 lower on z than the FirePoint and is activated after its row
			// and ID are set.
			GameObject Weapon_Obj = (GameObject)Instantiate (WeaponPrefab, new Vector3(firePos.x,firePos.y,firePos.z-0.1f), Quaternion.identity);
			Weapon_Obj.GetComponent<WeaponBase>().Row = Row;
			Weapon_Obj.GetComponent<WeaponInfo>().Row = Row;
			Weapon_Obj.GetComponent<WeaponBase>().ID = WeaponID;
			Weapon_Obj.SetActive (true);
	} // SendEgg
	
	
	
	
	
	
	
	void F_Toaster_AfterFire ()
	{
		StatusChange = false;
		Fighter_State = FIGHTER_STATE.IDLE;
		F_Toaster_OKForNext = true;
	} // F_Toaster_AfterFire
	
	
	
	
	
	void F_Toasterg_Crazying ()
	{
		// 모든 행 적을 분석
		List <GameObject> EnemyList = new List<GameObject>();
		// Gathers enemies from rows 1 to 5, skipping Pupa; state records which case below fired
		// and stays 0 only when none did.
		for (int i = 1; i < 6; i++)
		{
			GameObject[] EnemyArray = GameObject.FindGameObjectsWithTag ("EnemyRow_"+i);
			foreach (GameObject enemy in EnemyArray)
			{
				if (enemy.GetComponent<SpriteInfo>().EnemyType != "Pupa") // 고치 제외
				{
					EnemyList.Add (enemy);
				}
			}
		}

		// 하나가 있을 땐 3발 발사
		int state = 0;
		if (EnemyList.Count == 1)
		{												
				// All three shots fall on the single enemy, starting at heights 5, 6.3 and 7.6.
				for (int i = 0; i < 3; i++)
				{
					GameObject Weapon_Obj = (GameObject)Instantiate (CrazyWeaponPrefab, new Vector3(EnemyList[0].transform.position.x,5.0f+i*1.3f,EnemyList[0].transform.position.z), Quaternion.identity);
					Weapon_Obj.GetComponent<Weapon_Toast_Z>().ID = CrazyWeaponID;
					Weapon_Obj.GetComponent<Weapon_Toast_Z>().SetTager (EnemyList[0]);
					Weapon_Obj.SetActive (true);
				}
			state = 1;
		}
		
		
		// 둘일 때 3발 모임 발사
		if (EnemyList.Count == 2)
		{												
				// 모여서 2발 1군데
				for (int i = 0; i < 2; i++)
				{
					GameObject Weapon_Obj = (GameObject)Instantiate (CrazyWeaponPrefab, new Vector3(EnemyList[0].transform.position.x,5.0f+i*1.3f,EnemyList[0].transform.position.z), Quaternion.identity);
					Weapon_Obj.GetComponent<Weapon_Toast_Z>().ID = CrazyWeaponID;
					Weapon_Obj.GetComponent<Weapon_Toast_Z>().SetTager (EnemyList[0]);
					Weapon_Obj.SetActive (true);
				}
				
				// 뒤쪽 1발
					GameObject Weapon_Obj1 = (GameObject)Instantiate (CrazyWeaponPrefab, new Vector3(EnemyList[1].transform.position.x,5.0f+3*1.3f,EnemyList[1].transform.position.z), Quaternion.identity);
					// The third shot goes to the second enemy from height 8.9 (5 + 3 × 1.3).
					Weapon_Obj1.GetComponent<Weapon_Toast_Z>().ID = CrazyWeaponID;
					Weapon_Obj1.GetComponent<Weapon_Toast_Z>().SetTager (EnemyList[1]);
					Weapon_Obj1.SetActive (true);
			state = 2;
		}
		
		
		// 셋 일 때 한발 씩 분석
		if (EnemyList.Count == 3)
		{												
				for (int i = 0; i < 3; i++)
				{
					GameObject Weapon_Obj = (GameObject)Instantiate (CrazyWeaponPrefab, new Vector3(EnemyList[i].transform.position.x,5.0f+i*1.3f,EnemyList[i].transform.position.z), Quaternion.identity);
					Weapon_Obj.GetComponent<Weapon_Toast_Z>().ID = CrazyWeaponID;
					Weapon_Obj.GetComponent<Weapon_Toast_Z>().SetTager (EnemyList[i]);
					Weapon_Obj.SetActive (true);
				}
			state = 3;
		}
		
		
		// 셋 넘을 때
		if (EnemyList.Count > 3)
		{
			state = 0;
			GameObject[] targets = new GameObject[3];
			// The inner loop raises state to 3, so this while body runs once.
			while (state < 3)
			{											
					for (int j = 0; j < 3; j++)
					{
						// Each pass takes the leftmost remaining enemy and removes it, so targets
						// holds the three leftmost in order; x values 4, 2, 7, 3 give 2, 3, 4. On
						// equal x the earlier entry wins.
						targets[j] = EnemyList[0];
						for (int i = 1; i < EnemyList.Count; i++)
						{
							if (targets[j].transform.position.x > EnemyList[i].transform.position.x)
							{
								targets[j] = EnemyList[i];
							}
						}
						EnemyList.Remove (targets[j]);
						EnemyList.TrimExcess();
						state += 1;
					}
			}
			
			for (int i = 0; i < 3; i++)
			{
				GameObject Weapon_Obj = (GameObject)Instantiate (CrazyWeaponPrefab, new Vector3(targets[i].transform.position.x,5.0f+i*1.3f,targets[i].transform.position.z), Quaternion.identity);
				Weapon_Obj.GetComponent<Weapon_Toast_Z>().ID = CrazyWeaponID;
				Weapon_Obj.GetComponent<Weapon_Toast_Z>().SetTager (targets[i]);
				Weapon_Obj.SetActive (true);
			}
		}
		
		
		// 어디에 보낼지 몰라서 랜덤 발사
		if (state == 0)
		{
			// Reached only when no enemy was found, since every other case sets state above 0.
			for (int i = 0; i < 3; i++)
			{
					// 발사 위치
					int randomRow = (int)Random.Range (0, 4.5f);
					// These random indices are 0-based into RowManager and GroundRow, unlike the
					// 1-based Row and Col elsewhere; truncation makes the row index 0 to 4.
					int randomCol = (int)Random.Range (2.0f, 7.0f);
					Transform tile = GameObject.Find("GroundManager").GetComponent<GroundController>().RowManager[randomRow].GetComponent<GroundRowController>().GroundRow[randomCol].transform;

					GameObject Weapon_Obj = (GameObject)Instantiate (CrazyWeaponPrefab, new Vector3(tile.position.x,5.0f+i*1.3f,gameObject.transform.position.z), Quaternion.identity);
					// Only these shots get Row, and they aim at a height instead of an object.
					Weapon_Obj.GetComponent<Weapon_Toast_Z>().Row = Row;
					Weapon_Obj.GetComponent<Weapon_Toast_Z>().ID = CrazyWeaponID;
					Weapon_Obj.GetComponent<Weapon_Toast_Z>().SetTager (tile.position.y);
					Weapon_Obj.SetActive (true);
			}
			
		}

	} // F_Toasterg_Crazying

	
	
	
	
	// 공격대상 제거
	void OnDestroy ()
	{
		// The tile is cleared only while it still names this fighter.
		if (GroundClipObj != null && GroundClipObj.GetComponent<GroundClipController>().PlantObj == gameObject)
		{
			GroundClipObj.GetComponent<GroundClipController>().PlantObj = null;
		}
		if (gameObject.GetComponent<CrazyController>().CrazyObj != null)
		{
			Destroy (gameObject.GetComponent<CrazyController>().CrazyObj);
		}
		GameData._GameLostMarks += 1; // 식물 캐릭터 죽으면 마이너스 마킹
	} // OnDestroy
}
