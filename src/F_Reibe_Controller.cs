/*
 * Drives a placed fighter that hits enemies touching it in its own ground row and, when marked
 * crazy, freezes the other tiles of that row and then pulls ground enemies toward itself.
 * FixedUpdate waits 0.3 s after Start and syncs Row from the ground clip. It then picks a state
 * from FindEnemy, the health component and the sprite's crazy status, calling Action both before
 * and after that choice. The trigger callbacks deal damage on their own FireRate timer, apart from
 * the state. Reibe_Crazy schedules the tile freezes through the ColBack and ColFront cursors, and
 * 0.2 s later SetDrag turns on the pull that DragEnemy applies.
 */
using UnityEngine;
using System.Collections;

public class F_Reibe_Controller : FighterBase
{
	// Ground Clip To Plant ---------
	public int ColBack
	{
		get
		{
			// Each read returns the current column and moves the cursor one step back, so
			// successive FreezeBack calls claim successive tiles toward column 1; after ColBack =
			// 3, three reads give 3, 2, 1.
			_ColBack--;
			return _ColBack+1;
		}
		set
		{
			_ColBack = value;
		}
	}
	private float Reibe_StartTime;
	/// <summary>
	/// Time of the last hit dealt through the triggers; one timer is shared by all touching
	/// enemies.
	/// </summary>
	private float Reibe_FireStartTime;
	
	// Status ------------------------
	private bool IsFight;
	/// <summary>
	/// Set by SetDrag and cleared by the IDLE case of Action; DragEnemy only pulls while it is
	/// true.
	/// </summary>
	private bool IsCrazy;
	// -------------------------------------
	public int _ColBack;
	public int _ColFront;
	public int ColFront
	{
		get
		{ 
			// Mirror of ColBack: each read returns the current column and then steps it forward,
			// so FreezeFront calls walk toward column 10.
			_ColFront++;
			return _ColFront-1;
		}
		set
		{
			_ColFront = value;
		}
	}
	/// <summary>
	/// Row captured when Reibe_Crazy starts, so delayed freezes use the tile row of that moment
	/// even if Row changes meanwhile.
	/// </summary>
	public int _FreezeRow;
	
	
	// -------------------------------------
	private ArrayList EnemyList = new ArrayList(); // 격자에 있는 적 리스트
	private float EnemySpeed = 0.04f; // 흡수하는 속도
	


	
	
	


	//--------------------------------------------------------------------------------------------------------

	public FIGHTER_STATE Fighter_State // 속성
	{ 
		get
		{
			return _Fighter_State;
		}
		set
		{
			_Fighter_State = value;
			// Every assignment, even of the same value, raises StatusChange, so the state choices
			// in FixedUpdate flag a change on each tick.
			StatusChange = true;
		}
	} // Fighter_State
	
	
	// Use this for initialization
	void Start () {
		Reibe_StartTime = Time.time;
	} // Start


	void FixedUpdate () {
		if (GameData._PlayerPause) // 게임이 정지 되었으면 실행 중지
		{
			return;
		}
		
		// Check Radius After Put
		if (Time.time - Reibe_StartTime < 0.3f)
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
		
		// Uproot
		if (Fighter_State == FIGHTER_STATE.UPROOT)
		{
			// Re-assigning the same state still raises StatusChange before Uproot runs; the return
			// skips the enemy search and both Action calls.
			Fighter_State = FIGHTER_STATE.UPROOT;
			Uproot ();
			return;
		}
		
		// This call acts on the state left from the previous tick; the call at the end acts on the
		// state chosen below.
		Action (); // 초기 대기 값 실행
		FindEnemy (); // 적찾기	
		
		if (health.Dead)
		{
			Fighter_State = FIGHTER_STATE.DEAD;
		}
		else
		{
			// 초기값 대기 모드
			if (!IsFight)
			{
				Fighter_State = FIGHTER_STATE.IDLE;
			}
			
			// Fight 모드
			if (IsFight)
			{
				Fighter_State = FIGHTER_STATE.FIGHT;
			}
			else
			{
				Fighter_State = FIGHTER_STATE.IDLE;
			}
		}
		
		// Crazy status overrides every state chosen above, DEAD included.
		if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY)
		{
			Fighter_State = FIGHTER_STATE.CRAZY;
		}
		
		Action (); // 전투 추이 실행
	} // Update
	
	
	
	
	
	
	// 상태값
	void Action ()
	{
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
				// Leaving crazy mode through IDLE stops the enemy pull until SetDrag runs again.
				IsCrazy = false;
				Idle();
				break;
				
			case FIGHTER_STATE.FIGHT :
				Fight();
				break;
				
			case FIGHTER_STATE.CRAZY :
				// Action runs twice per tick, so a fighter that stays CRAZY pulls enemies twice
				// per FixedUpdate, 0.08 units in total.
				Crazy ();
				DragEnemy ();
				break;
				
			case FIGHTER_STATE.UPROOT :
				Uproot();
				break;
				
			case FIGHTER_STATE.DEAD :
				break;
					
			default :
				break;
		}
	} // Fighter_state
	
	
	
	
	
	
	
	// 흡수
	void DragEnemy ()
	{
		// Nothing moves until SetDrag has run, 0.2 s after Reibe_Crazy.
		if (IsCrazy)
		{
			GameObject[] EnemyList = GameObject.FindGameObjectsWithTag ("EnemyRow_"+Row);
			foreach(GameObject enemy in EnemyList)
			{
				// Fly, Pupa and Ejection types are not pulled; others in this row move EnemySpeed
				// toward the fighter's x, and one already level with it stays put.
				if (enemy.GetComponent<SpriteInfo>().EnemyType != "Fly" && enemy.GetComponent<SpriteInfo>().EnemyType != "Pupa" && enemy.GetComponent<SpriteInfo>().EnemyType != "Ejection") // 비행적은 유영기 사용 불가
				{
					if (enemy.transform.position.x > gameObject.transform.position.x) // 적이 오른쪽에 있을 때
					{
						enemy.transform.position -= Vector3.right * EnemySpeed;
					}
					else if (enemy.transform.position.x < gameObject.transform.position.x) // 적이 왼쪽에 있을 때
					{
						enemy.transform.position += Vector3.right * EnemySpeed;
					}
				}
			}
		}
	} // DragEnemy
	
	
	
	
	
	void OnEnable()
	{
		StatusChange = true;
	} // OnEnable
	
	

	// Find Enemy Object To Fight
	void FindEnemy ()
	{
		// IsFight is rebuilt each tick: true if any non-Fly enemy in this row is within 0.8 on x,
		// e.g. one 0.5 away counts, one 1.0 away does not.
		IsFight = false;
		GameObject[] EnemyList = GameObject.FindGameObjectsWithTag ("EnemyRow_"+Row);
		foreach(GameObject enemy in EnemyList)
		{
			if (Mathf.Abs(enemy.transform.position.x - gameObject.transform.position.x) < 0.8f)
			{
				if (enemy.GetComponent<SpriteInfo>().EnemyType != "Fly") // 비행적은 공격도 안함
				{
					IsFight = true;
				}
			}
		}
	} // FindEnemy
	
	
	
	
	
	
		// Damage
	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.layer == 12)
		{
			if (other.gameObject.GetComponent<SpriteInfo>().Row == Row)
			{
				if (other.gameObject.GetComponent<SpriteInfo>().EnemyType != "Fly") // 비행적은 공격도 안함
				{
					// The first contact hits at once and restarts the shared timer, so
					// OnTriggerStay waits a full FireRate before the next hit.
					IsFight = true;
					other.gameObject.GetComponent<Health>().DoDamage (Force);
					other.gameObject.GetComponent<SpriteInfo>().Damage (Force);
					Reibe_FireStartTime = Time.time;
				}
				
				// 공격하는 적에서 비행적 제외
				if (other.gameObject.GetComponent<SpriteInfo>().EnemyType == "Fly") // 비행적은 공격도 안함
				{
					return;
				}
				
				EnemyList.Add(other.gameObject);
			}
		}
	} // OnTriggerEnter
	
	
	
	
	
	void OnTriggerStay (Collider other)
	{
		if(other.gameObject.layer == 12)
		{
			if (other.gameObject.GetComponent<SpriteInfo>().Row == Row)
			{
				if (other.gameObject.GetComponent<SpriteInfo>().EnemyType != "Fly") // 비행적은 공격도 안함
				{
					IsFight = true;
					// With FireRate 1 and two enemies touching, whichever Stay call comes first
					// after 1 s takes the hit and resets the timer, so the other waits for the
					// next interval.
					if (Time.time - Reibe_FireStartTime > FireRate)
					{
						other.gameObject.GetComponent<Health>().DoDamage (Force);
						other.gameObject.GetComponent<SpriteInfo>().Damage (Force);
						Reibe_FireStartTime = Time.time;
					}
				}
				
				// 공격하는 적에서 비행적 제외
				if (other.gameObject.GetComponent<SpriteInfo>().EnemyType == "Fly") // 비행적은 공격도 안함
				{
					return;
				}
				
				// An enemy in contact is added once, not on every tick it stays.
				if (!EnemyList.Contains(other.gameObject))
					EnemyList.Add(other.gameObject);
			}
		}
	} // OnTriggerStay
	
	
	
	
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.layer == 12)
		{
			if (other.gameObject.GetComponent<SpriteInfo>().Row == Row)
			{
				if (other.gameObject.GetComponent<SpriteInfo>().EnemyType == "Fly") // 비행적은 공격도 안함
				{
					return;
				}
				// Clears IsFight even if other enemies still touch; FindEnemy sets it again next
				// tick when any remain within 0.8.
				IsFight = false;
			}
		}
	} // OnTriggerExit


	
	
	
	
	
	// 격자적 : 모든 격자에 얼림
	void Reibe_Crazy ()
	{	
		SpriteInfo spriteInfo = gameObject.GetComponent<SpriteInfo>();
		// Col and row are 1-based; the grid lookups in FreezeBack and FreezeFront subtract 1.
		int Col = spriteInfo.Col;
		_FreezeRow = spriteInfo.Row;
		// The cursors start on the neighbours of the fighter's own tile, which gets no grater.
		ColBack = Col - 1;
		ColFront = Col + 1;

		// 뒤
		for (int i = (Col-1)-1; i >= 0; i--)
		{
			// Col-1 calls, 0.03 s apart from 0.03 s; the column comes from the ColBack cursor in
			// firing order, not from i. With Col 4, delays 0.03, 0.06, 0.09 hit columns 3, 2, 1.
			Invoke ("FreezeBack", (-(i-(Col-1-1))+1)*0.03f); // 10개 터짐
		}
		
		// 앞
		for (int i = (Col-1)+1; i < 10; i++)
		{
			// 10-Col calls starting at once; with Col 4, six calls 0.03 s apart hit columns 5 to
			// 10.
			Invoke ("FreezeFront", (i-Col)*0.03f); // 10개 터짐
		}
		
		Invoke ("SetDrag", 0.2f);
	} // Reibe_Crazy
	
	
	
	
	
	
	// 격자물 얼리기
	void FreezeBack ()
	{
		int col = ColBack;
		if (col < 1)
			return;
		Vector3 tilePos = _GroundManager.GetComponent<GroundController>().RowManager[_FreezeRow-1].GetComponent<GroundRowController>().GroundRow[col-1].transform.position;
		// The grater sits slightly down and left of the tile centre, at z 0, drawn at the
		// fighter's sorting order below.
		GameObject grater = (GameObject)Instantiate (CrazyWeaponPrefab, new Vector3(tilePos.x,tilePos.y,0.0f) + Vector3.down * 0.1f + Vector3.left * 0.1f, Quaternion.identity);
		grater.GetComponent<Weapon_Reibe>().ID = CrazyWeaponID;
		grater.GetComponent<Weapon_Reibe>().Row = Row;
		grater.GetComponent<WeaponInfo>().Row = Row;
		tk2dSprite[] sprites = grater.GetComponentsInChildren<tk2dSprite>();
		foreach (tk2dSprite sprite in sprites)
		{
			sprite.SortingOrder = gameObject.GetComponent<SpriteInfo>().OrderInLayer;
		}
	} // FreezeBack


	
	
	
	void FreezeFront ()
	{
		int col = ColFront;

		// Stops once the cursor passes column 10, the last tile of a row.
		if (col > 10)
			return;
		Vector3 tilePos = _GroundManager.GetComponent<GroundController>().RowManager[_FreezeRow-1].GetComponent<GroundRowController>().GroundRow[col-1].transform.position;
		GameObject grater = (GameObject)Instantiate (CrazyWeaponPrefab, new Vector3(tilePos.x,tilePos.y,0.0f) + Vector3.down * 0.1f + Vector3.left * 0.1f, Quaternion.identity);
		grater.GetComponent<Weapon_Reibe>().ID = CrazyWeaponID;
		grater.GetComponent<Weapon_Reibe>().Row = Row;
		grater.GetComponent<WeaponInfo>().Row = Row;
		tk2dSprite[] sprites = grater.GetComponentsInChildren<tk2dSprite>();
		foreach (tk2dSprite sprite in sprites)
		{
			sprite.SortingOrder = gameObject.GetComponent<SpriteInfo>().OrderInLayer;
		}
	} // FreezeFront
	
	
	
	
	private void SetDrag ()
	{
		IsCrazy = true;
	} // SetDrag
	
	
	
	
	// 공격대상 제거
	void OnDestroy ()
	{
		// The tile's plant reference is cleared only if it still points at this fighter.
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
