/*
 * Its Awake, Start and OnClick handlers have empty bodies.
 */
using UnityEngine;

public class SpeedButton : MonoBehaviour
{

    tk2dTextMesh _uiTextLabel;
    

	// Use this for initialization
    void Awake()
    {
       
    }
    void Start ()
    {
       
	}	
    void OnClick()
    {
      
    }
}
