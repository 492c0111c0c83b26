/*
 * Plain data model for one level: nested classes for each record kind, plus top-level fields and
 * lists that hold them. Strings start as string.Empty and every list and nested object is created
 * empty, so a loader can add to them directly. Other scripts read it through
 * BuildLevelConfigurations.CurrentLevelData: BlueLineController reads the blue-line columns,
 * InitGame the background name and GameData the star rules.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelData
{
		public class PlayerInfo
		{
				public int HP;
		}

		public class LevelInfo
		{
				public string LevelName = string.Empty;
				public string Background = string.Empty;
				public string MusicName = string.Empty;
				public int G0_No;
				public int G1_No;
				public int BaseValue;
				/// <summary>
				/// Columns for the 2- and 3-star requirements; BlueLineController picks
				/// BlueLineCol_2 or BlueLineCol_3 by GameData._NeedStars, and 0 means no line is
				/// shown.
				/// </summary>
				public int RedLineCol_2;
				public int BlueLineCol_2;
				public int RedLineCol_3;
				public int BlueLineCol_3;
		}

		public class LevelProductorData
		{
				public int ID;
				public string Name = string.Empty;
		}

		public class LevelFighterData
		{
				public int ID;
				public string Name = string.Empty;
		}

		public class LevelEnemyData
		{
				public int ID;
				public string Name = string.Empty;

		}

		public class WaveEnemyData
		{
				public int ID;
				public string EnemyName = string.Empty;
				public int TotalCounts;
				public int EnemyID;
				public int CreateRow;
				public float StartTime;
				public float EndTime;
				public int BeanCount;
				public int Golds;

		}

		public class LevelWaveData
		{
				public int ID;
				public float Time;
				public string Name = string.Empty;
				public int EnemyTypes;
				public List<WaveEnemyData> WaveEnemyList = new List<WaveEnemyData>();
		}

		public class LevelGoodiesData
		{
				public int ID;
				public string GoodiesType = string.Empty;
				public int GoodiesID;
				public int MinCounts;
				public int MaxCounts;
				public int ChipID;
				public int RandomValue;

		}

		public class GroundData
		{
				public int GroupID;
                public string PrefabName = string.Empty;
                public int SpecialGroundCount;
                public List<GroundChipData> SpecialGroundData = new List<GroundChipData>();
		}

        public class GroundChipData
        {
            public int ID;
            public int row;
            public int column;
            public string GroundType = string.Empty;
            public string PrefabName = string.Empty;
        }

    /// <summary>
    /// One star rule read by GameData.CalculateStar: ID is the star count it awards, and a zero
    /// numeric field or any string other than "true" leaves that condition out. For example,
    /// UsePlants 10 requires fewer than 10 plants placed, and LoseBlood "true" requires that no
    /// enemy got through.
    /// </summary>
    public class LevelStarData
		{
		public int ID;
		public int UsePlants;
		public int NoAcrossCol;
		public int NoPlaceCol;
		public int LosePlants;
		public string LoseBlood = string.Empty;
		public string NotLoseCart = string.Empty;
		}
		public int CartID;
		public string CurrentLevelName = string.Empty;
		public string CartName = string.Empty;
		public PlayerInfo PlayerInformation = new PlayerInfo();
		public LevelInfo LevelInformation = new LevelInfo();
		
		public List<LevelProductorData> ProductorDList = new List<LevelProductorData>();
		public List<LevelFighterData> FighterDList = new List<LevelFighterData>();
		public List<LevelEnemyData> EnemyDList = new List<LevelEnemyData>();
		public List<LevelWaveData> WaveDList = new List<LevelWaveData>();
		public List<LevelGoodiesData> GoodiesDList = new List<LevelGoodiesData>();
		public GroundData GroundList = new GroundData();
		public List<LevelStarData> Stars = new List<LevelStarData>();
		}
