/*
 * Holds a lamp sprite and its background, both found by child name. The lamp starts fully
 * transparent on wake, and OpenLamp tints it white to show it lit.
 */
using UnityEngine;

public class MapLampItem : MonoBehaviour
{
    MadLevelManager.MadSprite _Lampspr;
    MadLevelManager.MadSprite _Lampsprbg;
    
    void Awake()
    {
        _Lampspr = transform.FindChild("lampspr").GetComponent<MadLevelManager.MadSprite>();
        _Lampsprbg = transform.FindChild("lampsprbg").GetComponent<MadLevelManager.MadSprite>();
        _Lampspr.tint = Color.clear;
    }
    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    public void OpenLamp()
    {
        _Lampspr.tint = Color.white;
    }
}
