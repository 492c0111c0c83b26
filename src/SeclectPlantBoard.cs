/*
 * Plant selection board. Awake registers it with SeclectPlantManager, and Start swaps in
 * MoveTools' SelectSprite as the halo and calls Init. Init clones the front and back item
 * templates into a grid of four columns, one pair per productor and fighter entry, and fills each
 * pair with data. It makes each back copy a non-interactive shadow of its front one, shows a fixed
 * default selection and destroys the templates. SetSeclectPlantData fills the detail panel and
 * moves the halo, and ContinueGuide resumes the guide after 3 seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using System;

public class SeclectPlantBoard : MonoBehaviour
{

    //宠物显示的文本框
    public tk2dTextMesh m_selectPlantName;

    //宠物显示的icon
    public tk2dSprite m_selectPlantIcon;

    //宠物显示的文本
    public tk2dTextMesh m_selectPlantIntroduce;

    //前台的框框用来选择
    public GameObject m_baseFrontObj;

    //背后的粒子效果用来标注那个在上面 
    public GameObject m_baseBackObj;

    //选中宠物的光环
    public tk2dSprite m_selectHalo;

    /// <summary>
    /// Front and back clones are kept index-aligned: entry t of each list belongs to the same grid
    /// slot.
    /// </summary>
    public List<GameObject> m_itemObjList;

    public List<GameObject> m_itemBackObjList;

    public GameObject m_FrontParentObj;

    public GameObject m_BackParentObj;

    public GameObject m_BeginButton;

	void Awake()
	{
		SeclectPlantManager.getInstance().m_board = this;
	}

    void Start()
    {
        // Fresh lists replace whatever the inspector assigned before Init fills them.
        m_itemObjList = new List<GameObject>();
        m_itemBackObjList = new List<GameObject>();
        m_selectHalo.gameObject.SetActive(false);
        m_selectPlantName.gameObject.SetActive(false);
        m_selectPlantIcon.gameObject.SetActive(false);
        m_selectPlantIntroduce.gameObject.SetActive(false);
        // The halo hidden above is then replaced by the MoveTools select sprite, which Init hides
        // again.
        m_selectHalo = GameObject.Find("UIClient/moveTools").GetComponent<MoveTools>().SelectSprite;
        Init();

    }


    public void Init()
    {
       m_selectHalo.gameObject.SetActive(false);
       m_selectPlantName.gameObject.SetActive(false);
       m_selectPlantIcon.gameObject.SetActive(false);
       m_selectPlantIntroduce.gameObject.SetActive(false);
        // 清空之前存下来的物体
        m_itemObjList.Clear();
        m_itemBackObjList.Clear();

        // Rows of 4: fullRows full rows plus leftover slots. Example: 10 entries give 2 full rows
        // and 2 slots in a third row.
        int itemCount = GlobalData.gProductorData.Count + GlobalData.gFighterData.Count;
        int rowSize = 4;     
        int fullRows = itemCount / rowSize;
        int leftover = itemCount % rowSize;

        // columnStep (1.54) is the column step along x and rowStep (0.8) is the row step along y.
        float rowStep = 0.8f;
        float columnStep = 1.54f;

        // i is declared outside the loops so that the leftover row below uses i == fullRows as its
        // row index.
        int i,j;

        for(i=0;i<fullRows;i++)
        {
            
            for(j=0;j<rowSize;j++)
            {
                // 克隆一个
                GameObject frontObj = Instantiate(m_baseFrontObj) as GameObject;
                // 作为背景UI的子节点
                frontObj.transform.parent = m_FrontParentObj.transform;
                // 定义坐标
                Vector3 Position = new Vector3
                    (m_baseFrontObj.transform.localPosition.x + columnStep * j, m_baseFrontObj.transform.localPosition.y - rowStep * i, m_baseFrontObj.transform.localPosition.z);
                // 设置坐标
                frontObj.transform.localPosition = Position;


                ////克隆背景
                GameObject backObj = Instantiate(m_baseBackObj) as GameObject;
                ////作为背景UI的子节点
                backObj.transform.parent = m_BackParentObj.transform;
                ////设置背景坐标
                backObj.transform.localPosition = Position;
                ////放入队列
                m_itemBackObjList.Add(backObj);
                m_itemObjList.Add(frontObj);
            }
        }

        // Leftover slots fill the next row from the left. With 10 entries, slots 8 and 9 sit in
        // row 2 at base y minus 1.6, and at base x plus 0 and plus 1.54.
        for (int t = 0; t < leftover; t++)
        {
            // 克隆一个
            GameObject frontObj = Instantiate(m_baseFrontObj) as GameObject;
            // 作为背景UI的子节点
            frontObj.transform.parent = m_FrontParentObj.transform;
            // 定义坐标
            Vector3 Position = new Vector3
                (m_baseFrontObj.transform.localPosition.x + columnStep * t, m_baseFrontObj.transform.localPosition.y - rowStep * i, m_baseFrontObj.transform.localPosition.z);
            ////克隆背景
            GameObject backObj = Instantiate(m_baseBackObj) as GameObject;
            ////作为背景UI的子节点
            backObj.transform.parent = m_BackParentObj.transform;
            ////设置背景坐标
            backObj.transform.localPosition = Position;
            ////设置坐标
            frontObj.transform.localPosition = Position;
            ////放入队列

           m_itemBackObjList.Add(backObj);
            m_itemObjList.Add(frontObj);
        }

        ///******************读表格，创建icon*********************/
        for (int t = 0; t < m_itemObjList.Count; t++)
        {
            // Slot 0 takes productor 0, the last slot takes productor 1, and each slot between
            // takes fighter t + 1 - productorCount. This lines up only when there are exactly two
            // productors: with 2 productors and 8 fighters, slot 1 gets fighter 0 and slot 8 gets
            // fighter 7.
            if(t == 0)
            {
                GlobalData.ProductorData productor = GlobalData.gProductorData[t];
                m_itemObjList[t].GetComponent<SeclectPlantItem>().ReFresh(productor);
                m_itemBackObjList[t].GetComponent<SeclectPlantItem>().ReFresh(productor);
            }else if(t != (m_itemObjList.Count-1))
            {
                GlobalData.FighterData fighter = GlobalData.gFighterData[t + 1 - GlobalData.gProductorData.Count];
                m_itemObjList[t].GetComponent<SeclectPlantItem>().ReFresh(fighter);
                m_itemBackObjList[t].GetComponent<SeclectPlantItem>().ReFresh(fighter);
            }
            else
            {
                GlobalData.ProductorData productor = GlobalData.gProductorData[1];
                m_itemObjList[t].GetComponent<SeclectPlantItem>().ReFresh(productor);
                m_itemBackObjList[t].GetComponent<SeclectPlantItem>().ReFresh(productor);
            }
            // Each front item is linked to the back clone of the same slot.
            m_itemObjList[t].GetComponent<SeclectPlantItem>().m_myShadow = m_itemBackObjList[t];
            m_itemBackObjList[t].GetComponent<SeclectPlantItem>().m_isBackGround = true;
            // The flag is set before SetBackGroud so the item is already marked as background when
            // that runs.
            m_itemBackObjList[t].GetComponent<SeclectPlantItem>().SetBackGroud();
            
            // 关闭所有监听
            m_itemBackObjList[t].GetComponent<tk2dUIItem>().enabled = false;
            
            // 关闭box组件
            m_itemBackObjList[t].GetComponent<BoxCollider>().enabled = false;
            
            // 关闭按下
            m_itemBackObjList[t].GetComponent<tk2dUISoundItem>().enabled = false;
        }
        
        // The default detail shows fixed text, the icn_Productor sprite and a hard-coded halo
        // position rather than data from slot 0.
        SetSeclectPlantData("魔水茶壶", "icn_Productor", "我不是普通的茶壶。哪不普通？我会喷出魔水。魔水是干嘛的？没有魔水你啥也做不了。", new Vector3(-2.33f, 0.75f, 0f));


        // 释放背景资源
        Destroy(m_baseBackObj);
        // The templates are destroyed after cloning, so Init can build the grid only once per
        // board.
        Destroy(m_baseFrontObj);
                   
    }

    
	// Update is called once per frame
	void Update ()
	{
	}

    /////设置选中之后的宠物信息
    public void SetSeclectPlantData(string iconName, string spriteName, string introduce, Vector3 pos)
    {
        // Shows the detail widgets and the halo. The sprite name loses its icn_ prefix, so
        // icn_Productor shows the Productor sprite.
        m_selectPlantName.gameObject.SetActive(true);
        m_selectPlantIcon.gameObject.SetActive(true);
        m_selectPlantIntroduce.gameObject.SetActive(true);
        m_selectHalo.gameObject.SetActive(true);
        string detailSprite = spriteName.Replace("icn_", string.Empty);
        //设置名字
        m_selectPlantName.text = iconName;   

        //设置icon
        m_selectPlantIcon.SetSprite(detailSprite);

        //设置介绍
        m_selectPlantIntroduce.text = introduce;    

        //挂到冒光的UI下面
        m_selectHalo.transform.parent
          = GameObject.Find("SeclectPlantBoard/Anchor (MiddleCenter)/Contect").transform;

        // pos is applied after the halo is reparented under Contect, so it is a position in that
        // object's local space.
        m_selectHalo.gameObject.transform.localPosition = pos;
    }
    
    


    /// <summary>
    /// Waits 3 seconds, via Invoke by method name, before resuming the guide.
    /// </summary>
    public void ContinueGuide()
    {
        Invoke("_ContinueGuide", 3.0f);
    }

    void _ContinueGuide()
    {
        GuideManger.getInstance().ContinueGuide();
    }
}
