/*
 * Builds and tracks a five-row, ten-column grid of ground tiles and the drag highlighting over it.
 * Start maps each ground type in GlobalData.gGroundData to a prefab and instantiates one tile per
 * cell, using the current level's SpecialGroundData for special cells. Each tile is parented to
 * its row object in RowManager and stored both in GroundClips and in that row's
 * GroundRowController.GroundRow, which every other method here reads. Callers set CurRow, CurCol
 * and FingerDragging, then call SetLightColor to light the current row and column. Update rescans
 * hover flags once after each FingerDragging change and keeps HasEnemy current.
 */
using UnityEngine;

public class GroundController : MonoBehaviour
{
    public GameObject[] RowManager;
    private int _CurRow;
    public int CurRow
    {
        get { return _CurRow; }
        set
        {
            OrgCol = _CurRow;
            _CurRow = value;
        }
    }
    private int _CurCol;
    public int CurCol
    {
        get { return _CurCol; }
        set
        {
            OrgCol = _CurCol;
            _CurCol = value;
        }
    }
    private int OrgRow;
    private int OrgCol;
    public bool _FingerUpInClip;
    /// <summary>
    /// Read-and-clear flag: a get that finds it true resets it to false, so only the first reader
    /// after it is set sees true. PlaceOnGround.PlacePlant consumes it this way before placing.
    /// </summary>
    public bool FingerUpInClip
    {
        get
        {
            if (_FingerUpInClip)
            {
                _FingerUpInClip = false;
                return true;
            }
            return false;
        }
        set
        {
            _FingerUpInClip = value;
        }
    }
    private bool _FingerDragging;
    /// <summary>
    /// Each set remembers the previous value in OrgFingerDragging, which SetLightColor uses to
    /// detect the start of a drag. It also clears RunOnce so the next Update repeats its hover
    /// scan.
    /// </summary>
    public bool FingerDragging
    {
        get { return _FingerDragging; }
        set
        {
            OrgFingerDragging = _FingerDragging;
            _FingerDragging = value;
            RunOnce = false;
        }
    }
    private string GroundPrefabName = string.Empty;
    private string GroundNoAcross1Name = string.Empty;
    private string GroundNoAcross2Name = string.Empty;
    private string GroundNoPlantName = string.Empty;
    private string GroundEnemyName = string.Empty;
    private bool OrgFingerDragging;
    private string GroundPrefabPath = "Prefabs/Grounds/";
    private GameObject GroundPrefab;
    private GameObject GroundNoAcross1;
    private GameObject GroundNoAcross2;
    private GameObject GroundNoPlant;
    private GameObject GroundEnemy;

    /// <summary>
    /// Tiles indexed [row, column] from zero, 5 by 10; the GroundClipController on each holds the
    /// 1-based Row and Col.
    /// </summary>
    public GameObject[,] GroundClips;
    GlobalData gd;
    LevelData ld;
    public Vector3[] GroundAnchorPos;
    bool RunOnce;
    public bool HasEnemy;
    float StartTime;
    public bool _FingerInClip;
    void Start()
    {
        StartTime = Time.time;
        ld = BuildLevelConfigurations.CurrentLevelData;
        // Records the prefab name for each ground type; if a type appears more than once, the last
        // entry wins.
        for (int i = 0; i < GlobalData.gGroundData.Count; i++)
        {
            if (GlobalData.gGroundData[i].GroundType == GeneralClass.GroundType.Normal.ToString())
            {
                GroundPrefabName = GlobalData.gGroundData[i].PrefabName;
            }
            if (GlobalData.gGroundData[i].GroundType == GeneralClass.GroundType.NoAcross1.ToString())
            {
                GroundNoAcross1Name = GlobalData.gGroundData[i].PrefabName;
            }
            if (GlobalData.gGroundData[i].GroundType == GeneralClass.GroundType.NoAcross2.ToString())
            {
                GroundNoAcross2Name = GlobalData.gGroundData[i].PrefabName;
            }
            if (GlobalData.gGroundData[i].GroundType == GeneralClass.GroundType.NoPlant.ToString())
            {
                GroundNoPlantName = GlobalData.gGroundData[i].PrefabName;
            }
            if (GlobalData.gGroundData[i].GroundType == GeneralClass.GroundType.Enemy.ToString())
            {
                GroundEnemyName = GlobalData.gGroundData[i].PrefabName;
            }
        }
        GroundPrefab = Resources.Load(GroundPrefabPath + GroundPrefabName, typeof(GameObject)) as GameObject;
        GroundNoAcross1 = Resources.Load(GroundPrefabPath + GroundNoAcross1Name, typeof(GameObject)) as GameObject;
        GroundNoAcross2 = Resources.Load(GroundPrefabPath + GroundNoAcross2Name, typeof(GameObject)) as GameObject;
        GroundNoPlant = Resources.Load(GroundPrefabPath + GroundNoPlantName, typeof(GameObject)) as GameObject;
        GroundEnemy = Resources.Load(GroundPrefabPath + GroundEnemyName, typeof(GameObject)) as GameObject;

        GroundAnchorPos = new Vector3[5];
        GroundClips = new GameObject[5, 10];

        for (int i = 0; i < 5; i++)
        {
            // Example: row 0 is anchored at (-2.4, 1.35), row 4 at (-2.4, 1.35 - 0.9 * 4) = (-2.4,
            // -2.25), so row 0 is the top row.
            GroundAnchorPos[i] = new Vector3(-2.4f, 1.35f, 0) + Vector3.down * 0.9f * i;
        }

        for (int i = 0; i < 5; i++)
        {
            RowManager[i].transform.position = GroundAnchorPos[i];
        }

        // Cells are placed 0.9 units apart to the right of the row anchor, so column index 9 lands
        // at x = -2.4 + 8.1 = 5.7.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                bool IsSpecialGround = false;
                if (ld.GroundList.SpecialGroundData.Count > 0)
                {
                    for (int k = 0; k < ld.GroundList.SpecialGroundData.Count; k++)
                    {
                        // Level data rows and columns are 1-based, hence the -1 when matching the
                        // zero-based loop indices.
                        if (ld.GroundList.SpecialGroundData[k].row - 1 == i && ld.GroundList.SpecialGroundData[k].column - 1 == j)
                        {
                            if (ld.GroundList.SpecialGroundData[k].GroundType == GeneralClass.GroundType.NoAcross1.ToString())
                            {
                                GroundClips[i, j] = (GameObject)Instantiate(GroundNoAcross1, GroundAnchorPos[i] + Vector3.right * 0.9f * j, Quaternion.identity);
                                GroundClips[i, j].GetComponent<GroundClipController>().NoAcross = true;
                                IsSpecialGround = true;
                            }
                            else if (ld.GroundList.SpecialGroundData[k].GroundType == GeneralClass.GroundType.NoAcross2.ToString())
                            {
                                GroundClips[i, j] = (GameObject)Instantiate(GroundNoAcross2, GroundAnchorPos[i] + Vector3.right * 0.9f * j, Quaternion.identity);
                                GroundClips[i, j].GetComponent<GroundClipController>().NoAcross = true;
                                IsSpecialGround = true;
                            }
                            else if (ld.GroundList.SpecialGroundData[k].GroundType == GeneralClass.GroundType.NoPlant.ToString())
                            {
                                GroundClips[i, j] = (GameObject)Instantiate(GroundNoPlant, GroundAnchorPos[i] + Vector3.right * 0.9f * j, Quaternion.identity);
                                GroundClips[i, j].GetComponent<GroundClipController>().NoPlant = true;
                                IsSpecialGround = true;
                            }
                            else if (ld.GroundList.SpecialGroundData[k].GroundType == GeneralClass.GroundType.Enemy.ToString())
                            {
                                GroundClips[i, j] = (GameObject)Instantiate(GroundEnemy, GroundAnchorPos[i] + Vector3.right * 0.9f * j, Quaternion.identity);
                                GroundClips[i, j].GetComponent<GroundClipController>().HasEnemy = true;
                                IsSpecialGround = true;
                            }
                        }
                    }
                }
                // A cell with no entry, or whose entry names a type not handled above, gets the
                // normal ground prefab.
                if (!IsSpecialGround)
                {
                    GroundClips[i, j] = (GameObject)Instantiate(GroundPrefab, GroundAnchorPos[i] + Vector3.right * 0.9f * j, Quaternion.identity);
                }
                // Parenting ties each tile's transform to its row object in RowManager.
                GroundClips[i, j].transform.parent = RowManager[i].transform;
                GroundClipController gcc = GroundClips[i, j].GetComponent<GroundClipController>();
                // Row and Col on the clip are 1-based: cell [0, 0] reports Row 1, Col 1.
                gcc.Row = i + 1;
                gcc.Col = j + 1;

                gcc.tag = "GroundRow_" + (i + 1);
                GroundClips[i, j].tag = gcc._tag;
                // The tenth column (index 9) is flagged as the tool column; PlaceOnGround refuses
                // column 10 and never enables input on it.
                if (j == 9)
                {
                    gcc.ToolClip = true;
                }
                GroundClips[i, j].tag = "Ground";
                // GroundRow is the array the rest of this class and PlaceOnGround index into, so
                // it must be filled before they run.
                RowManager[i].GetComponent<GroundRowController>().GroundRow[j] = GroundClips[i, j];
            }
        }

        // Input components start disabled on all 50 tiles; PlaceOnGround.EnableGroundClipFinger
        // switches them on for the first nine columns.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                GameObject clip = RowManager[i].GetComponent<GroundRowController>().GroundRow[j];
                clip.GetComponent<FingerHoverDetector>().enabled = false;
                clip.GetComponent<TapRecognizer>().enabled = false;
                clip.GetComponent<FingerUpDetector>().enabled = false;
                clip.GetComponent<ScreenRaycaster>().enabled = false;
            }
        }
    }

    void Update()
    {
        // For the first second after Start nothing is scanned and HasEnemy is not refreshed.
        if (Time.time - StartTime < 1.0f)
        {
            return;
        }

        bool inClip = false;
        // The scan runs once per FingerDragging change, and only while no drag is in progress. It
        // checks the first nine columns only, skipping the tool column.
        if (!RunOnce && !FingerDragging)
        {
            for (int i = 0; i < 5; i++)
            {
                GameObject[] objList = RowManager[i].GetComponent<GroundRowController>().GroundRow;
                for (int j = 0; j < 9; j++)
                {
                    if (objList[j].GetComponent<GroundClipController>().HoverFlag)
                    {
                        inClip = true;
                        break;
                    }
                }
                if (inClip)
                {
                    break;
                }
            }
            // With no hovered tile, every tile is darkened and its HoverFlag cleared.
            if (!inClip)
            {
                SetDarkColor();
            }
            // The scan's result is copied to the field here.
            _FingerInClip = inClip;
            RunOnce = true;
        }

        // Refreshed every frame after the start delay; true as soon as any of the five rows
        // reports an enemy.
        HasEnemy = TestEnemy();
    }

    bool TestEnemy()
    {
        for (int i = 0; i < 5; i++)
        {
            if (RowManager[i].GetComponent<GroundRowController>().HasEnemy)
            {
                return true;
            }
        }
        return false;
    }

    public void SetLightColor()
    {
        //如果手指刚开始拖动，备份当前行和列
        if (FingerDragging && !OrgFingerDragging)
        {
            OrgRow = CurRow;
            OrgCol = CurCol;
        }

        // Every tile is darkened first so that only the cross lit below stays lit; unlike
        // SetDarkColor, this leaves HoverFlag untouched.
        for (int i = 0; i < 5; i++)
        {
            GameObject[] ObjList = RowManager[i].GetComponent<GroundRowController>().GroundRow;
            for (int j = 0; j < 10; j++)
            {
                ObjList[j].GetComponent<GroundClipController>().SetDarkColor();
            }
        }

        if (FingerDragging)
        {
            //让当前行点亮
            if (CurRow > 0)
            {
                // CurRow is 1-based; the row is lit only when its GroundRow holds exactly ten
                // tiles.
                GameObject[] row = RowManager[CurRow - 1].GetComponent<GroundRowController>().GroundRow;
                if (row != null && row.Length == 10)
                    for (int i = 0; i < row.Length; i++)
                    {
                        row[i].GetComponent<GroundClipController>().SetLightColor();
                    }
            }

            //让踩到的列5行点亮
            GameObject[] col = GetCurColClips(CurCol);
            // Example: CurRow 2 and CurCol 4 light all ten tiles of row index 1 plus index 3 of
            // every row, a cross of 14 tiles. CurCol 0 yields null and no column is lit.
            if (col != null)
                for (int i = 0; i < 5; i++)
                {
                    col[i].GetComponent<GroundClipController>().SetLightColor();
                }
        }
    }

    /// <summary>
    /// Darkens all 50 tiles and clears their HoverFlag, resetting the hover state that Update and
    /// FingerInClip scan.
    /// </summary>
    public void SetDarkColor()
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject[] ObjList = RowManager[i].GetComponent<GroundRowController>().GroundRow;
            for (int j = 0; j < 10; j++)
            {
                ObjList[j].GetComponent<GroundClipController>().SetDarkColor();
                ObjList[j].GetComponent<GroundClipController>().HoverFlag = false;
            }
        }
    }

    /// <summary>
    /// col is 1-based and valid from 1 to 10; 0 means no column and returns null. Otherwise returns
    /// the tile at that column from each of the five rows, top row first.
    /// </summary>
    public GameObject[] GetCurColClips(int col)
    {
        GameObject[] clips = new GameObject[5];
        if (col != 0)
        {
            for (int i = 0; i < 5; i++)
            {
                clips[i] = RowManager[i].GetComponent<GroundRowController>().GroundRow[col - 1];
            }
        }
        else
        {
            return null;
        }
        return clips;
    }
    /// <summary>
    /// Returns true when the tile at CurRow, CurCol already holds a PlantObj; both must be at least
    /// 1 or the index goes out of range.
    /// </summary>
    public bool ClipCanPlace()
    {
        return RowManager[CurRow - 1].GetComponent<GroundRowController>().GroundRow[CurCol - 1].GetComponent<GroundClipController>().PlantObj != null;
    }

    /// <summary>
    /// Same scan as in Update over the first nine columns, but on demand and without darkening; the
    /// result is stored in _FingerInClip as well as returned.
    /// </summary>
    public bool FingerInClip()
    {
        bool inClip = false;
        for (int i = 0; i < 5; i++)
        {
            GameObject[] objList = RowManager[i].GetComponent<GroundRowController>().GroundRow;
            for (int j = 0; j < 9; j++)
            {
                if (objList[j].GetComponent<GroundClipController>().HoverFlag)
                {
                    inClip = true;
                    break;
                }
            }
            if (inClip)
            {
                break;
            }
        }
        _FingerInClip = inClip;
        return _FingerInClip;
    }
}
