/*
 * A dung-ball enemy that waits a moment after spawning, walks left along its row, and destroys
 * itself once it starts eating a plant after dealing one hit of Force. Each physics tick reads the
 * shared GameData flags: pause stops everything, and freeze, poisoning and boom affect it
 * globally. The tick runs Init, InitExt and the state switch in Action. Trigger contacts then pick
 * a state: slowed, damaged, poisoned, or EAT with the touched plant stored in PlantCollider.
 */
using UnityEngine;

public class E_DungBall_Controller : EnemyBase
{
    /// <summary>
    /// Set by the first InitExt call so the shadow setup runs only once per instance.
    /// </summary>
    public bool HasInitExt;
    private void Start()
    {
        StartTime = Time.time;
    }
    private void FixedUpdate()
    {
        if (GameData._PlayerPause) return;
        // Nothing starts until a little over 0.01 s after Start. From then on Init, InitExt and
        // Action run on every fixed tick.
        if (Time.time - StartTime > 0.01f)
        {
            Init();
            InitExt();
            Action();
            // Movement is per fixed tick, not per second: with MoveSpeed 0.01 the ball moves 0.01
            // units left each physics step while in WALK.
            if (Enemy_State == ENEMY_STATE.WALK) gameObject.transform.position += Vector3.left * MoveSpeed;
        }
        // ChangeToDead is polled on every tick once 0.3 s have passed since Start.
        if (Time.time - StartTime > 0.3f)
        {
            ChangeToDead();
        }

        // The global freeze only overrides the state when it is not already FREEZE, so the state
        // is not reassigned on every tick.
        if (GameData.AllFreezeFlag && Enemy_State != ENEMY_STATE.FREEZE)
        {
            Enemy_State = ENEMY_STATE.FREEZE;
        }
        // IsPoisoning latches the global poison so POISONING is forced only once. Later state
        // changes are not overridden again while the flag stays set.
        if (GameData.AllPoisoningFlag && !IsPoisoning)
        {
            IsPoisoning = true;
            Enemy_State = ENEMY_STATE.POISONING;
        }
        // The boom flag deals 9999 damage on every tick it stays set, as long as a health
        // component is present.
        if (GameData.AllBoomFlag && health != null)
        {
            health.DoDamage(9999);
        }
        // A FREEZE status on the sprite info is taken once and reset to IDLE, so it forces the
        // FREEZE state a single time.
        if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.FREEZE)
        {
            // 冻结演示
            Enemy_State = ENEMY_STATE.FREEZE;
            gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.IDLE;
        }
        // Action runs a second time per tick, after the global flags, so a FREEZE or POISONING set
        // above takes effect in the same tick.
        // Not before the wait above: in the initial state Action would run Init early.
        if (HasInit) Action();
    }
    /// <summary>
    /// Halves the shadow sprite in x and y and makes it half transparent, guarded so it happens
    /// once.
    /// </summary>
    private void InitExt()
    {
        if (!HasInitExt)
        {
            HasInitExt = true;
            // 双镜阴影
            shadow.GetComponent<tk2dSprite>().scale = new Vector3(0.5f, 0.5f, 1);
            shadow.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
        }
    }
    /// <summary>
    /// The ball attacks only once. On the tick StatusChange is set it deals its full Force to the
    /// plant's Health and destroys itself, so there is no repeated eat timer as in the beetle.
    /// </summary>
    public void Eat()
    {
        if (StatusChange)
        {
            StatusChange = false;
            // If no plant was latched, StatusChange is still cleared, so a later plant contact
            // will not cause damage until the flag is set again.
            if (null != PlantCollider)
            {
                PlantCollider.GetComponent<Health>().DoDamage(Force);
                Destroy(gameObject);
            }
        }
    }
    /// <summary>
    /// Dispatches one tick of behaviour from Enemy_State. It does nothing once the level is won or
    /// lost.
    /// </summary>
    private void Action()
    {
        if (GameData._Win || GameData._Lost) return;
        // In show (idle) mode the real state is ignored and only Idle runs.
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
            // Unlike the other enemy controllers, IDLE does nothing here and does not call Idle.
            case ENEMY_STATE.IDLE:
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
            case ENEMY_STATE.DESTROY:
                Destroy(gameObject);
                break;
            case ENEMY_STATE.POISONING:
                Poisoning();
                break;
            default:
                break;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // The poisoning flag is set before the ChangeToDead check, so a poisoning contact is
        // recorded even when that check ends the handling.
        if (other.gameObject.layer == 11 &&
            other != null &&
            other.gameObject != null &&
            other.gameObject.tag == "Poisoning")
        {
            IsPoisoning = true;
        }

        // A true result from ChangeToDead ends all further trigger handling for this contact.
        if (ChangeToDead()) return;
        // 射击
        if (other.gameObject.tag == "Attack") return;
        // 花穷不会受到“给冻恶肘” &&  Slow_Gravity
        if (other != null && other.gameObject.layer == 10 &&
            other.gameObject.GetComponent<SpriteInfo>().PlantType == "Freeze")
        {
            return;
        }
        // NoEnemy
        if (other != null && other.gameObject.layer == 10 &&
            other.gameObject.GetComponent<SpriteInfo>().PlantType == "NoEnemy")
        {
            return;
        }
        // freeze
        if (other != null && other.gameObject != null && other.gameObject.layer == 11)
        {
            if (other.gameObject.tag == "Slow")
            {
                // A weapon with Row 0 matches every row. Otherwise it must share this enemy's Row.
                if (other.gameObject.GetComponent<WeaponInfo>().Row == Row
                    || other.GetComponent<WeaponInfo>().Row == 0)
                {
                    Slow();
                }
            }
            else
            {
                if (other.gameObject.tag == "Slow_Gravity")
                {
                    // Gravity slows use WeaponBase.Target here and count only when they target
                    // this very object.
                    WeaponBase tempWeaponBase = other.gameObject.GetComponent<WeaponBase>();
                    if (tempWeaponBase != null && tempWeaponBase.Target != null && tempWeaponBase.Target.gameObject == gameObject)
                    {
                        Slow();
                    }
                }
                else
                {
                    if (other != null && other.gameObject != null)
                    {
                        // Damage comes from a NormalWeapon in the same row or row 0, or from a
                        // UseGravityWeapon whose Target is this object and whose row also matches.
                        if ((other.gameObject.tag == "NormalWeapon" &&
                            (other.gameObject.GetComponent<WeaponInfo>().Row == Row
                            || other.GetComponent<WeaponInfo>().Row == 0)) ||
                           (other.gameObject.tag == "UseGravityWeapon" &&
                            other.gameObject.GetComponent<WeaponBase>().Target != null &&
                           (other.gameObject.GetComponent<WeaponInfo>().Row == Row
                            || other.GetComponent<WeaponInfo>().Row == 0) &&
                            other.gameObject.GetComponent<WeaponBase>().Target.gameObject == gameObject))
                        {
                            Damage();
                        }
                        else if (other.gameObject.tag == "Poisoning")
                        {
                            // 中毒
                            IsPoisoning = true;
                            Enemy_State = ENEMY_STATE.POISONING;
                        }
                    }
                }
            }
        }
        // Only the first same-row layer 9 or 10 contact is latched. Later plant contacts are
        // ignored while PlantCollider is set.
        if (PlantCollider == null)
        {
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
