/*
 * Spawns one group of enemies of a single type within a wave. When enabled, it copies the enemy's
 * stats by EnemyID, loads the prefab and sets Counter to EnemyCount. FixedUpdate then spawns one
 * enemy each time the pause-adjusted elapsed time reaches the next slot, with slots spread evenly
 * between StartTime and EndTime. A single enemy instead appears at a random time in that range.
 * Groups belonging to wave 0 place all their enemies in the preview area at once. When Counter
 * reaches zero, the group marks its slot in the parent wave's WaveEnemyFinished and destroys
 * itself.
 */
using UnityEngine;

public class WaveEnemyController : MonoBehaviour {
	
	public int ID;
	public int EnemyID;
	
	public string EnemyName = string.Empty;
	
	public int EnemyCount;	 //敌人个数
	public int CreateRow;		//创建行
	public float StartTime;	 //起始时间
	public float EndTime;
	public bool isRunning;
    public int BeanCount;
	public int Golds;

//from enemydata
	public int HP;					//血量
	public int Force;				//攻击力
	public string PrefabName = string.Empty;		//模型名称
	public float MoveSpeed;			//移动速度
	public float EatSpeed;          //啃食速度
	public int ParentID;			//子控制器
	public int ToolID;				//攻击武器
	public int SkillCount;			//技能数
	public int Skill01ID;			//技能01
	public string Skill01Name = string.Empty;		//技能名称01
	public int Skill02ID;			//技能02
	public string Skill02Name = string.Empty;		//技能名称02
	public int Skill03ID;			//技能03
	public string Skill03Name = string.Empty;		//技能名称03
	public string ShowName = string.Empty;			//僵尸说话
	public string Description = string.Empty;		//描述
	
	public GameObject WaveOne;
	
	public GameObject _GroundManager;
	public GameObject[] _GroundRowManager;
	
	public GameObject _EnemyManager;
	public GameObject[] _EnemyRowManager;
	
	public GameObject EnemyPrefab;
	
	public bool ChangeCounter;
	
	public float _StartTime;
	private bool _RunOnce;
	
	public float NowTime;
	public float CreatTime;
	
	public int _Counter;
	
	/// <summary>
	/// The setter raises ChangeCounter on every change, including each spawn's decrement, so the
	/// next spawn slot is armed right after each spawn.
	/// </summary>
	public int Counter
	{
		get
		{
			return _Counter;
		}
		set
		{
			_Counter = value;
			ChangeCounter = true;
		}
	}
	
	public float RandTime;
	
	public float _PauseStartTime;
	public float _PauseEndTime;
	public bool _Pause;

	string PrefabPath = "Prefabs/Enemys/";
	// Use this for initialization
	void Start () {
		_GroundManager = GameObject.Find("GroundManager");
		if(null != _GroundManager)
		{
			_GroundRowManager = _GroundManager.GetComponent<GroundController>().RowManager;
		}
		
		_EnemyManager = GameObject.Find("EnemyManager");
		if(null != _EnemyManager)
		{
			_EnemyRowManager = _EnemyManager.GetComponent<EnemyController>().RowManager;
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(GameData._PlayerPause)
		{
			if(!_Pause)
			{
				// Only the first paused step records the time, so the pause length is measured
				// from when it began.
				_PauseStartTime = Time.time;
			}
			_Pause = true;
			return;
		}
		else if(_Pause)
		{
			_Pause = false;
			_PauseEndTime = Time.time;
			
			// Shifts the start forward by the paused time so elapsed time leaves the pause out; a
			// pause from 10 s to 15 s turns a _StartTime of 2 into 7.
			_StartTime += _PauseEndTime - _PauseStartTime;
		}
		
		// Wave 0 is the preview wave, so its enemies are placed once in the show area instead of
		// on the rows.
		if(0 == WaveOne.GetComponent<WaveOneController>().ID)
		{
			if(!_RunOnce)
			{
				for(int i = 0; i < EnemyCount; i++)
				{
					if(Counter > 0)
					{
						CreateEnemy();
					}
				}
				_RunOnce = true;
			}
		}
		
		// A single enemy has no spread to divide, so it appears when elapsed time is within half a
		// second of RandTime.
		if(EnemyCount == 1 && Counter > 0 && Mathf.Abs(Time.time - _StartTime - RandTime) < 0.5f)
		{
			if(CreateRow == 0)
			{
				int row = 0;
				// With CreateRow 0 the row is random, and rolls repeat until GameData.RowCanPlace
				// for that row is false.
				while(true)
				{
					row = GetRow();
					if(!GameData.RowCanPlace[row - 1])
						break;
				}
				CreateEnemy(row);
			}
			else
			{
				CreateEnemy(CreateRow);
			}
		}
		
		if(Counter > 0)
		{
			NowTime = Time.time - _StartTime;
			float total = EnemyCount;
			float left = Counter;
			// Slot for the next enemy: with EnemyCount 5, StartTime 10 and EndTime 30, Counter 5
			// gives 10, Counter 4 gives 15 and Counter 1 gives 30. With EnemyCount 1 this is 0/0,
			// which is NaN, so the test below is false and the single-enemy branch above handles
			// that case.
			CreatTime = StartTime + (EndTime - StartTime) * (total - left)/(total - 1.0f);
			
			if(Mathf.Abs(NowTime - CreatTime) < 0.3f && ChangeCounter)
			{
				ChangeCounter = false;
				if(CreateRow == 0)
				{
					int row = 0;
					while(true)
					{
						row = GetRow();
						if(!GameData.RowCanPlace[row - 1])
							break;
					}
					CreateEnemy(row);
				}
				else
				{
					CreateEnemy(CreateRow);
				}
			}
		}
		else
		{
			// Group IDs start at 1, hence ID - 1. The group counts as done once all its enemies
			// are spawned, not once they are killed.
			WaveOne.GetComponent<WaveOneController>().WaveEnemyFinished[ID - 1] = true;
			Destroy(gameObject);
		}
	}
	
	void OnEnable()
	{
		// If several entries share EnemyID, the last one wins; if none match, the fields keep
		// their previous values.
		for(int i = 0; i < GlobalData.gEnemyData.Count; i++)
		{
			GlobalData.EnemyData enemyData = GlobalData.gEnemyData[i];
			if(enemyData.ID == EnemyID)
			{
				HP = enemyData.HP;
				Force = enemyData.Force;
				PrefabName = enemyData.PrefabName;
				MoveSpeed = enemyData.MoveSpeed;
				EatSpeed = enemyData.EatSpeed;
				ParentID = enemyData.ParentID;
				ToolID = enemyData.ToolID;
				SkillCount = enemyData.SkillCount;
				Skill01ID = enemyData.Skill01ID;
				Skill01Name = enemyData.Skill01Name;
				Skill02ID = enemyData.Skill02ID;
				Skill02Name = enemyData.Skill02Name;
				Skill03ID = enemyData.Skill03ID;
				Skill03Name = enemyData.Skill03Name;
				ShowName = enemyData.ShowName;
				Description = enemyData.Description;
			}			
		}
		
		EnemyPrefab = Resources.Load(PrefabPath + PrefabName, typeof(GameObject)) as GameObject;
		_StartTime = Time.time;
		Counter = EnemyCount;
		// Chosen once per enable and used only by the single-enemy path.
		RandTime = Random.Range(StartTime, EndTime);
	}
	
	//About Creat Row
	void CreateEnemy(int row)
	{
		GameObject enemy = Instantiate(EnemyPrefab, _EnemyRowManager[row - 1].transform.position, Quaternion.identity) as GameObject;
        enemy.tag = "EnemyRow_" + row;
		// Layer 12 and the EnemyRow tag are what WeaponBase and WaveContorller look for to find
		// enemies.
		enemy.layer = 12;
		
		SpriteInfo spriteInfo = enemy.GetComponent<SpriteInfo>();
		spriteInfo.Row = row;
		// The row sets the hundreds band and the row counter, which cycles from 10 to 99, sets the
		// position within it; row 3 with counter 42 gives 242.
		spriteInfo.OrderInLayer = (row - 1) * 100 + EnemyZController.GetRowZPos(row - 1);
		
		spriteInfo.ID = EnemyID;
        spriteInfo.Golds = Golds;
        spriteInfo.BeanCount = BeanCount;
		if(spriteInfo.SpriteControllerName == "EnemyBase")
		{
			EnemyBase enemyBase = enemy.GetComponent<EnemyBase>();
			// The component is disabled around the ID change so that any enable-time setup in it
			// runs again with this ID.
			enemyBase.enabled = false;
			enemy.GetComponent<EnemyBase>().ID = EnemyID;
			enemy.GetComponent<EnemyBase>().enabled = true;
		}
		
		Counter--;
	}
	
	//Create to ShowTime
	void CreateEnemy()
	{
		GameObject showArea = GameObject.Find("/TransObj/ShowEnemys");
		Vector3 pos = showArea.transform.position;
		float x = Random.Range(-0.9f, 0.9f);
		float y = Random.Range(-1.5f, 1.5f);
		GameObject enemy = Instantiate(EnemyPrefab, new Vector3(pos.x + x, pos.y + y, 0), Quaternion.identity) as GameObject;
		SpriteInfo spriteInfo = enemy.GetComponent<SpriteInfo>();
		// Lower enemies draw on top: y = -1.5 with x = 0 gives 300, y = 1.5 gives 0, and x shifts
		// the result by up to 9 either way.
		spriteInfo.OrderInLayer = (int)(-(y-1.5f)*100 + x*10);
		spriteInfo.ShowIdleMode = true;
		
		// Tagged so WaveContorller can delete these preview enemies when the war starts.
		enemy.tag = "ShowEnemys";
		enemy.layer = 12;
		
		spriteInfo.enabled = false;
		spriteInfo.ID = EnemyID;
		spriteInfo.enabled = true;
		
		Counter--;
	}
	
	int GetRow()
	{
		// Five equal bands of 1000; a roll of exactly 1000, 2000, 3000 or 4000 matches no band and
		// falls through to 1.
		float roll = Random.Range(0f, 5000f);
		if(roll < 1000)
		{
			return 1;
		}
		else if(roll > 1000 && roll < 2000)
		{
			return 2;
		}
		else if(roll > 2000 && roll < 3000)
		{
			return 3;
		}
		else if(roll > 3000 && roll < 4000)
		{
			return 4;
		}
		else if(roll > 4000 && roll < 5000)
		{
			return 5;
		}
		return 1;
	}
}
