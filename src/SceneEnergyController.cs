/*
 * Spawns energy drops at EnergyPoint on a timer once the war starts. Init loads the _Energy prefab
 * and the interval 0.3 s after Start. Each time CreateTime passes, unless the game is won or lost,
 * DoProduct makes a drop and restarts the timer. Paused time is added to CreateStartTime so it
 * does not count.
 */
using UnityEngine;

public class SceneEnergyController : MonoBehaviour
{
	public bool RunOnce;
	public bool RunOnce1;
	public float StartTime;
	public float CreateStartTime;
	public float CreateTime;
	
	public GameObject EnergyPrefab;	
	string EnergyPrefabPath = "Prefabs/Energy/";
	string EnergyPrefabName = string.Empty;
	
	public GameObject EnergyPoint;
	
	public int Counter;
	
	public float _PauseStartTime;
	public float _PauseEndTime;	
	public bool _Pause;	

	// Use this for initialization
	void Start ()
	{
		StartTime = Time.time;
	}
	
	void FixedUpdate ()
	{	
		if(GameData._PlayerPause)
		{
			if(!_Pause)
			{
				_PauseStartTime = Time.time;
			}			
			_Pause = true;			
			return;
		}
		else
		{
			if(_Pause)
			{
				_Pause = false;
				_PauseEndTime = Time.time;
				CreateStartTime += (_PauseEndTime - _PauseStartTime);
			}
		}
	
		if(Time.time - StartTime > 0.3f&& !RunOnce)
		{
			RunOnce = true;
			Init();
		}	
		
		// The timer starts with the war. With CreateTime 8 and the war starting at 20 s, drops
		// come near 28 s, 36 s and so on.
		if(GameData._StartWar && !RunOnce1)
		{
			CreateStartTime = Time.time;	
			RunOnce1 = true;
		}
		
		if((Time.time - CreateStartTime > CreateTime) && GameData._StartWar && !GameData._Win && !GameData._Lost)
		{
			DoProduct();
			Counter++;
		}
	}
	
	void Init()
	{
		EnergyPrefab = Resources.Load(EnergyPrefabPath + "_Energy", typeof(GameObject)) as GameObject;
		EnergyPoint = GameObject.Find("EnergyPoint");
		CreateTime = GlobalData.gLevelUpData[0].LevelUpEnergyTime;
	}
	
	void DoProduct()
	{		
		Vector3 pointPos = EnergyPoint.transform.position;
		GameObject NewEnergy;
		// Only the first drop is a training drop placed exactly at the point; later ones land 0 to
		// 2 units to its right.
		if(Counter == 0)
		{		
			NewEnergy = (GameObject)Instantiate(EnergyPrefab, new Vector3(pointPos.x,pointPos.y,-8.0f), Quaternion.identity);	
			NewEnergy.GetComponent<SceneOneEnergyController>().Trainning = true;
		}
		else
		{
			NewEnergy = (GameObject)Instantiate(EnergyPrefab, new Vector3(pointPos.x + Random.value * 2,pointPos.y,-8.0f), Quaternion.identity);
		}
		int Produe = (int)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_SYSPRODUCE);
		// The strength value is truncated, and 0 falls back to the first table entry's Value.
		if(Produe == 0)
		{	
			NewEnergy.GetComponent<SceneOneEnergyController>().Value = GlobalData.gEnergyData[0].Value;
		}
		else
		{
			NewEnergy.GetComponent<SceneOneEnergyController>().Value = Produe;
		}
		CreateStartTime = Time.time;
	}
}
