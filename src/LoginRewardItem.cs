/*
 * Shows one day of the login reward calendar: its icon and tip come from its LoginRewardData, and
 * its m_Index decides whether it is marked as claimed, marked as today's reward, or left plain.
 * LoginRewardManager.GetLoginReward later grants the items whose current marker is active.
 */
using UnityEngine;

public class LoginRewardItem : MonoBehaviour
{
    public GameObject m_GetedObj;
    public GameObject m_CurrentGetObj;
    public tk2dTextMesh m_Rewardtips;
    private tk2dSprite m_RewardIcon;
    // Use this for initialization
    void Awake()
    {
        m_RewardIcon = this.transform.FindChild("RewardIcon").GetComponent<tk2dSprite>();
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public LoginRewardData m_data;
    public int m_Index;
    public void ReFresh(LoginRewardData data,bool isGeted)
    {
        m_data = data;
        // ReFresh can run before Awake, because _GetRewardIndexSuc calls Init while the board is
        // still inactive, so the icon is looked up here if it is missing.
        if (m_RewardIcon == null)
        {
            m_RewardIcon = this.transform.FindChild("RewardIcon").GetComponent<tk2dSprite>();
        }

        m_RewardIcon.SetSprite(m_data.IconName);
        m_Rewardtips.text = m_data.Tips;
        m_GetedObj.SetActive(false);
        m_CurrentGetObj.SetActive(false);
        //正常登陆
        if (!isGeted)
        {
            // Example with m_CorrectIndex 3: item 3 gets the current marker and sets the
            // introduction, items 0 to 2 are marked claimed, and later items stay plain.
            if (LoginRewardManager.getInstance().m_CorrectIndex == m_Index)
            {
                m_CurrentGetObj.SetActive(true);
                LoginRewardManager.getInstance().m_board.SetIntroduce(this.m_data.introduce);
            }
            else if (this.m_Index < LoginRewardManager.getInstance().m_CorrectIndex)
            {
                m_GetedObj.SetActive(true);
            }
           
        }
        else//点击完毕再次登陆时候
        {
            // Every item up to the stored index is marked claimed and sets the introduction in
            // turn, so the last such item in list order is the one left shown.
            if (this.m_Index <= PlayerData.getInstance().m_LoginRewardIndex)
            {
                this.m_GetedObj.SetActive(true);
                //领取了哪些
                LoginRewardManager.getInstance().m_board.SetIntroduce(this.m_data.introduce);
            }
        }
       
    }

}
