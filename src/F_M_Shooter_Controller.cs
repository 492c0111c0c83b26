/*
 * Drives one shooter fighter on a grid row as a small state machine run from FixedUpdate. After a
 * 0.3 s warm-up it syncs its row from the ground clip, scans the enemies tagged for that row and
 * picks which side to shoot. It then moves between IDLE, FIGHT, CRAZY, UPROOT and DEAD, and Action
 * dispatches on that state. Fight starts one of three attack animations, while Fire_M_Shooter1 and
 * Crazying_1 spawn bullet prefabs from the two fire points captured in Start. A tap or finger-up
 * on the fighter either uproots it in shovel mode or starts the crazy skill in skill mode.
 */
using UnityEngine;
using System;

public class F_M_Shooter_Controller : FighterBase
{
    bool AttackEnd = true;

#region Init
    /// <summary>
    /// Time of Start; FixedUpdate ignores the first 0.3 s after it.
    /// </summary>
    float M_Shooter_StartTime;

    /// <summary>
    /// World positions of the AttackPoint1 and AttackPoint2 children, read once in Start, so they
    /// do not follow the fighter if it moves later; a missing child leaves Vector3.zero. Per the
    /// AttackType cases, FirePoint2 serves right-side shots and FirePoint1 left-side ones.
    /// </summary>
    Vector3 FirePoint1;
    Vector3 FirePoint2;

    /// <summary>
    /// Time the current attack started in Fight; FixedUpdate re-enters FIGHT only once more than
    /// FireRate seconds have passed. Example: an attack started at 10.0 with FireRate 1.5 allows
    /// FIGHT again only after 11.5.
    /// </summary>
    float FireStartTime_M_Shooter;

    /// <summary>
    /// The setter raises StatusChange on every assignment, even when the value is unchanged, so
    /// reassigning the same state keeps the StatusChange-gated branch of Fight armed.
    /// </summary>
    public FIGHTER_STATE Fighter_State
    {
        set
        {
            _Fighter_State = value;
            StatusChange = true;
        }
        get
        {
            return _Fighter_State;
        }
    }

    void Start()
    {
        M_Shooter_StartTime = Time.time;
        // GetComponentsInChildren includes this object's own Transform as well as all descendants,
        // so a name match anywhere in the hierarchy is taken; if several match, the last one
        // visited wins.
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.gameObject.name == "AttackPoint1")
                FirePoint1 = child.position;
            if (child.gameObject.name == "AttackPoint2")
                FirePoint2 = child.position;
        }
    }
#endregion

    void FixedUpdate()
    {
        if (GameData._PlayerPause)
            return;

        if (Time.time - M_Shooter_StartTime < 0.3f)
            return;

        Init();

        // Follow the ground clip's row and mirror it into SpriteInfo, so the enemy tag query below
        // already uses the new row.
        if (GroundClipObj != null && Row != GroundClipObj.GetComponent<GroundClipController>().Row)
        {
            Row = GroundClipObj.GetComponent<GroundClipController>().Row;
            gameObject.GetComponent<SpriteInfo>().Row = Row;
        }

        // While uprooting, the rest of the update is skipped; the reassignment raises StatusChange
        // through the setter every frame.
        if (Fighter_State == FIGHTER_STATE.UPROOT)
        {
            Fighter_State = FIGHTER_STATE.UPROOT;
            Uproot();
            return;
        }

        // The first dispatch runs the state left from the previous frame or set by the input
        // handlers, before the state is recomputed below and dispatched again.
        Action();

        if (health.Dead)
        {
            Fighter_State = FIGHTER_STATE.DEAD;
        }
        else
        {
            // Enemies are found by tag per row, for example Row 3 queries "EnemyRow_3"; an empty
            // array means no target in this row.
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemyRow_" + Row);

            SetAttackType(enemies);

            if (enemies.Length == 0)
                Fighter_State = FIGHTER_STATE.IDLE;
            if (enemies.Length > 0)
            {
                // With enemies present the state moves to FIGHT only after the fire interval;
                // otherwise it keeps its current value.
                if (Time.time - FireStartTime_M_Shooter > FireRate)
                    Fighter_State = FIGHTER_STATE.FIGHT;
            }
            else if (AttackEnd)
            {
                Fighter_State = FIGHTER_STATE.IDLE;
            }
        }

        // The crazy status in SpriteInfo overrides whatever the enemy scan chose.
        if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY)
            Fighter_State = FIGHTER_STATE.CRAZY;

        Action();
    }

    void Action()
    {
        // No behaviour runs once the level is won or lost.
        if (GameData._Win || GameData._Lost)
            return;

        // ShowIdleMode forces the idle behaviour regardless of the current state.
        if (gameObject.GetComponent<SpriteInfo>().ShowIdleMode)
        {
            Idle();
            return;
        }
        switch (Fighter_State)
        {
            case FIGHTER_STATE.PUT:
                Put();
                break;
            case FIGHTER_STATE.IDLE:
                Idle();
                break;
            case FIGHTER_STATE.FIGHT:   
                Fight();
                break;
            case FIGHTER_STATE.CRAZY:
                Crazy();
                break;
            case FIGHTER_STATE.UPROOT:
                Uproot();
                break;
            case FIGHTER_STATE.DEAD:
                Dead();
                break;
            default:
                break;
        }
    }

#region Fight
    void OnEnable()
    {
        StatusChange = true;
    }

    /// <summary>
    /// Sets AttackType from where the row's enemies stand: 0 when they are only to the right, 1
    /// when only to the left, 2 when on both sides. Enemies at exactly the same x count for neither
    /// side, and with none counted AttackType keeps its previous value (initially 0). Example: own
    /// x 0 with enemies at 2 and -1 gives 2.
    /// </summary>
    void SetAttackType(GameObject[] enemies)
    {
        bool enemyRight = false;
        bool enemyLeft = false;
        float ownX = gameObject.transform.position.x;
        foreach (GameObject enemy in enemies)
        {
            if (enemy.transform.position.x > ownX)
                enemyRight = true;
            else if (enemy.transform.position.x < ownX)
                enemyLeft = true;
        }
        if (enemyRight) AttackType = 0;
        if (enemyLeft) AttackType = 1;
        if (enemyRight && enemyLeft) AttackType = 2;
    }

    int AttackType;
    public void Fight()
    {
        // Only on a state change: record the attack time and play the animation matching
        // AttackType, _attack1 for right, _attack2 for left, _attack3 for both.
        if (StatusChange)
        {
            FireStartTime_M_Shooter = Time.time;
            switch (AttackType)
            {
                case 0:
                    animation.Play(PrefabName + "_attack1");
                    break;
                case 1:
                    animation.Play(PrefabName + "_attack2");
                    break;
                case 2:
                    animation.Play(PrefabName + "_attack3");
                    break;
            }
        }
    }
    /// <summary>
    /// Spawns WeaponCountOneTime bullets for the current AttackType: right side from FirePoint2
    /// with SetState(0), left side from FirePoint1 with SetState(1), and both volleys for type 2.
    /// Each bullet gets this fighter's Row and WeaponID before it is activated.
    /// </summary>
    void Fire_M_Shooter1()
    {
        if (GameData._Win || GameData._Lost)
            return;

        Vector3 StartPoint;
        // With a spacing of 0, every bullet in a volley spawns at the same spot, 0.1 lower in z
        // than the fire point.
        float NextDistanceX = 0;
        switch (AttackType)
        {
            case 0:
                StartPoint = FirePoint2;
                for (int a = 0; a < WeaponCountOneTime; a++)
                {
                    GameObject Weapon = (GameObject)Instantiate(WeaponPrefab, new Vector3(StartPoint.x + a * NextDistanceX, StartPoint.y + a * NextDistanceX, StartPoint.z - 0.1f - a * NextDistanceX), Quaternion.identity);
                    Weapon.GetComponent<Weapon_M_ShooterBullet>().SetState(0);
                    Weapon.GetComponent<Weapon_M_ShooterBullet>().Row = Row;
                    Weapon.GetComponent<WeaponInfo>().Row = Row;
                    Weapon.GetComponent<Weapon_M_ShooterBullet>().ID = WeaponID;
                    Weapon.SetActive(true);
                }
                break;
            case 1:
                StartPoint = FirePoint1;
                for (int a = 0; a < WeaponCountOneTime; a++)
                {
                    GameObject Weapon = (GameObject)Instantiate(WeaponPrefab, new Vector3(StartPoint.x + a * NextDistanceX, StartPoint.y + a * NextDistanceX, StartPoint.z - 0.1f - a * NextDistanceX), Quaternion.identity);
                    Weapon.GetComponent<Weapon_M_ShooterBullet>().SetState(1);
                    Weapon.GetComponent<Weapon_M_ShooterBullet>().Row = Row;
                    Weapon.GetComponent<WeaponInfo>().Row = Row;
                    Weapon.GetComponent<Weapon_M_ShooterBullet>().ID = WeaponID;
                    Weapon.SetActive(true);
                }
                break;
            case 2:
                StartPoint = FirePoint2;
                for (int a = 0; a < WeaponCountOneTime; a++)
                {
                    GameObject Weapon = (GameObject)Instantiate(WeaponPrefab, new Vector3(StartPoint.x + a * NextDistanceX, StartPoint.y + a * NextDistanceX, StartPoint.z - 0.1f - a * NextDistanceX), Quaternion.identity);
                    Weapon.GetComponent<Weapon_M_ShooterBullet>().SetState(0);
                    Weapon.GetComponent<Weapon_M_ShooterBullet>().Row = Row;
                    Weapon.GetComponent<WeaponInfo>().Row = Row;
                    Weapon.GetComponent<Weapon_M_ShooterBullet>().ID = WeaponID;
                    Weapon.SetActive(true);
                }
                StartPoint = FirePoint1;
                for (int a = 0; a < WeaponCountOneTime; a++)
                {
                    GameObject Weapon = (GameObject)Instantiate(WeaponPrefab, new Vector3(StartPoint.x + a * NextDistanceX, StartPoint.y + a * NextDistanceX, StartPoint.z - 0.1f - a * NextDistanceX), Quaternion.identity);
                    Weapon.GetComponent<Weapon_M_ShooterBullet>().SetState(1);
                    Weapon.GetComponent<Weapon_M_ShooterBullet>().Row = Row;
                    Weapon.GetComponent<WeaponInfo>().Row = Row;
                    Weapon.GetComponent<Weapon_M_ShooterBullet>().ID = WeaponID;
                    Weapon.SetActive(true);
                }
                break;
        }
    }
    /// <summary>
    /// Clears StatusChange and returns to IDLE; because the setter runs after the clear,
    /// StatusChange ends up true.
    /// </summary>
    void AfterFight()
    {
        StatusChange = false;
        Fighter_State = FIGHTER_STATE.IDLE;
    }
#endregion

    /// <summary>
    /// In shovel mode a tap uproots the fighter unless it is crazy and clears the selection, so the
    /// skill check below cannot also match. In skill mode an already crazy fighter only clears the
    /// selection, without spending anything. Otherwise it marks SpriteInfo crazy, arms BeginCrazy,
    /// enters CRAZY and calls UseSugar once.
    /// </summary>
    void OnTap(TapGesture gesture)
    {
        if (gesture.Selection == gameObject)
        {
            if (UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SHOVEL && Fighter_State != FIGHTER_STATE.CRAZY)
            {
                Fighter_State = FIGHTER_STATE.UPROOT;
                UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
            }
            if (UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SKILL)
            {
                if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY || Fighter_State == FIGHTER_STATE.CRAZY)
                {
                    UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
                    return;
                }
                UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
                gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.CRAZY;
                BeginCrazy = true;
                Fighter_State = FIGHTER_STATE.CRAZY;
                SkillBarManager.getInstance().UseSugar();
            }
        }
    }

    /// <summary>
    /// Same handling as OnTap, triggered when a finger is released over this fighter.
    /// </summary>
    void OnFingerUp(FingerUpEvent e)
    {
        if (e.Selection == gameObject)
        {
            if (UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SHOVEL && Fighter_State != FIGHTER_STATE.CRAZY)
            {
                Fighter_State = FIGHTER_STATE.UPROOT;
                UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
            }
            if (UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SKILL)
            {
                if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY || Fighter_State == FIGHTER_STATE.CRAZY)
                {
                    UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
                    return;
                }
                UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
                gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.CRAZY;
                BeginCrazy = true;
                Fighter_State = FIGHTER_STATE.CRAZY;
                SkillBarManager.getInstance().UseSugar();
            }
        }
    }

#region Crazy

    /// <summary>
    /// One-shot flag, so CrazyController.Crazy is called only on the first Crazy dispatch after the
    /// skill is applied.
    /// </summary>
    bool BeginCrazy = false;
    public void Crazy()
    {
        if (BeginCrazy)
        {
            BeginCrazy = false;
            gameObject.GetComponent<CrazyController>().Crazy();
        }
        // Once SpriteInfo no longer reports crazy, the fighter drops back to IDLE.
        if (gameObject.GetComponent<SpriteInfo>().Artor_Status != ARTOR_STATUS.CRAZY)
        {
            Fighter_State = FIGHTER_STATE.IDLE;
        }
    }

    /// <summary>
    /// Crazy volley: fires both sides at once, each stream shifted 0.13 down in y plus a random
    /// offset between 0 and 0.12, with exactly one offset negated (a side value above 0.5 negates
    /// the right one). Example: draws 0.1 and 0.05 with side 0.7 give right -0.1 and left 0.05, so
    /// right bullets spawn 0.23 below FirePoint2 and left ones 0.08 below FirePoint1. Each offset
    /// times 0.06 is passed to SetRandomSpeed.
    /// </summary>
    void Crazying_1()
    {
        Vector3 StartPoint;
        float NextDistanceX = 0;
        float rightOffset = UnityEngine.Random.value * 0.12f;
        float leftOffset = UnityEngine.Random.value * 0.12f;
        float side = UnityEngine.Random.value;
        if (side > 0.5)
            rightOffset = -rightOffset;
        else
            leftOffset = -leftOffset;

        StartPoint = FirePoint2;
        for (int a = 0; a < WeaponCountOneTime; a++)
        {
            GameObject Weapon = (GameObject)Instantiate(WeaponPrefab, new Vector3(StartPoint.x + a * NextDistanceX, StartPoint.y + a * NextDistanceX -0.13f + rightOffset, StartPoint.z - 0.1f - a * NextDistanceX), Quaternion.identity);
            Weapon.GetComponent<Weapon_M_ShooterBullet>().SetRandomSpeed(rightOffset * 0.06f);
            Weapon.GetComponent<Weapon_M_ShooterBullet>().SetState(0);
            Weapon.GetComponent<Weapon_M_ShooterBullet>().Row = Row;
            Weapon.GetComponent<WeaponInfo>().Row = Row;
            Weapon.GetComponent<Weapon_M_ShooterBullet>().ID = WeaponID;
            Weapon.SetActive(true);
        }
        StartPoint = FirePoint1;
        for (int a = 0; a < WeaponCountOneTime; a++)
        {
            GameObject Weapon = (GameObject)Instantiate(WeaponPrefab, new Vector3(StartPoint.x + a * NextDistanceX, StartPoint.y + a * NextDistanceX + leftOffset - 0.13f, StartPoint.z - 0.1f - a * NextDistanceX), Quaternion.identity);
            Weapon.GetComponent<Weapon_M_ShooterBullet>().SetRandomSpeed(leftOffset * 0.06f);
            Weapon.GetComponent<Weapon_M_ShooterBullet>().SetState(1);
            Weapon.GetComponent<Weapon_M_ShooterBullet>().Row = Row;
            Weapon.GetComponent<WeaponInfo>().Row = Row;
            Weapon.GetComponent<Weapon_M_ShooterBullet>().ID = WeaponID;
            Weapon.SetActive(true);
        }
    }
#endregion

    /// <summary>
    /// Releases the ground clip only if it still points at this fighter, so a clip already given to
    /// another plant is left alone. It also destroys the crazy effect object and increments
    /// GameData._GameLostMarks on every destruction.
    /// </summary>
    void OnDestroy()
    {
        if (GroundClipObj != null && GroundClipObj.GetComponent<GroundClipController>().PlantObj == gameObject)
        {
            GroundClipObj.GetComponent<GroundClipController>().PlantObj = null;
        }
        if (gameObject.GetComponent<CrazyController>().CrazyObj != null)
        {
            Destroy(gameObject.GetComponent<CrazyController>().CrazyObj);
        }
        GameData._GameLostMarks++;
    }
}
