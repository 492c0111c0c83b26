/*
 * Spawns the red and blue marker lines once the battle starts and hides them as play crosses them.
 * The first FixedUpdate after GameData._StartWar creates each line only when the level sets a
 * nonzero column for the chosen star count (2 or 3). Each later step compares the leftmost placed
 * plant column and the enemy attack column from GameData against the lines' columns.
 */
using UnityEngine;

public class LineManager : MonoBehaviour
{
    /// <summary>
    /// 判断进入2星还是3星
    /// </summary>
    public int Stars;
    public bool RunOnce;
    public float StartTime = 0;
    public GameObject RedLinePrefab;
    public GameObject RedLineObj;
    public GameObject BlueLinePrefab;
    public GameObject BlueLineObj;
    void Start()
    {
        //进入战斗界面，取得进入战斗前选择的是二星还是三星
        Stars = GameData._NeedStars;
        StartTime = Time.time;
        RedLinePrefab = Resources.Load("Prefabs/Productors/RedLine", typeof(GameObject)) as GameObject;
        BlueLinePrefab = Resources.Load("Prefabs/Productors/BlueLine", typeof(GameObject)) as GameObject;
    }

    void FixedUpdate()
    {
        if (GameData._StartWar && !RunOnce)
        {
            RunOnce = true;
            // Each line is created hidden; RedLineController shows the red one at its column about
            // two seconds after it starts.
            if ((GameData._NeedStars == 2 && BuildLevelConfigurations.CurrentLevelData.LevelInformation.RedLineCol_2 != 0) || (GameData._NeedStars == 3 && BuildLevelConfigurations.CurrentLevelData.LevelInformation.RedLineCol_3 != 0))
            {
                RedLineObj = (GameObject)Instantiate(RedLinePrefab, Vector3.forward * 15, Quaternion.identity);
                RedLineObj.GetComponent<RedLineController>().HideRedLine();
            }
            if ((GameData._NeedStars == 2 && BuildLevelConfigurations.CurrentLevelData.LevelInformation.BlueLineCol_2 != 0) || (GameData._NeedStars == 3 && BuildLevelConfigurations.CurrentLevelData.LevelInformation.BlueLineCol_3 != 0))
            {
                BlueLineObj = (GameObject)Instantiate(BlueLinePrefab, Vector3.forward * 15, Quaternion.identity);
                BlueLineObj.GetComponent<BlueLineController>().HideBlueLine();
            }

        }

        if (GameData._StartWar)
        {
            // Example: with BlueLineCol 5, a plant at column 5 or lower hides the blue line; a
            // _PlantPlaceCol of 0 means nothing has been placed yet.
            if (GameData._PlantPlaceCol != 0 && BlueLineObj != null && GameData._PlantPlaceCol <= BlueLineObj.GetComponent<BlueLineController>().BlueLineCol)
            {
                BlueLineObj.GetComponent<BlueLineController>().HideBlueLine();
            }

            // The red comparison is strict: with RedLineCol 6, an attack at column 5 hides the
            // line, one at column 6 does not.
            if (GameData._EnemyAttackCol != 0 && RedLineObj != null && GameData._EnemyAttackCol < RedLineObj.GetComponent<RedLineController>().RedLineCol)
            {
                RedLineObj.GetComponent<RedLineController>().HideRedLine();
            }
        }
    }

}
