using UnityEngine;

/// <summary>
/// Empty behaviour; the cart logic lives in Cart_Controller.
/// </summary>
public class Cart : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
	
    }
	
    // Update is called once per frame
    void Update ()
    {
	
    }
}
