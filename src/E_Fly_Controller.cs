/*
 * A flying enemy controller that walks left, eats same-row plants on a timer and reacts to
 * weapons. Ground-type plants and weapons cannot touch it. FixedUpdate waits 0.2 s before running
 * Init and the Action state switch. It moves the enemy, applies the bite timer, and applies the
 * global freeze, poison and boom flags. OnTriggerEnter filters each contact, then slows, damages
 * or poisons the enemy, or latches the plant it starts eating.
 */
using UnityEngine;

public class E_Fly_Controller : EnemyBase
{
    private void Start()
    {
        StartTime = Time.time;
    }
    private void FixedUpdate()
    {
        if (GameData._PlayerPause) return;
        // Init and Action begin only after just over 0.2 s, longer than the dung ball's 0.01 s
        // wait.
        if (Time.time - StartTime > 0.2f)
        {
            Init();
            Action();
            // Movement is per fixed tick: MoveSpeed units left per physics step while in WALK.
            if (Enemy_State == ENEMY_STATE.WALK) gameObject.transform.position += Vector3.left * MoveSpeed;
            if (Enemy_State == ENEMY_STATE.EAT)
            {
                // A bite of Force damage lands every EatSpeed seconds. EatStartTime is reset after
                // each bite so the interval repeats.
                if (Time.time - EatStartTime >= EatSpeed && null != PlantCollider)
                {
                    EatPlant = true;
                    PlantCollider.GetComponent<Damage>().DoDamage(Force);
                    SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Attack2);
                    EatStartTime = Time.time;
                }

                // Unity treats a destroyed plant as null, so its death sends the enemy back to
                // WALK.
                if (null == PlantCollider)
                {
                    EatPlant = false;
                    Debug.Log("walk again..................");
                    PlantCollider = null;
                    Enemy_State = ENEMY_STATE.WALK;
                }
            }
        }
        // ChangeToDead is polled on each tick only once 3.0 s have passed, later than the other
        // enemies' 0.3 s.
        if (Time.time - StartTime > 3.0f)
        {
            ChangeToDead();
        }
        // Global freeze is re-applied whenever the state is not FREEZE, so it holds for as long as
        // the flag stays set.
        if (GameData.AllFreezeFlag && Enemy_State != ENEMY_STATE.FREEZE)
        {
            Enemy_State = ENEMY_STATE.FREEZE;
        }
        // IsPoisoning makes the global poison force POISONING only once.
        if (GameData.AllPoisoningFlag && !IsPoisoning)
        {
            IsPoisoning = true;
            Enemy_State = ENEMY_STATE.POISONING;
        }
        if (GameData.AllBoomFlag && health != null)
        {
            health.DoDamage(9999);
        }

        // Not before the wait above: in the initial state Action would run Init early.
        if (HasInit) Action();
    }
    private void Action()
    {
        if (GameData._Win || GameData._Lost) return;
        if (gameObject.GetComponent<SpriteInfo>().ShowIdleMode)
        {
            Idle();
            return;
        }
        switch (Enemy_State)
        {
            case ENEMY_STATE.CREATE_INTO_SCENE:
                Init();
                break;
            case ENEMY_STATE.IDLE:
                Idle();
                break;
            case ENEMY_STATE.WALK:
                Walk();
                break;
            case ENEMY_STATE.EAT:
                Eat();
                break;
            case ENEMY_STATE.DIE01:
                Die01();
                break;
            case ENEMY_STATE.DIE02:
                Die02();
                break;
            case ENEMY_STATE.FREEZE:
                Freeze();
                break;
            case ENEMY_STATE.POISONING:
                Poisoning();
                break;
            case ENEMY_STATE.DESTROY:
                Destroy(gameObject);
                break;
            default:
                break;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // The poisoning flag is recorded before the ChangeToDead check can end the handling.
        if (other.gameObject.layer == 11 &&
            other != null &&
            other.gameObject != null &&
            other.gameObject.tag == "Poisoning")
        {
            IsPoisoning = true;
        }

        if (ChangeToDead()) return;
        // 射击
        if (other.gameObject.tag == "Attack") return;
        // 花穷不会受到“给冻恶肘” &&  Slow_Gravity
        if (other != null && other.gameObject.layer == 10 &&
            other.gameObject.GetComponent<SpriteInfo>().PlantType == "Freeze")
        {
            return;
        }
        // Plants of type Ground never interact with this enemy, not even through the eating latch
        // below.
        if (other != null && other.gameObject.layer == 10 &&
            other.gameObject.GetComponent<SpriteInfo>().PlantType == "Ground")
        {
            return;
        }
        // Any layer 11 contact has its WeaponInfo read here. Ground weapons are ignored entirely.
        if (other != null && other.gameObject.layer == 11 &&
            other.gameObject.GetComponent<WeaponInfo>().WeaponType == "Ground")
        {
            return;
        }
        // NoEnemy
        if (other != null && other.gameObject.layer == 10 &&
            other.gameObject.GetComponent<SpriteInfo>().PlantType == "NoEnemy")
        {
            return;
        }
        if (other != null && other.gameObject != null && other.gameObject.layer == 11)
        {
            // freeze
            if (other.gameObject.tag == "Slow")
            {
                // Row 0 weapons apply to every row. A slow returns at once, so the same contact
                // does not also damage.
                if (other.gameObject.GetComponent<WeaponInfo>().Row == Row
                    || other.GetComponent<WeaponInfo>().Row == 0)
                {
                    Slow();
                    return;
                }
            }

            // A gravity slow counts only when its WeaponInfo.Target is this enemy.
            if (other.gameObject.tag == "Slow_Gravity" && other.gameObject.GetComponent<WeaponInfo>() != null
                && other.gameObject.GetComponent<WeaponInfo>().Target != null
                && other.gameObject.GetComponent<WeaponInfo>().Target.gameObject == gameObject)
            {
                Slow();
            }
            else
            {
                if (other != null && other.gameObject != null)
                {
                    if (other.gameObject.tag == "NormalWeapon")
                    {
                        // A same-row or row 0 NormalWeapon deals Damage and ends handling, so it
                        // is never latched as food.
                        if (other.gameObject.GetComponent<WeaponInfo>().Row == Row
                            || other.GetComponent<WeaponInfo>().Row == 0)
                        {
                            Damage();
                            return;
                        }
                    }
                    
                    // Gravity weapons damage only their own target, with no row test. A poisoning
                    // weapon must match the row exactly, and row 0 does not count.
                    if (other.gameObject.tag == "UseGravityWeapon" &&
                        other.gameObject.GetComponent<WeaponInfo>().Target != null && 
                        other.gameObject.GetComponent<WeaponInfo>().Target.gameObject == gameObject)
                    {
                        Damage();
                    }
                    else if (other.gameObject.tag == "Poisoning" && other.gameObject.GetComponent<WeaponInfo>().Row == Row)
                    {
                        // 中毒
                        IsPoisoning = true;
                        Enemy_State = ENEMY_STATE.POISONING;
                    }

                }
            }
        }
        // The first same-row layer 9 or 10 contact becomes the eaten plant and starts the bite
        // timer. Others are ignored until it dies.
        if (PlantCollider == null)
        {
            // 9 花  10 植物
            if (other.gameObject.layer == 9 || other.gameObject.layer == 10)
            {
                // 后期需重新判断
                if (other.gameObject.GetComponent<SpriteInfo>().Row == Row)
                {
                    Enemy_State = ENEMY_STATE.EAT;
                    PlantCollider = other.gameObject;
                    EatStartTime = Time.time;
                }
            }
        }
    }
}
