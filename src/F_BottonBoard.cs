/*
 * Registers itself with F_BottonManager on Awake and otherwise does nothing.
 */
using UnityEngine;

public class F_BottonBoard : MonoBehaviour
{
	// Use this for initialization
    void Awake ()
    {
        F_BottonManager.getInstance().m_board = this;
        
	}
	
	void Start ()
    {
	
	}

    void Update ()
    {
	
	}
}
