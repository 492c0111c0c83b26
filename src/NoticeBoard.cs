/*
 * Notice panel that registers with its manager on wake and hides itself. SetNoticeBoard rebuilds
 * its scroll list from the manager's notice list.
 */
using UnityEngine;

public class NoticeBoard : MonoBehaviour
{
    public tk2dUIScrollableArea m_NoticeArea;

    public tk2dUILayout m_BaseTextItem;

    // Use this for initialization
    void Awake()
    {
        NoticeManager.getInstance().m_board = this;
        gameObject.SetActive(false);
    }
    
    void Start()
    {
    }

    void Update()
    {
    }

    public void SetNoticeBoard()
    {
        // Items are copied to an array first, so removing layouts does not change the collection
        // being looped over.
        foreach (tk2dUILayoutItem item in m_NoticeArea.ContentLayoutContainer.layoutItems.ToArray())
        {
            m_NoticeArea.ContentLayoutContainer.RemoveLayout(item.layout);
        }
        m_NoticeArea.ContentLength = m_NoticeArea.MeasureContentLength();

        foreach (NoticeData item in NoticeManager.getInstance().m_NoticeList)
        {
            // The template itself is filled with each notice's text and then cloned, so afterwards
            // the template holds the last notice's text.
            m_BaseTextItem.transform.FindChild("title").GetComponent<tk2dTextMesh>().text = item.m_title;
            m_BaseTextItem.transform.FindChild("content").GetComponent<tk2dTextMesh>().text = item.m_content;
        
            tk2dUILayout noticeLayout = Instantiate(m_BaseTextItem) as tk2dUILayout;
     
            m_NoticeArea.ContentLayoutContainer.AddLayoutAtIndex(
                noticeLayout,//视图
                tk2dUILayoutItem.FixedSizeLayoutItem(),//适配
                m_NoticeArea.ContentLayoutContainer.ItemCount);//相对位置
        }
        m_NoticeArea.ContentLength = m_NoticeArea.MeasureContentLength();//滑动区域计算
    }
}
