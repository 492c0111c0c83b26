/*
 * Lazily created singleton that works on the left card-slot board registered by F_LeftBoard.Awake.
 * Show activates the board and rebuilds its slots, while AddGameObj and DeleteGameObj move cards
 * in and out of slots so that occupied slots stay packed at the front, with the motion queued on
 * the board's MoveTools. The Guide methods drive tutorial steps: they press a given slot's icon,
 * place plants at fixed cells and advance PlayerData.m_GuideID.
 */
using System.Collections.Generic;
using UnityEngine;

public class F_LeftManager
{
    static F_LeftManager m_manager;
    public F_LeftBoard m_board;
    public List<GameObject> m_selectGameobjlist;
    /// <summary>
    /// Number of slots built by the last F_LeftBoard.Init, taken from the player's card-slot
    /// strength value.
    /// </summary>
    public int m_SlotNum;
    public F_LeftManager()
    {

    }

    public static F_LeftManager getInstance()
    {
        if (m_manager == null)
        {
            m_manager = new F_LeftManager();
        }
        return m_manager;
    }



    public void Show(bool show)
    {
        if (m_board == null)
        {
            return;
        }
        if (show)
        {
            m_board.gameObject.SetActive(true);
            // Init runs after activation on every show, so the slot row is rebuilt from the
            // current strength value each time.
            m_board.Init();
        }
        else
        {
            m_board.gameObject.SetActive(false);
        }
    }

    //-----------------Add Gameobj----
    public bool AddGameObj(GameObject card)
    {
        // First fit: the card goes into the lowest-index slot that has no child named
        // Basefrontobj(Clone), which is how this class tells a filled slot from an empty one
        // everywhere.
        foreach (GameObject slot in m_board.m_LeftGameObjList)//遍历列表
        {
            if (slot.transform.FindChild("Basefrontobj(Clone)") == null)//就是没有animal
            {
                card.transform.parent = slot.transform;//先采用继承
                // The stored index is the slot's position in the list; DeleteGameObj rewrites it
                // when cards shift left.
                card.GetComponent<SeclectPlantItem>().index = m_board.m_LeftGameObjList.IndexOf(slot);//设定其自身的编号
                MoveObj move = new MoveObj(card, Vector3.zero);//构建一个ModeObj

                m_board.m_MoveTools.GetComponent<MoveTools>().AddMoveObj(move);//添加
                SeclectPlantManager.getInstance().SeclectChange(0);//标记一个全选
                return true;
            }
        }
        // Returns false when every slot already holds a card, or when there are no slots at all.
        return false;
    }
    //------------Delete Gameobj-----
    public void DeleteGameObj(GameObject card)
    {
        SeclectPlantManager.getInstance().SeclectChange(1);//取消标记
        // The card goes back to its own parent and shadow position first, which leaves its slot
        // empty for the pass below.
        card.transform.parent = card.GetComponent<SeclectPlantItem>().m_myParent.transform;
        card.transform.localPosition = card.GetComponent<SeclectPlantItem>().m_myShadow.transform.localPosition;//恢复原位置
        // Compaction pass: each empty slot takes the card from the next slot, and because
        // reparenting is immediate the gap moves right by one slot each step. Example with slots
        // A, B, C and A removed: i=0 pulls B, i=1 pulls C, i=2 is the last slot and is skipped,
        // leaving B, C, empty.
        for (int i = 0; i < m_board.m_LeftGameObjList.Count; ++i)
        {
            if (m_board.m_LeftGameObjList[i].transform.FindChild("Basefrontobj(Clone)") == null)//如果这个为空
            {
                // The last slot has no neighbour to pull from.
                if (i != m_board.m_LeftGameObjList.Count - 1)//防止越界
                {
                    Transform nextCard = m_board.m_LeftGameObjList[i + 1].transform.FindChild("Basefrontobj(Clone)");
                    if (nextCard == null)
                    {
                        // An empty next slot means no cards lie beyond it, so the pass stops.
                        break;
                    }
                    nextCard.parent = m_board.m_LeftGameObjList[i].transform;//继承
                    nextCard.GetComponent<SeclectPlantItem>().index = i;//替换其index
                    MoveObj move = new MoveObj(nextCard.gameObject, Vector3.zero);//构建一个Mmoveobj向目标点移动
                    m_board.m_MoveTools.GetComponent<MoveTools>().m_MoveObjList.Add(move);
                }
            }
        }
    }

    /// <summary>
    /// Tutorial step that presses the icon in the first slot as if the player had, then advances
    /// the guide and stores the target cell.
    /// </summary>
    public void GuideLeftSecelctOne(int willROW, int willCol)
    {
        //禁用所有的交互操作--》地面的操作RCol

        GameData._PlayerPause = true;
        m_board.m_LeftGameObjList[0].transform.FindChild("Basefrontobj(Clone)/moveIcon").GetComponent<MovePlantIcon>().DownFunc();
        // DownFunc disables the icon's collider when it accepts a press; it is turned back on here
        // so the icon can still be touched during the guide.
        m_board.m_LeftGameObjList[0].transform.FindChild("Basefrontobj(Clone)/moveIcon").GetComponent<MovePlantIcon>().GetComponent<BoxCollider>().enabled = true;
        PlayerData.getInstance().m_GuideID++;
        GuideManger.getInstance().ContinueGuide();
        // Row and Col are set after DownFunc because DownFunc clears both to 0.
        GameData.Row = willROW;
        GameData.Col = willCol;
        GameData._Trainning = true;

    }
    public void GuidLeftPutPlant(int row, int col)
    {

        GameObject sceneManager = GameObject.Find("SceneManager");
        // Placement uses the given row and col; the energy cost and cooldown are applied only when
        // it succeeds, while the guide id advances either way.
        if (sceneManager.GetComponent<PlaceOnGround>().PlacePlant(row, col))
        {
            //UI加载能量
            F_UpManager.getInstance().AddEnergy(-SeclectPlantManager.getInstance().m_CurrentSeclectObj.GetComponent<SeclectPlantItem>().m_data.m_Cost);
            SeclectPlantManager.getInstance().m_CurrentSeclectObj.GetComponent<SeclectPlantItem>().CalculateCD();
            SeclectPlantManager.getInstance().m_CurrentSeclectObj = null;
        }
        PlayerData.getInstance().m_GuideID++;
        GuideManger.getInstance().CloseAllGuide();
        // When the id reaches 6 here, the next panel is scheduled 8.5 s later;
        // GuideManger.CheckGuideSix can cancel that continuation through m_Jump.
        if (PlayerData.getInstance().m_GuideID == 6)
        {
            GuideManger.getInstance().m_board.waitContinueGuide(8.5f);
        }
    }
    //--控制左边的操作性
    public void ContrlBanOp(bool enable)
    {
        //如果要禁止或允许光标的操作性
        m_board.gameObject.GetComponent<BoxCollider>().enabled = enable;
    }
    public void GuideLeftSecelctTwo()
    {
        GameData._Trainning = true;
        // Same pattern as GuideLeftSecelctOne for the second slot with the fixed cell (2,2); slot
        // 1 must hold a card with a moveIcon child.
        m_board.m_LeftGameObjList[1].transform.FindChild("Basefrontobj(Clone)/moveIcon").GetComponent<MovePlantIcon>().DownFunc();
        m_board.m_LeftGameObjList[1].transform.FindChild("Basefrontobj(Clone)/moveIcon").GetComponent<MovePlantIcon>().GetComponent<BoxCollider>().enabled = true;
        PlayerData.getInstance().m_GuideID++;
        GameData.Row = 2;
        GameData.Col = 2;
        GuideManger.getInstance().ContinueGuide();
    }
    public void GuideLeftSecelctThree()
    {
        GameData._Trainning = true;
        // Same pattern for the third slot with the fixed cell (1,5); slot 2 must hold a card with
        // a moveIcon child.
        m_board.m_LeftGameObjList[2].transform.FindChild("Basefrontobj(Clone)/moveIcon").GetComponent<MovePlantIcon>().DownFunc();
        m_board.m_LeftGameObjList[2].transform.FindChild("Basefrontobj(Clone)/moveIcon").GetComponent<MovePlantIcon>().GetComponent<BoxCollider>().enabled = true;
        PlayerData.getInstance().m_GuideID++;
        GameData.Row = 1;
        GameData.Col = 5;
        GuideManger.getInstance().ContinueGuide();
    }
}
