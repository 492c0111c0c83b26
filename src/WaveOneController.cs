/*
 * Runs one wave. On enable, it reads its entry from the current level's wave list by ID and
 * creates one disabled WaveEnemyController per enemy group, filled from that entry. FixedUpdate
 * waits until StartTime seconds of unpaused play have passed since enabling, then enables every
 * group together. For wave 0 before the war, the groups are enabled at once to fill the preview
 * area. When every group has set its WaveEnemyFinished slot, the wave reports to its
 * WaveContorller and destroys itself.
 */
using UnityEngine;

public class WaveOneController : MonoBehaviour {

    public int ID;
	public string Name = string.Empty;
    public float StartTime;
    public GameObject WaveManager;
    public GameObject[] WaveEnemys;
    public bool[] WaveEnemyFinished;
	
	public float _StartTime;
	
	bool Started = false;
	bool _RunOnce = false;
	
	bool _RunOnce01 = false;
	
	public float _PauseStartTime;
	public float _PauseEndTime;
	public bool _Pause;
	
    void Start () {
    }
	
	void OnEnable()
	{	
		// ID is used directly as the list index, so wave IDs must run 0, 1, 2 and so on in list
		// order.
		LevelData.LevelWaveData waveData = BuildLevelConfigurations.CurrentLevelData.WaveDList[ID];
		StartTime = waveData.Time;
		
		int groupCount = waveData.WaveEnemyList.Count;
		WaveEnemyFinished = new bool[groupCount];
		
		//初始化组数据
		for(int i = 0; i < groupCount; i++)
		{
			WaveEnemyFinished[i] = false;	
		}
		
		WaveEnemys = new GameObject[groupCount];
		for(int i = 0; i < groupCount; i++)
		{
			//创建Prefab
			GameObject myPrefab = Resources.Load("Prefabs/Wave/WaveOneEnemy", typeof(GameObject)) as GameObject;
			WaveEnemys[i] = (GameObject)Instantiate(myPrefab, Vector3.zero, Quaternion.identity);
			WaveEnemys[i].transform.parent = gameObject.transform;
			
			WaveEnemyController cWaveEnemy = WaveEnemys[i].GetComponent<WaveEnemyController>();
			// Disabled while its fields are filled, so its OnEnable, which reads EnemyID and
			// EnemyCount, runs later with these values.
			cWaveEnemy.enabled = false;
            LevelData.WaveEnemyData enemyData = waveData.WaveEnemyList[i];
			cWaveEnemy.ID = waveData.WaveEnemyList[i].ID;
			cWaveEnemy.EnemyID = enemyData.EnemyID;
			cWaveEnemy.EnemyName = enemyData.EnemyName;
			cWaveEnemy.CreateRow = enemyData.CreateRow;
			cWaveEnemy.EnemyCount = enemyData.TotalCounts;
			cWaveEnemy.StartTime = enemyData.StartTime;
			cWaveEnemy.EndTime = enemyData.EndTime;
            cWaveEnemy.BeanCount = enemyData.BeanCount;
			cWaveEnemy.Golds = enemyData.Golds;
			// Lets the group write back into this wave's WaveEnemyFinished.
			cWaveEnemy.WaveOne = gameObject;
		}
		
		//current Started Time
		_StartTime = Time.time;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(GameData._PlayerPause)
		{
			if(!_Pause)
			{
				_PauseStartTime = Time.time;
			}
			_Pause = true;
			return;
		}
		else if(_Pause)
		{
			_Pause = false;
			_PauseEndTime = Time.time;
			
			// Paused time is added to the start so the StartTime delay counts only unpaused play.
			_StartTime += _PauseEndTime - _PauseStartTime;
		}
		
		if(!GameData._StartWar)
		{
			if(0 == ID)
			{
				//Wave00
				if(!_RunOnce01)
				{
					_RunOnce01 = true;
					for(int i = 0; i < WaveEnemys.Length; i++)
					{
						WaveEnemys[i].GetComponent<WaveEnemyController>().enabled = true;
					}
					return;
				}
			}
		}
		
		if(GameData._StartWar)
		{
			if(0 == ID)
			{
				//Wave01
				if(_RunOnce)
				{
					_RunOnce = true;
					WaveManager.GetComponent<WaveContorller>().ChangeWave = true;
					Destroy(gameObject);
				}
			}
		}
		
		if((Time.time - _StartTime) > StartTime && !Started)
		{
			Started = true;
			float now = Time.time;
			for (int i = 0; i < WaveEnemys.Length; i++)
			{
				// Every group gets the same start time so their spawn schedules line up.
				WaveEnemys[i].GetComponent<WaveEnemyController>()._StartTime = now;
				WaveEnemys[i].GetComponent<WaveEnemyController>().enabled = true;
			}
		}
		
		if(Started)
		{
			//检测组中的敌人是否全部清除
			bool WaveEnemysFinished = true;
			for(int i = 0; i < WaveEnemyFinished.Length; i++)
			{
				if(!WaveEnemyFinished[i])
				{
					WaveEnemysFinished = false;
					break;
				}
			}
			//若组中的敌人全部消失
			if(WaveEnemysFinished)
			{
				//将WaveContor里的该组的Finish值设为true，并解除对该组的引用
				WaveManager.GetComponent<WaveContorller>().WaveOneFinished[ID] = true;
				// ChangeWave lets WaveContorller launch the next wave once the rows are clear.
				WaveManager.GetComponent<WaveContorller>().ChangeWave = true;
				//删除本身
				Destroy(gameObject);
			}
		}
	}
}
