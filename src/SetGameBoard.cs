using UnityEngine;

public class SetGameBoard : MonoBehaviour {

    public tk2dUIScrollableArea m_AboutScrollableArea;
    public tk2dTextMesh m_AboutLabel;

    public tk2dUILayout m_BaseObj;

    public ClickBoxComponent m_MusieButton;
    public ClickBoxComponent m_SoundButton;
    public ClickBoxComponent m_LifeButton;
    public ClickBoxComponent m_EffectButton;

    public tk2dTextMesh m_UserId;

    void Awake()
    {
        SetGameManager.getInstance().m_board = this;

        this.gameObject.SetActive(false);
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void Init()
    {
        m_UserId.text = PlayerData.getInstance().m_Guid;

        m_MusieButton.Init();
        
        m_SoundButton.Init();

        m_LifeButton.Init();

        m_EffectButton.Init();

        // The About entry is only added while the container is empty, so reopening the board
        // doesn't stack copies.
        if (m_AboutScrollableArea.ContentLayoutContainer.ItemCount <= 0)
        {
            m_AboutLabel.text = UiProperties.GetDict("Copyright");
            tk2dUILayout aboutLayout = Instantiate(m_BaseObj) as tk2dUILayout;

            m_AboutScrollableArea.ContentLayoutContainer.AddLayoutAtIndex(aboutLayout, tk2dUILayoutItem.FixedSizeLayoutItem(), m_AboutScrollableArea.ContentLayoutContainer.ItemCount);
        }

        // Measuring the content each time keeps the scroll range in step with what the container
        // actually holds.
        m_AboutScrollableArea.ContentLength = m_AboutScrollableArea.MeasureContentLength();
    }
}
