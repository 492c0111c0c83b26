using UnityEngine;

public class SceneManager : MonoBehaviour {
	
	public GameObject	GroundManager;
	public GameObject	PlantManager;
	public GameObject	FighterManager;
	public GameObject	EnemyManager;
	public GameObject	EnergyManager;
	public GameObject  	WeaponManager;
	public GameObject	CartManager;
	
	/// <summary>
	/// Clears the global win/lose flags before any other object's Start reads them.
	/// </summary>
	void Awake()
	{
		LevelInit();
	}
	
	
	// Use this for initialization
	private bool RunOnce = false;
	public bool RunInitOnce = false;
	public float StartTime = 0.0f;
	public Camera MainCamera;
	private bool[] MoveOnce = new bool[5];
	public GameObject SoundManager;
	public bool RunOnce1 = false;
	public float StartMusic = 0.0f;
	
	void Start () {
		StartTime = Time.time;
		MainCamera = Camera.main;
		SoundManager = GameObject.Find("SoundManager");
		

		for(int i=0;i<5;i++)
		{
			MoveOnce[i] = false;
		}
		
		MainCamera.transform.position = new Vector3(-1.5f,0.0f,-11.0f);

	}
	
	// Update is called once per frame
	void Update () {
		// check start at first
		if(Time.time - StartTime < 0.1f)
			return;
		
		// music
		if(MoveOnce[3])
		{
			// Music starts 1 s after the camera pan's 1.5 s, because DoPlayMusic sets StartMusic
			// only after that delay.
			if(StartMusic != 0.0f && Time.time - StartMusic > 1.0f)
			{
				if(!RunOnce1)
				{
					RunOnce1 = true;
									// Only the three listed names play music. Any other name stays
									// silent.
									if(BuildLevelConfigurations.CurrentLevelData.LevelInformation.MusicName == "M_Scene1")
									{
										SoundManager.GetComponent<SoundController>().Loop_Music(SoundController.m_Scene1);
									}
									else if(BuildLevelConfigurations.CurrentLevelData.LevelInformation.MusicName == "M_Scene2")
									{
										SoundManager.GetComponent<SoundController>().Loop_Music(SoundController.m_Scene2);
									}
									else if(BuildLevelConfigurations.CurrentLevelData.LevelInformation.MusicName == "M_Scene3")
									{
										SoundManager.GetComponent<SoundController>().Loop_Music(SoundController.m_Scene3);
									}

				}

			}
		}
		
		
		// camera		
		if(GameData._StartWar || GameData._BeforeStartWar)
		{
			if(!MoveOnce[3])
			{
				MoveOnce[3] = true;
				iTween.MoveTo(MainCamera.gameObject,new Vector3(0.0f,0.0f,-11.0f),1.5f);
				Invoke("DoPlayMusic",1.5f);
			}
		}

		// These checks run in reverse order, so each stage of the intro pan is scheduled on a
		// later frame than the one before, each delay counted from the start. The pan goes to 4.9
		// after 2 s and to 2.5 after about 6.1 s more, and the select board opens after about
		// 7.5 s more.
		if(MoveOnce[1] && !MoveOnce[2])
		{
			MoveOnce[2] = true; 
			Invoke("OpenUI",2.0f + 6.1f + 7.5f);
		}
		
		if(MoveOnce[0] && !MoveOnce[1])
		{
			MoveOnce[1] = true;
			Invoke("Move03",2.0f + 6.1f);
		}

		if(!MoveOnce[0])
		{
			MoveOnce[0] = true;
			Invoke("Move02",2.0f);
		}
		
		// check end if any winner
		if(GameData._Win && !RunOnce)
		{
			// has result 
			if(GameData._Stars != 0)
			{
				RunOnce = true;
				GameObject[] _Energys = GameObject.FindGameObjectsWithTag("Energy");
				foreach(GameObject _Energy in _Energys)
				{	
					Object.Destroy(_Energy);
				}
				Invoke("DoWin",5.0f);
				// clear all
				RunInitOnce = false;
			}
		}
		// Four enemies getting through loses the level, unless a win was already handled.
		if(GameData.EnemyWinCount >= 4 && !RunOnce)
		{
			RunOnce = true;
			GameData._Lost = true;
			
			// find all the enengy and clear
			GameObject[] _Energys = GameObject.FindGameObjectsWithTag("Energy");
			foreach(GameObject _Energy in _Energys)
			{
				Object.Destroy(_Energy);
			}
			Invoke("DoLose",5.0f);	
			// clear all
			RunInitOnce = false;
		}
	}
	private void DoPlayMusic()
	{
		StartMusic = Time.time;
	}
	
	private void DoWin()
	{
		SoundManager.GetComponent<SoundController>().Play_A_Music(SoundController.m_Win);
		ResultManager.getInstance().showWinBoard(GameData._Stars);
		LevelInit();
	}
	
	private void DoLose()
	{
		SoundManager.GetComponent<SoundController>().Play_A_Music(SoundController.m_Lose);
		UIManager.getInstance().ShowResult(F_Result.F_Result_Lose);
		LevelInit();
	}
	
	private void Move01()
	{
		iTween.MoveTo(MainCamera.gameObject,new Vector3(-1.5f,0.0f,-11.0f),2.0f);
	}
	
	private void Move02()
	{
		iTween.MoveTo(MainCamera.gameObject,new Vector3(4.9f,0.0f,-11.0f),6.0f);
	}
	
	private void Move03()
	{
		iTween.MoveTo(MainCamera.gameObject,new Vector3(2.5f,0.0f,-11.0f),1.5f);
	}
	
	private void OpenUI()
	{
		UIManager.getInstance().IntoSeclectBoard();
	}
	
	public void LevelInit()
	{
		// Resets only once per RunInitOnce cycle, so calling it again before a result is a no-op.
		if(!RunInitOnce)
		{
			RunInitOnce = true;
			GameData._Win = false;
			GameData._Lost = false;
			GameData._StartWar = false;
			GameData._Stars = 0;
			GameData._PlayerPause = false;
			GameData.EnemyWinCount = 0;
		}
	}
	
	
	
	
	
}
