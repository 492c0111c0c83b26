/*
 * Drives one cart. After a short delay it plays its put animation, then waits until an enemy in
 * its own lane touches it, and then rolls right, killing every enemy of that lane it meets. Past x
 * = 10 it clears its CartManager slot and destroys itself, and each destruction increments
 * GameData._LoseCart.
 */
using UnityEngine;

public class Cart_Controller : MonoBehaviour
{
    public int Row;
    public bool AttackFlag = false;
    public float MoveSpeed;

    public GameObject _CartManager;
    public bool RunOnce = false;
    public bool RunOnce1 = false;
    public float StartTime;

    public GameObject SoundManager;
    // Use this for initialization
    void Start()
    {
        MoveSpeed = GlobalData.gCartData[0].MoveSpeed;
        _CartManager = GameObject.Find("CartManager");
        StartTime = Time.time;
        SoundManager = GameObject.Find("SoundManager");
        
    }

    void FixedUpdate()
    {
        if(!RunOnce && Time.time - StartTime > 0.2f)
        {
            RunOnce = true;
            // Played once, 0.2 s after spawn.
            gameObject.animation.Play("Cleaner_put");
        }

        if (AttackFlag)
        {
            // Movement is scaled by the fixed time step, so MoveSpeed is in units per second.
            gameObject.transform.position += Vector3.right * MoveSpeed * Time.fixedDeltaTime;
            gameObject.animation.Play("Cleaner_attack");
            if(!RunOnce1)
            {
                RunOnce1 = true;
                SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Cleaner);
            }
        }

        if (gameObject.transform.position.x > 10)
        {
            // Row is 1-based, matching the slot layout in CartManager.
            CartManager.Carts[Row - 1] = null;
            Destroy(gameObject);
        }
    }

    void AfterPut()
    {
        gameObject.animation.Play("Cleaner_idle");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 12 && !AttackFlag)
        {
            if (other.gameObject.tag == "EnemyRow_" + Row)
            {
                AttackFlag = true;
            }
        }

        // Runs in the same call as the check above, so the enemy that triggers the cart also takes
        // the damage.
        if (other.gameObject.layer == 12 && AttackFlag)
        {
            if (other.gameObject.tag == "EnemyRow_" + Row)
            {
                other.gameObject.GetComponent<Health>().DoDamage(99999);
            }
        }
    }

    void OnDestroy()
    {
        GameData._LoseCart++;
    }
}
