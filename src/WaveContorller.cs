/*
 * Runs a level's waves in order. Start creates one disabled wave object for each entry in the
 * current level's wave list, and FixedUpdate enables them one at a time. Before the war starts
 * only wave 0 runs, as a preview. Once the war starts, the preview enemies are removed, and the
 * next wave is enabled one second after every non-Pupa enemy on the five rows is gone. Each wave
 * reports back by setting its WaveOneFinished slot and ChangeWave. The level is won when all slots
 * are set and the rows are clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaveContorller : MonoBehaviour {
	
	/// <summary>
	/// One flag per wave, indexed by the wave's ID and set by WaveOneController when all its groups
	/// are done.
	/// </summary>
	public bool[] WaveOneFinished;
	
	public GameObject[] Waves;
	
	/// <summary>
	/// Set when a wave ends or the war starts; the next wave launches only while it is true, and
	/// launching clears it.
	/// </summary>
	public bool ChangeWave;
	
	LevelData ld;
	
	public int CurWaveID;
	public int WaveCount;
	
	public bool StartWar;
	
	private bool RunOnce;
	private bool RunOnce01;
	private bool RunOnce02;

	// Use this for initialization
	void Start () {
		ld = BuildLevelConfigurations.CurrentLevelData;
		Waves = new GameObject[ld.WaveDList.Count];
		WaveCount = Waves.Length;
		
		WaveOneFinished = new bool[ld.WaveDList.Count];
		for(int i = 0; i < ld.WaveDList.Count; i++)
		{
			WaveOneFinished[i] = false;	
		}
		
		for(int i = 0; i < ld.WaveDList.Count; i++)
		{
			//creat the prefab
			GameObject myPrefab = Resources.Load("Prefabs/Wave/WaveOne", typeof(GameObject)) as GameObject;
			GameObject waveObj = (GameObject)Instantiate(myPrefab, Vector3.zero, Quaternion.identity);
			Waves[i] = waveObj;
			
			WaveOneController cWave = waveObj.GetComponent<WaveOneController>();
			// Kept disabled so the wave's OnEnable, which builds its groups, runs only when this
			// controller starts it.
			cWave.enabled = false;
			cWave.transform.parent = gameObject.transform;
			cWave.ID = ld.WaveDList[i].ID;
			cWave.Name = ld.WaveDList[i].Name;
			cWave.StartTime = ld.WaveDList[i].Time;
			cWave.WaveManager = gameObject;
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(GameData._PlayerPause)
		{
			return;
		}
		
		if(!GameData._StartWar && CurWaveID == 0)
		{
			if(!RunOnce01)
			{
				RunOnce01 = true;
				Waves[0].GetComponent<WaveOneController>().enabled = true;
			}
			return;
		}
		
		if(!RunOnce02)
		{
			//Clear old enemys
			RunOnce02 = true;
            // "ShowEnemys" is the tag given to the preview enemies spawned before the war.
            GameObject[] oldEnemys = GameObject.FindGameObjectsWithTag("ShowEnemys");
            if(oldEnemys.Length > 0)
            {
				foreach(GameObject oldEnemy in oldEnemys)
				{
					Destroy(oldEnemy);
				}
            }
			
			ChangeWave = true;
		}
		
		if(!RunOnce)
		{
			if(GameData._StartWar)
			{
				ChangeWave = true;
				RunOnce = true;
			}
		}
		int i;
		
		bool Finished = true;
		for(i = 0; i < WaveOneFinished.Length; i++)
		{
			if(!WaveOneFinished[i])
			{
				Finished = false;
				break;
			}
		}

		bool AllCleared = true;
		// Rows are tagged EnemyRow_1 to EnemyRow_5, and enemies of type Pupa are not counted as
		// remaining.
		for(int j = 1; j < 6; j++)
		{
			GameObject[] rowEnemies = GameObject.FindGameObjectsWithTag("EnemyRow_" + j);
			if(rowEnemies.Length > 0)
			{
				foreach(GameObject enemy in rowEnemies)
				{
					if(enemy.GetComponent<SpriteInfo>().EnemyType != "Pupa")
					{
						AllCleared = false;
						break;
					}
				}
				if(!AllCleared)
					break;
			}
		}
		
		if(Finished && AllCleared)
		{
			GameData._Win = true;
		}
		
		// CurWaveID is raised at once, so the coroutine enables the new wave a second later.
		// Example: with three waves and CurWaveID 1, it becomes 2, and no further advance happens
		// because 2 equals WaveCount - 1.
		if(AllCleared && ChangeWave && !Finished && CurWaveID < WaveCount - 1)
		{
			//wait 1 sec
			StartCoroutine("WaitOneSecond");
			CurWaveID++;
			ChangeWave = false;
		}
	}
	
	IEnumerator WaitOneSecond()
    {
        yield return new WaitForSeconds(1);
		
		//change the wave
		Waves[CurWaveID].GetComponent<WaveOneController>().enabled = true;
		F_UpManager.getInstance().ChangeWave();
    }
}
