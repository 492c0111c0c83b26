/*
 * Detects enemies on a burger fighter's right and deals its right-hand hits through the
 * F_Burger_Controller on the parent object. On entry, a layer-12 collider in the parent's row sets
 * FindedEnemyRight unless the left side is already flagged. During stay, the flag is set unless
 * the parent is fighting on the left.
 */
using UnityEngine;

public class F_Buger_FindRight : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 12 && other.gameObject.GetComponent<SpriteInfo>().Row == gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().Row)
        {
            if (!gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().FindedEnemyLeft)
            {
                gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().FindedEnemyRight = true;
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == 12 && other.gameObject.GetComponent<SpriteInfo>().Row == gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().Row)
        {
            if (!gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().FightLeft)
            {
                gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().FindedEnemyRight = true;
            }

            // The parent's Fight resets this to 0 at each attack start. Damage is applied only
            // when it reaches 1 during a right attack, which gives one hit per attack however many
            // enemies overlap.
            gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().FightCountRight++;

            if (gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().FightRight && gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().FightCountRight == 1)
            {
                other.gameObject.GetComponent<Health>().DoDamage(gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().Force);
                other.gameObject.GetComponent<SpriteInfo>().Damage(gameObject.transform.parent.gameObject.GetComponent<F_Burger_Controller>().Force);
            }
        }
    }
}
