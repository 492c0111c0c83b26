using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a level list that Init resets.
/// </summary>
public class MapSence : MonoBehaviour
{
    public List<GameObject> m_LevelList; //关卡Item

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init()
    {
        m_LevelList = new List<GameObject>();

    }

}
