/*
 * Holds match-wide state in static fields shared by the other scripts, resets part of it at Start,
 * and scores the result. Once Time.time is more than a second past StartTime, Update copies the
 * level's star rules and marks each row that has a NoAcross ground clip. When a win is recorded
 * with level marks, it adds them to the total and computes the star rating. The Make* methods
 * start one screen-wide effect at a time, and Update clears the timed flags two seconds after the
 * latest one started.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData : MonoBehaviour {
	/// <summary>
	/// 全局的变量
	/// </summary>
	public bool Trainning;//是否是指导关卡
	public static bool _Trainning = false;
	public static int Row = 0;
	public static int Col = 0;
	public static int _LevelUp_ID = 1;
	public static bool _EndlessLevel = false;
	public static bool _StartWar = false;
	public static bool _BeforeStartWar = false;
	public static bool _Win = false;
	public static bool _Lost = false;
	public static bool _PlayerPause = false;
	public static int _GameLevelMarks = 0;
	public static int _GameMarks = 0;
	public static int _GamePlaceMarks = 0;
	public static int _GameLostMarks = 0;

	public static int _EnemyAttackCol = 0;
	public static int _PlantPlaceCol = 0;
	public static int _LoseCart = 0;
	public static bool _ShowBloodBar = true;
	public static bool CrazyFlag = false;
	public static bool AllPoisoningFlag = false;
	public static bool AllFreezeFlag = false;
	public static bool AllBoomFlag = false;

	/// <summary>
	/// Any nonzero assignment also calls UIManager.ReduceLife, so each increment costs a life while
	/// resetting to 0 does not.
	/// </summary>
	public static int EnemyWinCount
	{
		get
		{
			return _EnemyWinCount;
		}
		set
		{
			_EnemyWinCount = value;
			if(_EnemyWinCount != 0)
			{
				UIManager.getInstance().ReduceLife();
			}
		}
	}
	
	public static int _EnemyWinCount = 0;

	public static float StartTime = 0;
	public bool RunOnce01 = false;
	public bool RunOnce02 = false;
	public bool FreezeFlag;
	private static bool RunOnce = false;

	public static int _Stars = 0;
	public static int _NeedStars = 0;
	public static bool[] RowCanPlace = new bool[5];
	public List<LevelData.LevelStarData> StarsData;
	public bool[] RowFreezeFlag = new bool[5];
	public float[] RowFreezeStartTime = new float[5];


	// Use this for initialization
	void Start () {
		// Start resets only these fields; totals such as _GameMarks, _EnemyWinCount and the effect
		// flags are left as they are.
		for(int i=0;i<5;i++)
		{
			RowCanPlace[i] = false;
		}

		_Stars = 0;
		_PlantPlaceCol = 0;
		_EnemyAttackCol = 0;
		_GamePlaceMarks = 0;
		_GameLostMarks = 0;
		Row = 0;
		Col = 0;
		_StartWar = false;
		_BeforeStartWar = false;
		_Win = false;
		_Lost = false;
	}
	
	// Update is called once per frame
	void Update () {
		this.Trainning = _Trainning;
		// Runs once; for each of the five rows it scans column indexes 8 down to 0, and the first
		// NoAcross clip found marks that row.
		if (Time.time - StartTime > 1f && !RunOnce01)
				{
					RunOnce01 = true;
					StarsData = BuildLevelConfigurations.CurrentLevelData.Stars;
					GameObject[] rows = GameObject.Find("GroundManager").GetComponent<GroundController>().RowManager;
					
					for(int i=0;i<5;i++)
					{
						
						for(int j=8;j >=0;j--)
						{
							if(rows[i].GetComponent<GroundRowController>().GroundRow[j].GetComponent<GroundClipController>().NoAcross)
							{
								RowCanPlace[i] = true;
								break;
							}
						}
					}
				}
		if(_Win && _GameLevelMarks != 0)
		{
			// Zeroing _GameLevelMarks makes this block run once per win, and the star rating is
			// computed with the counters as they stand at that moment.
			_GameMarks += _GameLevelMarks;
			_GameLevelMarks = 0;
			_Stars = CalculateStar();
		}

		FreezeFlag = AllFreezeFlag;
	

		// RunOnce and StartTime are static, so only the latest Make* call's start time counts;
		// CrazyFlag is not part of this reset.
		if(Time.time - StartTime > 2f && RunOnce)
		{
			RunOnce = false;
			AllPoisoningFlag = false;
			AllBoomFlag = false;
			AllPoisoningFlag = false;// 不需要延时地屏幕效果
			AllFreezeFlag = false;
		}
	}

	/// <summary>
	/// Each Make* method sets its flag only when no other effect flag is set and returns its own
	/// flag, so the caller can tell whether the effect is on; calling a timed one again while it is
	/// active returns true and restarts its timer.
	/// </summary>
	public static bool MakeCrazy()
	{
		if(!AllBoomFlag && !AllPoisoningFlag && !AllFreezeFlag)
		{
			CrazyFlag = true;
		}
		return CrazyFlag;
	}

	public static bool MakeAllPoisoning()
	{
		if(!CrazyFlag && !AllBoomFlag && !AllFreezeFlag)
		{
			AllPoisoningFlag = true;
			StartTime = Time.time;
			RunOnce = true;
		}
		return AllPoisoningFlag;
	}
	public static bool MakeAllFreeze()
	{
		if(!CrazyFlag && !AllPoisoningFlag && !AllBoomFlag)
		{
			AllFreezeFlag = true;
			StartTime = Time.time;
			RunOnce = true;
		}
		return AllFreezeFlag;
	}
	public static bool MakeAllBoom()
	{
		if(!CrazyFlag && !AllPoisoningFlag && !AllFreezeFlag)
		{
			AllBoomFlag = true;
			StartTime = Time.time;
			RunOnce = true;
		}
		return AllBoomFlag;
	}

	public static bool StartWar()
	{
		_StartWar = true;
		return _StartWar;
	}

	public static int ReturnLevelUpID()
	{
		return _LevelUp_ID;
	}

	/// <summary>
	/// Only in training mode: looks up the clip at row index 1, column index 1 and forwards to the
	/// plant's SpriteInfo if a plant is there.
	/// </summary>
	public static void TrainningCrazy()
	{
		if(_Trainning)
		{
			GameObject row = GameObject.Find("GroundManager").GetComponent<GroundController>().RowManager[1];
			GameObject clip = row.GetComponent<GroundRowController>().GroundRow[1];
			GameObject plant = clip.GetComponent<GroundClipController>().PlantObj;
			if(plant != null)
			{
				plant.GetComponent<SpriteInfo>().TrainningCrazy();
			}
		}
	}
	/// <summary>
	/// Tries star IDs 3, 2 and 1 in turn and returns the first rule entry whose enabled conditions
	/// all pass; a failing condition moves on to the next entry. Example: an ID 3 entry with
	/// UsePlants 10 fails when 12 plants were placed, then an ID 2 entry with only LoseBlood "true"
	/// returns 2 if _EnemyWinCount is 0. With no passing entry the result is 1.
	/// </summary>
	public int CalculateStar()
	{
		for(int i=3;i>=1;i--)
		{
			foreach (LevelData.LevelStarData data in StarsData) {
				if(data.ID == i)
				{
					
					bool star_value = true;
					if(data.LoseBlood == "true")//这里面应该是true or false ，一个字符串，现在没什么便捷的方法
					{
						if(_EnemyWinCount == 0)
						{
							star_value = true;
						}
						else
						{
							star_value = false;
							continue;
						}

					}
					if(data.NotLoseCart == "true")
					{
						if(!CartManager.LoseCarts)
						{
							star_value = true;
						}
						else
						{
							star_value = false;
							continue;
						}
					}
					if(data.LosePlants != 0)
					{
						if(_GameLostMarks < data.LosePlants)
						{
							star_value = true;
						}
						else
						{
							star_value = false;
							continue;
						}
					}
					if(data.UsePlants != 0)
					{
						if(_GamePlaceMarks < data.UsePlants)
						{
							star_value = true;
						}
						else
						{
							star_value = false;
							continue;
						}
					}
					if(data.NoAcrossCol != 0)
					{
						// _EnemyAttackCol holds the smallest column an enemy entered (set by
						// GroundClipController), so this passes when enemies stayed at or beyond
						// the limit.
						if(_EnemyAttackCol >= data.NoAcrossCol)
						{
							star_value = true;
						}
						else
						{
							star_value = false;
							continue;
						}
					}
					if(data.NoPlaceCol != 0)
					{
						// The placement column must be strictly greater than the limit, unlike the
						// >= check above.
						if(_PlantPlaceCol > data.NoPlaceCol)
						{
							star_value = true;
						}
						else
						{
							star_value = false;
							continue;
						}
					}
					
					if(star_value)
					{
						return data.ID;
					}
					
				}
			}
		}
	
		return 1;
	}
}
