/*
 * Tooltip for a reward slot: pressing moves m_TipsObj to 1.16 units above the slot's local
 * position and fills its label from UiProperties, using the key ResultBoard assigned, with a fixed
 * fallback text for unknown keys. OnRealse hides it.
 */
using UnityEngine;

public class ResultItemButton : MonoBehaviour
{
    public GameObject m_TipsObj;
    public tk2dTextMesh m_label;
    public string m_TipsKey = string.Empty;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    // 下面几个是可能涉及用的多个按钮，或者是流程上，按钮没有必
    // 要写多份，如果是针对性，需要分开
    void OnDown()
    {
        m_TipsObj.transform.localPosition = new Vector3(transform.localPosition.x,  transform.localPosition.y+1.16f,transform.localPosition.z);
        if (UiProperties.UiPropertieDict.ContainsKey(m_TipsKey))
        {
            m_label.text = UiProperties.UiPropertieDict[m_TipsKey];
        }
        else
        {
            m_label.text = "0.0b~";
        }
        m_TipsObj.SetActive(true);
    }

    void OnRealse()
    {
        m_TipsObj.SetActive(false);
    }
   
}
