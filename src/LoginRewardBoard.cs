/*
 * Holds the daily login reward panel: Awake registers it with LoginRewardManager and hides it.
 * Init refreshes each item from the matching LoginRewardInformation entry, and SetIntroduce sets
 * the description text.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginRewardBoard : MonoBehaviour
{

    public List<LoginRewardItem> m_LoginRewardItemList;
    public tk2dTextMesh m_introduceLabel;
    public GameObject m_GeteD;
    // Use this for initialization
    void Awake()
    {
        LoginRewardManager.getInstance().m_board = this;
        this.gameObject.SetActive(false);
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Init(bool isGeted)
    {
        for (int i = 0; i < m_LoginRewardItemList.Count; i++)
        {
            // Item i reads entry i, so the data list needs at least as many entries as there are
            // items.
            m_LoginRewardItemList[i].ReFresh(LoginRewardInformation.LoginRewardList[i],isGeted);
        }
    }

    public void SetIntroduce(string introduce)
    {
        m_introduceLabel.text = introduce;
    }
}
