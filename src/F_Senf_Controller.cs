/*
 * Runs a fighter that, once placed, fires a wave of weapons along its own ground row. FixedUpdate
 * syncs Row from the ground clip and calls Action, which only acts in the PUT and FIGHT states;
 * Senf_AfterPut switches to FIGHT. Senf_Fire walks the ColBack and ColFront cursors through the
 * row with staggered Invoke calls, one weapon per tile, and Senf_DestryObject frees the tile and
 * removes the fighter.
 */
using UnityEngine;

public class F_Senf_Controller : FighterBase
{
	// Ground Clip To Plant ---------
	public int ColBack
	{
		get
		{
			// Each read returns the current column and steps the cursor back by one, so each
			// FreezeBack call takes the next tile toward column 1.
			_ColBack--;
			return _ColBack+1;
		}
		set
		{
			_ColBack = value;
		}
	}
	
	
	// -------------------------------------
	public int _ColBack;
	public int _ColFront;
	public int ColFront
	{
		get
		{ 
			// Each read returns the current column and steps forward, giving FreezeFront calls
			// successive tiles toward column 10.
			_ColFront++;
			return _ColFront-1;
		}
		set
		{
			_ColFront = value;
		}
	}
	public int _FreezeRow;
	
	
	//--------------------------------------------------------------------------------------------------------
	void Start ()
	{
		StartTime = Time.time;
		
		// Ready To Do
		StatusChange = true;
	} // Start

	

	void FixedUpdate ()
	{
		if (GameData._PlayerPause) // 게임이 정지 되었으면 실행 중지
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
		
		Action (); // 초기 대기 값 실행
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
					
			// IDLE, CRAZY, UPROOT and DEAD do nothing here.
			case FIGHTER_STATE.IDLE :
				break;
				
			case FIGHTER_STATE.FIGHT :
				Fight();
				break;
				
			case FIGHTER_STATE.CRAZY :
				break;
				
			case FIGHTER_STATE.UPROOT :
				break;
				
			case FIGHTER_STATE.DEAD :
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
	void Senf_AfterPut ()
	{
		Fighter_State = FIGHTER_STATE.FIGHT;
	} // Senf_AfterPut
	

	// 발사 후 뒤 10개 터짐
	void Senf_Fire ()
	{	
		SpriteInfo spriteInfo = gameObject.GetComponent<SpriteInfo>();
		int Col = spriteInfo.Col;
		_FreezeRow = spriteInfo.Row;
		// The back cursor starts on the fighter's own tile, so that tile also gets a weapon.
		ColBack = Col;
		ColFront = Col + 1;
		
		// 뒤
		for (int i = Col-1; i >= 0; i--)
		{
			// Col calls; with Col 4 the delays 0, 0.03, 0.06, 0.09 take columns 4, 3, 2, 1 in
			// firing order.
			Invoke ("FreezeBack", (-(i-(Col-1-1))+1)*0.03f); // 10개 터짐
		}
		
		// 앞
		for (int i = (Col-1)+1; i < 9; i++)
		{
			// 9-Col calls, so with Col 4 the front wave covers columns 5 to 9 in 0.03 s steps from
			// 0; with Col 9 or 10 it schedules none.
			Invoke ("FreezeFront", (i-Col)*0.03f); // 10개 터짐
		}
	} // Senf_Fire
	
	
	
	
	
	
	// 격자물 얼리기
	void FreezeBack ()
	{
		int col = ColBack;
		if (col < 1)
			return;
		Vector3 tilePos = _GroundManager.GetComponent<GroundController>().RowManager[_FreezeRow-1].GetComponent<GroundRowController>().GroundRow[col-1].transform.position;
		// The weapon lands 0.15 below the tile centre (0.3 up, then 0.45 down), at z 0.
		GameObject senf = (GameObject)Instantiate (WeaponPrefab, new Vector3(tilePos.x,tilePos.y+0.3f,0.0f) + Vector3.down * 0.45f, Quaternion.identity);
		senf.GetComponent<Weapon_Senf>().ID = WeaponID;
		senf.GetComponent<Weapon_Senf>().Row = Row;
		senf.GetComponent<WeaponInfo>().Row = Row;
	} // FreezeBack
	
	
	
	
	// 격자물 얼리기
	void FreezeFront ()
	{
		int col = ColFront;
		if (col > 10)
			return;
		Vector3 tilePos = _GroundManager.GetComponent<GroundController>().RowManager[_FreezeRow-1].GetComponent<GroundRowController>().GroundRow[col-1].transform.position;
		GameObject senf = (GameObject)Instantiate (WeaponPrefab, new Vector3(tilePos.x,tilePos.y+0.3f,0.0f) + Vector3.down * 0.45f, Quaternion.identity);
		senf.GetComponent<Weapon_Senf>().ID = WeaponID;
		senf.GetComponent<Weapon_Senf>().Row = Row;
		senf.GetComponent<WeaponInfo>().Row = Row;
	} // FreezeFront
	
	
	
	
	
	// 자기 삭제
	void Senf_DestryObject ()
	{
		GameObject GroundObj = GameObject.Find ("GroundManager");
		// Frees the tile at the fighter's 1-based Row and Col first; OnDestroy still runs
		// afterwards, so this path also adds one to _GameLostMarks.
		GroundObj.GetComponent<GroundController>().RowManager[Row-1].GetComponent<GroundRowController>().GroundRow[Col-1].GetComponent<GroundClipController>().PlantObj = null;
		Destroy (gameObject);
	} // Senf_DestryObject
	
	
	
	
	// 공격대상 제거
	void OnDestroy ()
	{
		// After Senf_DestryObject has nulled the tile's reference, this check fails and the step
		// is skipped.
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
