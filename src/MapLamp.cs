/*
 * Collects the lamp items below it on wake and lights them either all at once or one at a time,
 * with a UiStyle.LampTime pause after each. After the last lamp it tells the parent level item to
 * open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapLamp : MonoBehaviour
{
    private MapLampItem[] _LampList;

    void Awake()
    {
        _LampList = gameObject.GetComponentsInChildren<MapLampItem>();
    }
    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    public void NormalOpenLamp()
    {
        foreach (MapLampItem item in _LampList)
        {
            item.OpenLamp();
        }
    }

    public IEnumerator CrossOpenLamp()
    {
        foreach (MapLampItem item in _LampList)
        {
            item.OpenLamp();
            yield return new WaitForSeconds(UiStyle.LampTime);
            Debug.Log("time time time!!!");
        }
        // The parent must carry a MapLevelItem; this runs only after the final wait.
        transform.parent.GetComponent<MapLevelItem>().OpenEffect();
    }

}
