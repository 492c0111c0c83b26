/*
 * Places the currently selected productor or fighter on a ground tile and registers it with the
 * ground and plant managers. PlacePlant copies the selection's sprite type and id, which marks a
 * placement as pending, and consumes the GroundController's finger-up flag. It then calls DoPlace,
 * which uses either the given row and column or the GroundController's current ones. DoPlace
 * validates the cell, instantiates the prefab found by id in GlobalData, records it on the tile
 * and in the row's plant list, updates the GameData counters and turns tile input off. The
 * remaining two methods switch the tiles' input components on or off.
 */
using UnityEngine;

public class PlaceOnGround : MonoBehaviour
{
    private string ProductorPrefabPath = "Prefabs/Productors/";
    private string FighterPrefabPath = "Prefabs/Fighters/";
    private string PrefabName = string.Empty;

    /// <summary>
    /// True while a selection is pending placement; set by the ID setter and cleared by the ID
    /// getter or by DoPlace.
    /// </summary>
    public bool Placed;
    private int _ID;
    /// <summary>
    /// Reading ID has a side effect: the getter clears Placed. DoPlace's lookup loops read it on
    /// every comparison, and the reset after a placement writes _ID directly so Placed is not set
    /// again.
    /// </summary>
    public int ID
    {
        get
        {
            Placed = false;
            return _ID;
        }
        set
        {
            _ID = value;
            Placed = true;
        }
    }
    public bool PlaceNow;
    public SPRITE_INFO SpriteType;
    private GameObject _GroundManager;
    private GameObject _PlantManager;
    public GameObject PlantPrefab;
    public GameObject PlantObj;
    public int CurRow;
    public int CurCol;
    public bool PlacePlant()
    {
        //如果当前界面处于选择界面或者植物栏不够，不显示
        if (!UIManager.getInstance().CheckPlantCondition())
        {
            return false;
        }

        // The selection is recorded before the finger check, so Placed stays true when this method
        // returns false at the check below.
        SpriteType = SeclectPlantManager.getInstance().m_CurrentSeclectObj.GetComponent<SeclectPlantItem>().m_data.m_SpriteType;
        ID = SeclectPlantManager.getInstance().m_CurrentSeclectObj.GetComponent<SeclectPlantItem>().m_data.m_id;

        // Reading FingerUpInClip clears it, so one finger-up allows a single placement attempt.
        if (!_GroundManager.GetComponent<GroundController>().FingerUpInClip)
        {
            return false;
        }

        return DoPlace();
    }
    /// <summary>
    /// Same as PlacePlant, but places at the given 1-based row and column instead of the
    /// GroundController's current cell.
    /// </summary>
    public bool PlacePlant(int Row, int Col)
    {
        //如果当前界面处于选择界面或者植物栏不够，不显示
        if (!UIManager.getInstance().CheckPlantCondition())
        {
            return false;
        }
        SpriteType = SeclectPlantManager.getInstance().m_CurrentSeclectObj.GetComponent<SeclectPlantItem>().m_data.m_SpriteType;
        ID = SeclectPlantManager.getInstance().m_CurrentSeclectObj.GetComponent<SeclectPlantItem>().m_data.m_id;

        if (!_GroundManager.GetComponent<GroundController>().FingerUpInClip)
        {
            return false;
        }

        return DoPlace(Row, Col);
    }
    void Start()
    {
        // Both managers are located by object name; every placement and input toggle goes through
        // them.
        _GroundManager = GameObject.Find("GroundManager");
        _PlantManager = GameObject.Find("PlantManager");
    }

    void FixedUpdate()
    {

    }

    /// <summary>
    /// Takes the 1-based row and column from the GroundController and stores them in CurRow and
    /// CurCol before placing.
    /// </summary>
    public bool DoPlace()
    {
        CurRow = _GroundManager.GetComponent<GroundController>().CurRow;
        CurCol = _GroundManager.GetComponent<GroundController>().CurCol;
        return DoPlace(CurRow, CurCol);
    }

    public bool DoPlace(int Row, int Col)
    {
        //如果当前界面处于选择界面或者植物栏不够，不显示
        if (UIManager.getInstance().m_SeclectType != CURRENTSECLECT.CURRENTSECLECT_PLANT)
        {
            return false;
        }


        // Without a pending selection nothing is placed, but input is still switched off and true
        // is returned below.
        if (Placed)
        {
            Placed = false;
            // PlaceNow is true only for the duration of a placement; every exit path sets it back
            // to false.
            PlaceNow = true;


            if (SpriteType == SPRITE_INFO.Productor)
            {
                for (int i = 0; i < GlobalData.gProductorData.Count; i++)
                {
                    // The prefab is chosen by matching the pending id against the productor table;
                    // with no match, nothing is placed.
                    if (ID == GlobalData.gProductorData[i].ID)
                    {
                        PrefabName = GlobalData.gProductorData[i].PrefabName;

                        PlantPrefab = Resources.Load(ProductorPrefabPath + PrefabName, typeof(GameObject)) as GameObject;
                        CurRow = Row;
                        CurCol = Col;
                        // Rows outside 1 to 5 and columns 0 and 10 are rejected; column 10 is the
                        // tool column.
                        if (CurRow <= 0 || CurRow > 5)
                        {
                            PlaceNow = false;
                            return false;
                        }
                        if (CurCol == 10 || CurCol == 0)
                        {
                            PlaceNow = false;
                            return false;
                        }

                        // A tile that already holds a plant or an enemy, or is marked NoAcross,
                        // cannot take a new plant.
                        if ((_GroundManager != null && _GroundManager.GetComponent<GroundController>().RowManager[CurRow - 1].GetComponent<GroundRowController>().GroundRow[CurCol - 1].GetComponent<GroundClipController>().PlantObj != null)
                            || (_GroundManager != null && _GroundManager.GetComponent<GroundController>().RowManager[CurRow - 1].GetComponent<GroundRowController>().GroundRow[CurCol - 1].GetComponent<GroundClipController>().EnemyObj != null)
                            || (_GroundManager != null && _GroundManager.GetComponent<GroundController>().RowManager[CurRow - 1].GetComponent<GroundRowController>().GroundRow[CurCol - 1].GetComponent<GroundClipController>().NoAcross))
                        {
                            PlaceNow = false;
                            return false;
                        }

                        Vector3 clipPos = _GroundManager.GetComponent<GroundController>().RowManager[CurRow - 1].GetComponent<GroundRowController>().GroundRow[CurCol - 1].transform.position;
                        Vector3 rowPos = _PlantManager.GetComponent<PlantController>().RowManager[CurRow - 1].transform.position;
                        // The plant takes its x from the tile and its y from the matching row of
                        // the PlantController, at z 0.
                        float PosX = clipPos.x;
                        float PosY = rowPos.y;
                        float PosZ = 0;

                        PlantObj = (GameObject)Instantiate(PlantPrefab, new Vector3(PosX, PosY, PosZ), Quaternion.identity);

                        // Productors go on layer 9, fighters on layer 10.
                        PlantObj.layer = 9;
                        PlantObj.tag = "PlantRow_" + CurRow;
                        PlantObj.GetComponent<SpriteInfo>().Row = CurRow;
                        PlantObj.GetComponent<SpriteInfo>().Col = CurCol;
                        PlantObj.GetComponent<SpriteInfo>().SpriteType = SPRITE_INFO.Productor;
                        PlantObj.GetComponent<SpriteInfo>().ID = ID;

                        // GetRowZPos receives zero-based row and column indices.
                        PlantObj.GetComponent<SpriteInfo>().OrderInLayer = PlantZController.GetRowZPos(CurRow - 1, CurCol - 1);


                        _PlantManager.GetComponent<PlantController>().RowManager[CurRow - 1].GetComponent<PlantRowController>().PlantList.Add(PlantObj);

                        // Setting the tile's PlantObj makes the occupancy check above fail for
                        // this cell on later attempts.
                        _GroundManager.GetComponent<GroundController>().RowManager[CurRow - 1].GetComponent<GroundRowController>().GroundRow[CurCol - 1].GetComponent<GroundClipController>().PlantObj = PlantObj;


                        // 玩家关卡里埋了的植物加1
                        GameData._GamePlaceMarks++;
                        // _PlantPlaceCol keeps the leftmost column used so far, with 0 meaning
                        // none. Placing at column 6 then 3 gives 3, and a later 7 leaves it at 3;
                        // LineManager compares it with the blue line's column.
                        if (GameData._PlantPlaceCol > CurCol || GameData._PlantPlaceCol == 0)
                        {
                            GameData._PlantPlaceCol = CurCol;
                        }

                        // Clearing the id stops further matches in this loop, and setting
                        // SpriteType to Nothing keeps the fighter branch below from also running.
                        _ID = 0;
                        SpriteType = SPRITE_INFO.Nothing;
                    }
                }
            }
            if (SpriteType == SPRITE_INFO.Fighter)
            {
                for (int i = 0; i < GlobalData.gFighterData.Count; i++)
                {
                    if (ID == GlobalData.gFighterData[i].ID)
                    {

                        PrefabName = GlobalData.gFighterData[i].PrefabName;
                        PlantPrefab = Resources.Load(FighterPrefabPath + PrefabName, typeof(GameObject)) as GameObject;
                        CurRow = Row;
                        CurCol = Col;
                        if (CurRow <= 0 || CurRow > 5)
                        {
                            PlaceNow = false;
                            return false;
                        }
                        if (CurCol == 10 || CurCol == 0)
                        {
                            PlaceNow = false;
                            return false;
                        }
                        if ((_GroundManager != null && _GroundManager.GetComponent<GroundController>().RowManager[CurRow - 1].GetComponent<GroundRowController>().GroundRow[CurCol - 1].GetComponent<GroundClipController>().PlantObj != null)
                            || (_GroundManager != null && _GroundManager.GetComponent<GroundController>().RowManager[CurRow - 1].GetComponent<GroundRowController>().GroundRow[CurCol - 1].GetComponent<GroundClipController>().EnemyObj != null)
                            || (_GroundManager != null && _GroundManager.GetComponent<GroundController>().RowManager[CurRow - 1].GetComponent<GroundRowController>().GroundRow[CurCol - 1].GetComponent<GroundClipController>().NoAcross))
                        {
                            PlaceNow = false;
                            return false;
                        }

                        Vector3 clipPos = _GroundManager.GetComponent<GroundController>().RowManager[CurRow - 1].GetComponent<GroundRowController>().GroundRow[CurCol - 1].transform.position;
                        Vector3 rowPos = _PlantManager.GetComponent<PlantController>().RowManager[CurRow - 1].transform.position;
                        float PosX = clipPos.x;
                        float PosY = rowPos.y;
                        float PosZ = 0;

                        PlantObj = (GameObject)Instantiate(PlantPrefab, new Vector3(PosX, PosY, PosZ), Quaternion.identity);

                        PlantObj.layer = 10;
                        PlantObj.tag = "PlantRow_" + CurRow;
                        PlantObj.GetComponent<SpriteInfo>().Row = CurRow;
                        PlantObj.GetComponent<SpriteInfo>().Col = CurCol;
                        PlantObj.GetComponent<SpriteInfo>().SpriteType = SPRITE_INFO.Fighter;
                        PlantObj.GetComponent<SpriteInfo>().ID = ID;

                        // These three fighter ids use a sort order of 100 per row plus the column:
                        // row 3, column 4 gives 204.
                        if (ID == 14 || ID == 13 || ID == 19)
                        {
                            PlantObj.GetComponent<SpriteInfo>().OrderInLayer = (CurRow - 1) * 100 + CurCol;
                        }
                        else
                        {
                            PlantObj.GetComponent<SpriteInfo>().OrderInLayer = PlantZController.GetRowZPos(CurRow - 1, CurCol - 1);
                        }
                        _PlantManager.GetComponent<PlantController>().RowManager[CurRow - 1].GetComponent<PlantRowController>().PlantList.Add(PlantObj);

                        _GroundManager.GetComponent<GroundController>().RowManager[CurRow - 1].GetComponent<GroundRowController>().GroundRow[CurCol - 1].GetComponent<GroundClipController>().PlantObj = PlantObj;


                        _ID = 0;
                        SpriteType = SPRITE_INFO.Nothing;


                        // 玩家关卡里埋了的植物加1
                        GameData._GamePlaceMarks++;
                        if (GameData._PlantPlaceCol > CurCol || GameData._PlantPlaceCol == 0)
                        {
                            GameData._PlantPlaceCol = CurCol;
                        }
                    }
                }
            }
        }
        PlaceNow = false;

        // Input is disabled through the PlaceOnGround on the object named SceneManager, which need
        // not be this instance.
        GameObject.Find("SceneManager").GetComponent<PlaceOnGround>().DisableGroundClipFinger();

        return true;
    }

    /// <summary>
    /// Enables the four input components on columns 1 to 9 of every row, leaving the tool column
    /// off.
    /// </summary>
    public void EnableGroundClipFinger()
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                GameObject clip = _GroundManager.GetComponent<GroundController>().RowManager[i].GetComponent<GroundRowController>().GroundRow[j];
                clip.GetComponent<FingerHoverDetector>().enabled = true;
                clip.GetComponent<TapRecognizer>().enabled = true;
                clip.GetComponent<FingerUpDetector>().enabled = true;
                clip.GetComponent<ScreenRaycaster>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Disables the same components on all ten columns, the state GroundController.Start leaves
    /// them in.
    /// </summary>
    public void DisableGroundClipFinger()
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                GameObject clip = _GroundManager.GetComponent<GroundController>().RowManager[i].GetComponent<GroundRowController>().GroundRow[j];
                clip.GetComponent<FingerHoverDetector>().enabled = false;
                clip.GetComponent<TapRecognizer>().enabled = false;
                clip.GetComponent<FingerUpDetector>().enabled = false;
                clip.GetComponent<ScreenRaycaster>().enabled = false;
            }
        }
    }
}
