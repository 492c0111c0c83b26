/*
 * Positions the red line on the ground grid and shows or hides it. Two seconds after this object
 * starts, FixedUpdate runs Init once. Init reads the red line column for the chosen star count
 * from the level data and sets StatusChange. The rest of that same step applies the change a
 * single time, either moving the line onto its column and making it white or hiding it.
 * HideRedLine hides the sprites without touching these flags.
 */
using UnityEngine;

public class RedLineController : MonoBehaviour
{
    // 判断进入2星还是3星
    public int Stars;
    public int RedLineCol;
    public int EnemyAttackCol;
    public bool ShowRedLine;
    public float StartTime = 0;
    public bool HasInit;
    public bool StatusChange;

    void Start()
    {
        StartTime = Time.time;
    }

    void FixedUpdate()
    {
        // Only nonzero attack columns are copied, so the last reported one is kept.
        if (GameData._EnemyAttackCol != 0)
        {
            EnemyAttackCol = GameData._EnemyAttackCol;
        }
        if (Time.time - StartTime > 2.0f)
        {
            Init();

            if (StatusChange && ShowRedLine)
            {
                StatusChange = false;
                // The line is placed on the third row's tile at column RedLineCol, shifted 0.1
                // units toward negative z; for example, RedLineCol 6 uses GroundRow[5].
                this.gameObject.transform.position = GameObject.Find("GroundManager").GetComponent<GroundController>().RowManager[2].GetComponent<GroundRowController>().GroundRow[RedLineCol - 1].transform.position + Vector3.back * 0.1f;

                tk2dSprite[] allSprites = this.gameObject.GetComponentsInChildren<tk2dSprite>();
                foreach (tk2dSprite sprite in allSprites)
                {
                    sprite.color = GameColors.White();
                }
            }
            if (StatusChange && !ShowRedLine)
            {
                StatusChange = false;
                tk2dSprite[] allSprites = this.gameObject.GetComponentsInChildren<tk2dSprite>();
                foreach (tk2dSprite sprite in allSprites)
                {
                    sprite.color = GameColors.Hide();
                }
            }
        }
    }

    void Init()
    {
        if (!HasInit)
        {
            HasInit = true;
            Stars = GameData._NeedStars;
            // A star count other than 2 or 3 leaves RedLineCol at its current value, and a column
            // of 0 keeps the line hidden.
            if (GameData._NeedStars == 2)
            {
                RedLineCol = BuildLevelConfigurations.CurrentLevelData.LevelInformation.RedLineCol_2;
            }
            else if (GameData._NeedStars == 3)
            {
                RedLineCol = BuildLevelConfigurations.CurrentLevelData.LevelInformation.RedLineCol_3;
            }
            if (RedLineCol != 0)
            {
                ShowRedLine = true;
            }
            else
            {
                ShowRedLine = false;
            }
            StatusChange = true;
        }
    }



    /// <summary>
    /// Because the flags are left alone, a hide issued before Init is still replaced by the white
    /// color when Init runs; this is how the line LineManager creates hidden later appears.
    /// </summary>
    public void HideRedLine()
    {
        tk2dSprite[] allSprites = this.gameObject.GetComponentsInChildren<tk2dSprite>();
        foreach (tk2dSprite sprite in allSprites)
        {
            sprite.color = GameColors.Hide();
        }
    }
}
