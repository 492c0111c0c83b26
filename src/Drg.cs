/*
 * Logs a fixed message whenever the object is enabled or disabled.
 */
using UnityEngine;

public class Drg : MonoBehaviour
{
	void Start ()
    {
	
	}

	void Update ()
    {
	
	}

    void OnEnable()
    {
        Debug.Log("111");
    }

    void OnDisable()
    {
        Debug.Log("222");
    }
}
