/*
 * New-player card panel that registers with its manager on wake and hides itself. Init fills a
 * scrollable list with one cloned layout per configured reward item. The result board shows a
 * title and message after a redeem attempt.
 */
using System;
using UnityEngine;

public class NewPlayerBoard : MonoBehaviour
{
    public tk2dUILayout m_baseObj;
    public tk2dUIScrollableArea m_Area;
    public tk2dTextMesh m_InputLabel;

    public GameObject m_ResultBoard;
    public tk2dTextMesh m_Title;
    public tk2dTextMesh m_Tips;

    // Use this for initialization
    void Awake()
    {
        NewPlayerCardManager.getInstance().m_board = this;
        gameObject.SetActive(false);
    }
    
    void Start()
    {
    }

    void Update()
    {
    }

    public void Init()
    {
        // A non-empty container means Init already ran, so showing the panel again does not
        // duplicate rows.
        if (m_Area.ContentLayoutContainer.ItemCount > 0)
        {  //已经初始化界面则不用初始化了
            return;
        }

        foreach (NewPlayerCardItemData item in NewPlayerCardData.ItemList)
        {//实例化listpanel中的每个listitem
            tk2dUILayout itemLayout = Instantiate(m_baseObj) as tk2dUILayout;
            itemLayout.gameObject.GetComponent<NewPlayerItem>().ReFresh(item);
            m_Area.ContentLayoutContainer.AddLayoutAtIndex(
                                        itemLayout,//视图
                                        tk2dUILayoutItem.FixedSizeLayoutItem(),//适配
                                        m_Area.ContentLayoutContainer.ItemCount );//相对位置
        }
        // Content length is measured after all rows are added, so the scroll range covers every
        // row.
        m_Area.ContentLength = m_Area.MeasureContentLength();//滑动区域计算
    }

    public void ShowResultBoard(String Title, String Tips)
    {
        m_ResultBoard.SetActive(true);
        m_Title.text = Title;
        m_Tips.text = Tips;
    }
}
