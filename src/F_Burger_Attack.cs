/*
 * Deals the parent burger's crazy-mode hit. While a layer-12 collider stays inside and CrazyAttack
 * is set on the parent, it applies the parent's Force once and clears the flag, so each
 * SetCrazyAttack gives one hit.
 */
using UnityEngine;

public class F_Burger_Attack : MonoBehaviour {

	void Start () {

	}

	void Update () {
	    
	}

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == 12 && gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().CrazyAttack)
        {
            other.gameObject.GetComponent<Health>().DoDamage(gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().Force);
            other.gameObject.GetComponent<SpriteInfo>().Damage(gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().Force);
            gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().CrazyAttack = false;
        }
    }
}
