/*
 * Holds a row of up to three plant slots. ReminderBoard fills it from its rows of three, and it
 * hides any slot whose data is null.
 */
using UnityEngine;

public class ReminderPlantItem : MonoBehaviour {

    public ReminderPlant m_Plant1;
    public ReminderPlant m_Plant2;
    public ReminderPlant m_Plant3;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only plant2 and plant3 can be null as ReminderBoard builds rows. A slot hidden here is not
    /// reactivated by a later call that brings data.
    /// </summary>
    public void ReFresh(PlantHelpData plant1, PlantHelpData plant2, PlantHelpData plant3)
    {
        if(plant1 == null)
        {
            m_Plant1.gameObject.SetActive(false);
        }
        else
        {
            m_Plant1.ReFresh(plant1);
        }

        

        if (plant2 == null)
        {
            m_Plant2.gameObject.SetActive(false);
        }
        else
        {
            m_Plant2.ReFresh(plant2);
        }

        if (plant3 == null)
        {
            m_Plant3.gameObject.SetActive(false);
        }
        else
        {
            m_Plant3.ReFresh(plant3);
        }
    }
}
