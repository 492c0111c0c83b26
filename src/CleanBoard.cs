/*
 * Registers the board with CleanManager on Awake, then numbers each listed cleaner button and
 * hides every entry until it is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class CleanBoard : MonoBehaviour
{
    public List<GameObject> m_ClearList;

	// Use this for initialization
    void Awake ()
    {
        CleanManager.getInstance().m_board = this;

        for (int i = 0; i < m_ClearList.Count; i++)
        {
            // Numbers are one-based; CleanManager subtracts one before calling
            // SetCleanBgActiveByIndex here.
            m_ClearList[i].GetComponent<CleanButton>().m_Index = i + 1;
            m_ClearList[i].SetActive(false);
        }
	}
	
	void Start ()
    {
	
	}

    void Update ()
    {
	
	}

    public void SetCleanBgActiveByIndex(int index, bool active)
    {
        m_ClearList[index].SetActive(active);
    }
}
