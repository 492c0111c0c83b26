/*
 * Places a marker line on the ground grid from the current level's star requirement, and shows or
 * hides it. A second after Start, each FixedUpdate calls Init, which runs once: it reads
 * GameData._NeedStars, picks the matching blue-line column from the level data and sets
 * ShowBlueLine when that column is nonzero. StatusChange makes the move and recolor happen on a
 * single tick, after which the sprites keep their color.
 */
using UnityEngine;

public class BlueLineController : MonoBehaviour {
	public int Stars;
	public int BlueLineCol;
	public int PlantPlaceCol;
	public bool ShowBlueLine;
	public float StartTime;
	public bool StatusChange = true;
	public bool HasInit;

	// Use this for initialization
	void Start () {
		StartTime = Time.time;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(GameData._PlantPlaceCol != 0)
		{
			PlantPlaceCol = GameData._PlantPlaceCol;
		}

		if(Time.time - StartTime > 1)
		{
			Init();
			if(StatusChange && ShowBlueLine)
			{
				StatusChange = false;
				// Uses ground row index 2 and turns the 1-based column into an index, so
				// BlueLineCol 4 picks GroundRow[3]; the line is then shifted 0.1 along -z.
				this.gameObject.transform.position =  GameObject.Find("GroundManager").GetComponent<GroundController>().RowManager[2].GetComponent<GroundRowController>().GroundRow[BlueLineCol-1].transform.position + Vector3.back * 0.1f;//BlueLineCol - 1为数组索引，与GroundRow索引的值相对应
				tk2dSprite[] SceneBlueLineSprite =  this.gameObject.GetComponentsInChildren<tk2dSprite>();//显示警告线
				foreach (tk2dSprite sprite in SceneBlueLineSprite)
				{
					sprite.color = GameColors.White();
				}
			}
			if(StatusChange && !ShowBlueLine)
			{
				StatusChange = false;
				tk2dSprite[] SceneBlueLineSprite =  this.gameObject.GetComponentsInChildren<tk2dSprite>();//隐藏警告线
				foreach (tk2dSprite sprite in SceneBlueLineSprite)
				{
					sprite.color = GameColors.Hide();
				}
			}
		}
	}

	void Init()
	{
		if(!HasInit)
		{
			HasInit = true;
			Stars = GameData._NeedStars;
			// Star counts other than 2 or 3 leave BlueLineCol at 0, so the line stays hidden.
			if(GameData._NeedStars == 2)
			{
				BlueLineCol = BuildLevelConfigurations.CurrentLevelData.LevelInformation.BlueLineCol_2;
			}
			else if(GameData._NeedStars == 3)
			{
				BlueLineCol = BuildLevelConfigurations.CurrentLevelData.LevelInformation.BlueLineCol_3;
			}
			if(BlueLineCol != 0)
			{
				ShowBlueLine = true;
			}
			else
				ShowBlueLine = false;
			StatusChange = true;
		}		
	}

	public void HideBlueLine()
	{
		tk2dSprite[] SceneBlueLineSprite =  this.gameObject.GetComponentsInChildren<tk2dSprite>();//隐藏警告线
		foreach (tk2dSprite sprite in SceneBlueLineSprite)
		{
			sprite.color = GameColors.Hide();
		}
	}
}
