/*
 * Detects enemies on a burger fighter's left and deals its left-hand hits through the
 * F_Burger_Controller on the parent object. A layer-12 collider whose SpriteInfo row matches the
 * parent's row sets FindedEnemyLeft unless the right side is already flagged, so the first side
 * found wins.
 */
using UnityEngine;

public class F_Buger_FindLeft : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	    
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 12 && other.gameObject.GetComponent<SpriteInfo>().Row == gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().Row)
        {
            if (!gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().FindedEnemyRight)
            {
                gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().FindedEnemyLeft = true;
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == 12 && other.gameObject.GetComponent<SpriteInfo>().Row == gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().Row)
        {
            if (!gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().FindedEnemyRight)
            {
                gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().FindedEnemyLeft = true;
            }

            // The parent's Fight resets this count to 0 when an attack starts. Only the stay
            // callback that brings it to 1 during a left attack deals Force, so several
            // overlapping enemies still take one hit per attack.
            gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().FightCountLeft++;

            if (gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().FightLeft && gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().FightCountLeft == 1)
            {
                other.gameObject.GetComponent<Health>().DoDamage(gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().Force);
                other.gameObject.GetComponent<SpriteInfo>().Damage(gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().Force);
            }
        }
    }
}
