using UnityEngine;

/// <summary>
/// Projectile that flies up and forward, moves over its target above y = 9, then falls and switches
/// on its collider to hit.
/// </summary>
public class Weapon_FiredEggg_Z : MonoBehaviour
{
	public int _ID = 1;

	public int ID
	{ 
		get
		{
			return _ID;
		}
		set
		{
			_ID = value;
			// Setting ID loads this weapon's stats from the weapon table and starts its animation,
			// so set ID before the projectile moves.
			Init ();
		}
	}

	// 가이아로부터 받은 데이터 =========================================
	public string Name = string.Empty;
	public string PrefabName = string.Empty; // 표시될 이미지 이름
	public int Row; // 누가 쏘는가에 따른 열 설정
	public int Force; // 공격력
	public bool UseGravity; // 중력 사용 여부
	public float Mass; // 질량
	public float Drag; // 공기저항
	public float AnimSpeed; // 애니메이션 속도
	public string AfterHitPrefabName = string.Empty; // 적과 충돌 후 이미지 이름
	public float BreakTime; // 소리없이 보이는 시간
	public float MoveForwardSpeed; // 앞으로 가는 속도
	public float MoveUpSpeed; // 위로 가는 속도
	public bool SpecialSkill; // 스페셜 스킬 유저
	public string SkillType = string.Empty; // 떨어지고 설정 값
	public float SpeedDown = 1.0f; // 슬로우 다운 비율
	public float MoveSpeed = 100.0f; // 한 열을 빗나갈 때
	public float MaxRange; // 최대 사거리
	//=================================================================
	private GameObject _GroundRow; // 자기를 쏜 유저열
	private GameObject _EnemyRow; // 자기가 공격하는 적열
	// =====================================
	public Transform Target; // 자기를 발사한 주인공 타겟
	public Transform Fighter; // 자기를 발사한 주인공 발사 위치
	private bool RunOnce;
	public GameObject _EnemyManager; // 적 매니저 지정
	public GameObject[] _EnemyRowManager; // 적 폴더 지정
	// =====================================
	private bool HasInit; // 데이터 삽입
	public GameObject CrazyTarget; // 폭주시 타겟
	// ===================
	private int Fire_State; // 처음에 위로 올라간 다음에 내려옴
	private float TargetX;
	private float TargetY;
	private float TargetZ;

	
	
	
	
	//--------------------------------------
	// 움질이는 사운드
	public GameObject SoundManager;
	//---
	
	

	
	
	// Use this for initialization
	void Start () {
		
		if (!FindCrazyEnemy ())
		{
			// 만약에 폭주적을 못찾으면 랜덤으로 위치 설정
			int randomRow = (int)Random.Range (0, 5f);
			int randomCol = (int)Random.Range (2.0f, 7f);
			
			Transform tile = GameObject.Find("GroundManager").GetComponent<GroundController>().RowManager[randomRow].GetComponent<GroundRowController>().GroundRow[randomCol].transform;
			
			TargetX = tile.position.x;
			TargetY = tile.position.y;
			TargetZ = tile.position.z;
		}
		SoundManager = GameObject.Find ("SoundManager");
	} // Start
	
	
	
	
	
	
	void Init ()
	{
		// 원거리 무기 가이아에서 읽어옴 ~~~~~~~~~~~~~~~~~~~~~
		foreach (GlobalData.FighterWeaponData _FighterWeaponData in GlobalData.gFighterWeaponData)
		{
			if (_FighterWeaponData.ID == ID)
			{
				Name = _FighterWeaponData.Name;
				PrefabName = _FighterWeaponData.PrefabName; // 표시될 이미지 이름
				// The table value is scaled by the player's attack strength and truncated, for
				// example 10 × 1.25 gives 12.
				Force = (int)(_FighterWeaponData.Force * (float)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_ATTACK)); // 공격력
				UseGravity = _FighterWeaponData.UseGravity; // 중력 사용 여부
				Mass = _FighterWeaponData.Mass; // 질량
				Drag = _FighterWeaponData.Drag; // 공기저항
				AnimSpeed = _FighterWeaponData.AnimSpeed; // 애니메이션 속도
				AfterHitPrefabName = _FighterWeaponData.AfterHitPrefabName; // 적과 충돌 후 이미지 이름
				BreakTime = _FighterWeaponData.BreakTime; // 소리없이 보이는 시간
				MoveForwardSpeed = _FighterWeaponData.MoveForwardSpeed; // 앞으로 가는 속도
				MoveUpSpeed = _FighterWeaponData.MoveUpSpeed; // 위로 가는 속도
				SpecialSkill = _FighterWeaponData.SpecialSkill; // 스페셜 스킬 유저
				SkillType = _FighterWeaponData.SkillType; // 떨어지고 설정 값
				MaxRange = _FighterWeaponData.MaxRange; // 최대 사거리
			}
		}
		
		

		
		
		// 플레이어 무기종류 초기화 -----------------
		_EnemyManager = GameObject.Find ("EnemyManager");
		// 위치 지정 및 발사 -------------------
		animation.Play (PrefabName+"_01");
		
		if (null != _EnemyManager)
		{
			_EnemyRowManager = _EnemyManager.GetComponent<EnemyController>().RowManager;
		}
		
		GameObject[] CTList = GameObject.FindGameObjectsWithTag ("EnemyRow_"+Row);


		HasInit = true; // 무기 에니메이션 동기화
	} // Init
	
	

	
	
	
	// 이동
	void FixedUpdate ()
	{
		if (GameData._PlayerPause) // 게임이 정지 되었으면 실행 중지
		{
			return;
		}
		// 위로 날아감
		if (Fire_State == 0)
		{
			gameObject.transform.position += (Vector3.up * MoveUpSpeed);
			gameObject.transform.position += (Vector3.right * MoveForwardSpeed);
			// Above y = 9 the projectile snaps to the target x and starts falling.
			if (gameObject.transform.position.y > 9)
			{
				// 그 다음에 적 위치를 찾아서 내려옴
				Fire_State = 1;
				gameObject.transform.position = new Vector3 (TargetX, gameObject.transform.position.y,gameObject.transform.position.z);
			}
		}
		// 내려 옴
		else if (Fire_State == 1)
		{
			// It stops 0.4 above the target's y; only then is the collider switched on, so nothing
			// is hit on the way up.
			if (gameObject.transform.position.y <= TargetY+0.4f)
			{
				gameObject.collider.enabled = true;
				animation.Play (PrefabName+"_02");
			}
			else
			{
				gameObject.transform.position += (Vector3.down * MoveUpSpeed);
			}
		}

	} // FixedUpdate
	
	
	
	
	
	
	// 플레이어가 쏜 무기가 적과 충둘시 데미지 받음
	void OnTriggerEnter(Collider other) // 첫 충돌
	{
		if (other.gameObject.layer == 12)
		{
			SoundManager.GetComponent<SoundController>().Play_A_Sound (SoundController.m_Hit);
			other.gameObject.GetComponent<Health>().DoDamage (Force);
		}
	} // OnTriggerEnter
	
	
	
	
	
	
	
	// 죽기
	void DestroyWeapon ()
	{
		CancelInvoke ();
		Destroy (gameObject);
	} // DestroyWeapon
	
	
	
	

	
	bool FindCrazyEnemy ()
	{
		// A starting row from 1 to 5 is picked at random; the search runs from it down to row 5,
		// then wraps round to rows above it, so any row with enemies is found.
		int startRow = (int)Random.Range (1, 6f);
		for (int i = startRow; i <= 5; i++) // 일단 타겟된 열의 아래 부터 찾는다
		{
			GameObject[] EnemyList = GameObject.FindGameObjectsWithTag ("EnemyRow_"+i);
			if (EnemyList.Length > 0)
			{
				TargetX = EnemyList[0].transform.position.x;
				TargetY = EnemyList[0].transform.position.y;
				TargetZ = EnemyList[0].transform.position.z;
				return true;
			}
		}
		for (int i = 1; i < startRow; i++) // 타겟된 열의 위 (0이상) 부터 찾는다
		{
			GameObject[] EnemyList = GameObject.FindGameObjectsWithTag ("EnemyRow_"+i);
			if (EnemyList.Length > 0)
			{
				TargetX = EnemyList[0].transform.position.x;
				TargetY = EnemyList[0].transform.position.y;
				TargetZ = EnemyList[0].transform.position.z;
				return true;
			}
		}
		return false;
	} // FindCrazyEnemy

	
	

}
