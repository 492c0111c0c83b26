/*
 * On press, shows a tooltip above this reward item with text looked up by m_TipsKey in
 * UiProperties.UiPropertieDict, and hides it again on release. ReadyIntoLevelBoard.SetData sets
 * the key and the number label for each map.
 */
using UnityEngine;

public class ReadyIntoLevelItemButton : MonoBehaviour {

    public string m_TipsKey = string.Empty;
    public GameObject m_TipsObj;
    public tk2dTextMesh m_label;
    public tk2dTextMesh m_Numlabel;
	
    void Start()
    {

    }

    void Update()
    {
    }

    void OnDown()
    {
        // The tooltip takes this item's local position, raised by 0.91 units on y.
        m_TipsObj.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y +0.91f, transform.localPosition.z);
        // If the key is empty or not in the dictionary, a fixed fallback text is shown instead.
        if(UiProperties.UiPropertieDict.ContainsKey(m_TipsKey))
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
