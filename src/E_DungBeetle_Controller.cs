/*
 * A dung-beetle enemy that walks left, chews on the first same-row plant it touches, and every 12
 * s switches to an attack. The attack scatters ten DungBall enemies into its own row or a
 * neighbouring one. FixedUpdate drives the timers, the global GameData flags and the state switch
 * in Action. OnTriggerEnter sorts each contact into slow, damage, poisoning or eating. Attack
 * schedules DoAttack with Invoke, which reads ChildPrefab, so InitExt must have loaded the prefab
 * before the first attack fires.
 */
using UnityEngine;

public class E_DungBeetle_Controller : EnemyBase
{
    /// <summary>
    /// Time of the last attack, and the reference for the 12 s attack interval. Start sets it, so
    /// the first attack comes 12 s after spawn.
    /// </summary>
    public float StartAttackTime;
    /// <summary>
    /// The DungBall prefab loaded once by InitExt and instantiated by each DoAttack.
    /// </summary>
    public GameObject ChildPrefab;
    public bool HasInitExt;
    private void Start()
    {
        StartTime = Time.time;
        StartAttackTime = Time.time;
    }
    private void FixedUpdate()
    {
        if (GameData._PlayerPause) return;
        // Init, InitExt and Action start running on each tick after a wait of just over 0.01 s.
        if (Time.time - StartTime > 0.01f)
        {
            Init();
            InitExt();
            Action();
            if (Enemy_State == ENEMY_STATE.WALK) gameObject.transform.position += Vector3.left * MoveSpeed;
            // While eating, the plant takes Force damage once every EatSpeed seconds. With
            // EatSpeed 1.5 and a bite at t = 10, the next bite is at t = 11.5 or the first tick
            // after it.
            if (Enemy_State == ENEMY_STATE.EAT)
            {
                if (Time.time - EatStartTime >= EatSpeed && null != PlantCollider)
                {
                    EatPlant = true;
                    PlantCollider.GetComponent<Damage>().DoDamage(Force);
                    SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Attack2);
                    EatStartTime = Time.time;
                }

                // A destroyed plant compares equal to null in Unity, so when the plant dies the
                // beetle clears its eating flag and walks on.
                if (null == PlantCollider)
                {
                    EatPlant = false;
                    Debug.Log("walk again..................");
                    PlantCollider = null;
                    Enemy_State = ENEMY_STATE.WALK;
                }
            }
        }

        if (Time.time - StartTime > 0.3f)
        {
            ChangeToDead();
        }
        // The global freeze and poison leave ATTACK alone, so an attack in progress is not cut
        // short by them.
        if (GameData.AllFreezeFlag && Enemy_State != ENEMY_STATE.FREEZE && Enemy_State != ENEMY_STATE.ATTACK)
        {
            Enemy_State = ENEMY_STATE.FREEZE;
        }
        if (GameData.AllPoisoningFlag && !IsPoisoning && Enemy_State != ENEMY_STATE.ATTACK)
        {
            IsPoisoning = true;
            Enemy_State = ENEMY_STATE.POISONING;
        }
        // 9999 damage is dealt on every tick the boom flag stays set.
        if (GameData.AllBoomFlag && health != null)
        {
            health.DoDamage(9999);
        }
        if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.FREEZE)
        {
            // 冻结演示
            Enemy_State = ENEMY_STATE.FREEZE;
            gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.IDLE;
        }
        // 每隔一段后浏行攻击
        if (!gameObject.GetComponent<SpriteInfo>().ShowIdleMode && Time.time - StartAttackTime > 12.0f)
        {
            // The state switches to ATTACK every 12 s, whatever state it was in, except FREEZE and
            // POISONING are not excluded here, and never in show mode.
            StartAttackTime = Time.time;
            Enemy_State = ENEMY_STATE.ATTACK;
        }
        // Not before the wait above: in the initial state Action would run Init early.
        if (HasInit) Action();
    }
    private void InitExt()
    {
        if (!HasInitExt)
        {
            HasInitExt = true;
            // The load result is not checked. A missing prefab leaves ChildPrefab null for
            // DoAttack.
            ChildPrefab = Resources.Load("Prefabs/Enemys/DungBall", typeof(GameObject)) as GameObject;
        }
    }
    private void Action()
    {
        if (GameData._Win || GameData._Lost)
            return;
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
            case ENEMY_STATE.ATTACK:
                Attack();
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
    /// <summary>
    /// Runs only on a tick where StatusChange is set and then clears it, so one ATTACK entry
    /// schedules exactly one volley.
    /// </summary>
    private void Attack()
    {
        if (StatusChange)
        {
            StatusChange = false;
            animation.Play(PrefabName + "_attack");
            // Ten DoAttack calls are queued at 1.0, 1.3, 1.6 … 3.7 s after the attack starts, so
            // the volley lasts 2.7 s.
            for (int x = 0; x < 10; x++)
            {
                Invoke("DoAttack", 1 + x * 0.3f);
            }
        }
    }
    /// <summary>
    /// Each call spawns one DungBall in a random row within one of the beetle's own row, clamped to
    /// rows 1 to 5.
    /// </summary>
    private void DoAttack()
    {
        // 将当前这行垃圾球减去1~2 是在加上减去的行数  1 1 2 2 3 3 4 5
        int ChangeRow = 0;
        // Random.Range with floats can return the maximum and the cast truncates. So row 1 gives 1
        // or 2, and row 5 gives 4 or 5, with the lower row slightly more likely.
        if (Row == 1)
        {
            ChangeRow = (int)Random.Range(1.0f, 2.9f);
        }
        else
            if (Row == 5)
            {
                ChangeRow = (int)Random.Range(4.0f, 5.9f);
            }
            else
            {
                // The int and float mix selects the float overload. For Row 3 the range is 2.0 to
                // 4.9, which truncates to 2, 3 or 4.
                ChangeRow = (int)Random.Range(Row - 1, Row + 1.9f);
            }
        // RowManager is zero-based, so row n uses index n − 1. The EnemyManager object must exist
        // at every call.
        Vector3 rowPos = GameObject.Find("EnemyManager").GetComponent<EnemyController>().RowManager[ChangeRow - 1].transform.position;
        GameObject ball = Instantiate(ChildPrefab, new Vector3(rowPos.x, rowPos.y - 0.1f, 0), Quaternion.identity) as GameObject;
        ball.GetComponent<SpriteInfo>().ID = ChildID;
        ball.GetComponent<SpriteInfo>().Row = ChangeRow;
        // Sorting order is 100 per row plus that row's z offset. A ball in row 3 gets 200 plus
        // GetRowZPos(2).
        ball.GetComponent<SpriteInfo>().OrderInLayer = (ChangeRow - 1) * 100 + EnemyZController.GetRowZPos(ChangeRow - 1);
        // The row tag matches the spawned row, not the beetle's own row.
        ball.tag = "EnemyRow_" + ChangeRow;
    }
    /// <summary>
    /// Returns to EAT if that was the state before the attack, otherwise to WALK, then re-checks
    /// for death.
    /// </summary>
    private void AfterAttack()
    {
        if (_Org_Enemy_State == ENEMY_STATE.EAT)
        {
            Enemy_State = ENEMY_STATE.EAT;
        }
        else
        {
            Enemy_State = ENEMY_STATE.WALK;
        }
        ChangeToDead();
    }
    private void OnTriggerEnter(Collider other)
    {
        // 中毒
        if (other.gameObject.layer == 11 &&
            other != null &&
            other.gameObject != null &&
            other.gameObject.tag == "Poisoning")
        {
            IsPoisoning = true;
        }

        // Once ChangeToDead reports true, no contact is processed further.
        if (ChangeToDead()) return;
        // 射击
        if (other.gameObject.tag == "Attack") return;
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
                // Row 0 weapons slow every row. A slow ends the handling, so a slowing shot is
                // never also counted as damage.
                if (other.gameObject.GetComponent<WeaponInfo>().Row == Row
                    || other.GetComponent<WeaponInfo>().Row == 0)
                {
                    Slow();
                    return;
                }
            }

            // Unlike the dung ball, gravity slows here check WeaponInfo.Target rather than
            // WeaponBase.Target.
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
                    // A matching NormalWeapon deals Damage and returns, skipping the plant-latch
                    // step below.
                    if (other.gameObject.tag == "NormalWeapon")
                    {
                        if (other.gameObject.GetComponent<WeaponInfo>().Row == Row
                            || other.GetComponent<WeaponInfo>().Row == 0)
                        {
                            Damage();
                            return;
                        }
                    }
                    
                    // Gravity weapons damage only the enemy they target, with no row check in this
                    // controller.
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
        // The plant latch happens only while nothing is being eaten, so the first same-row plant
        // or flower contact wins.
        if (PlantCollider == null)
        {
            // 9 花  10 植物
            if (other.gameObject.layer == 9 || other.gameObject.layer == 10)
            {
                // 后期需重新判断是否吃植物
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
