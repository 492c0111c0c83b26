/*
 * Runs a zergling enemy once per physics tick. After a 0.2 s delay, the first tick of InitExt
 * looks up this enemy's ground row, picks a target clip and switches to FLY. Fly hands the body to
 * physics with a one-time launch velocity, then lands it at its row's height and switches to WALK.
 * From there it walks and eats like the other enemies, with global freeze and poison flags
 * applied, and with the global blast skipped while it is flying.
 */
using UnityEngine;

public class E_Zergling_Controller : EnemyBase
{
    /// <summary>
    /// Guards InitExt so the row lookup and the switch to FLY happen only once.
    /// </summary>
    public bool HasInitExt = false;
    /// <summary>
    /// Row is 1-based: Row 1 selects RowManager[0].
    /// </summary>
    public GameObject GroundRow;
    /// <summary>
    /// Clip chosen by InitExt: the last crossable clip before the first NoAcross one.
    /// </summary>
    public GameObject TargetGroundClip;
    /// <summary>
    /// Set once the launch velocity has been applied, so later Fly calls do not relaunch.
    /// </summary>
    public bool FlyFlag = false;
    // Use this for initialization
    void Start()
    {
        StartTime = Time.time;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (GameData._PlayerPause)
        {
            return;
        } 
        if (Time.time - StartTime > 0.2f)
        {
            Init();
            InitExt();
            Action();
            if (Enemy_State == ENEMY_STATE.WALK)
            {
                gameObject.transform.position += Vector3.left * MoveSpeed;
            }
            if (Enemy_State == ENEMY_STATE.EAT)
            {
                if (Time.time - EatStartTime >= EatSpeed)
                {
                    if (null != PlantCollider)
                    {
                        EatPlant = true;
                        PlantCollider.GetComponent<Damage>().DoDamage(Force);
                        SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Attack2);
                        EatStartTime = Time.time;
                    }
                }
                if (null == PlantCollider)
                {
                    EatPlant = false;
                    Debug.Log("walk again..................");
                    PlantCollider = null;
                    Enemy_State = ENEMY_STATE.WALK;
                }
            }
        }
        // From 0.3 s after Start onward, ChangeToDead is called on every tick.
        if (Time.time - StartTime > 0.3f)
        {
            ChangeToDead();
        }
        if(GameData.AllFreezeFlag && Enemy_State != ENEMY_STATE.FREEZE)
        {
            Enemy_State = ENEMY_STATE.FREEZE;
        }
        if (GameData.AllPoisoningFlag && !IsPoisoning)
        {
            IsPoisoning = true;
            Enemy_State = ENEMY_STATE.POISONING;
        }
        // The FLY check means the global blast skips a zergling that is still airborne.
        if (GameData.AllBoomFlag && Enemy_State!=ENEMY_STATE.FLY && health != null)
        {
            health.DoDamage(9999);
        }
        if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.FREEZE)
        {
            Enemy_State = ENEMY_STATE.FREEZE;
            gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.IDLE;
        }
        // Not before the wait above: in the initial state Action would run Init early.
        if (HasInit) Action();
    }
    /// <summary>
    /// Scans clips 1 to 7 of the row: with clip 3 NoAcross, the loop stops at i = 3 and the target
    /// is clip 2; with none NoAcross, it is clip 7. Clip 0 is the default even if it is NoAcross.
    /// </summary>
    void InitExt()
    {
        if (!HasInitExt)
        {
            HasInitExt = true;
            _GroundManager = GameObject.Find("GroundManager");
            GroundRow = _GroundManager.GetComponent<GroundController>().RowManager[Row - 1];
            TargetGroundClip = GroundRow.GetComponent<GroundRowController>().GroundRow[0];
            for (int i = 1; i < 8; i++)
            {
                if (!GroundRow.GetComponent<GroundRowController>().GroundRow[i].GetComponent<GroundClipController>().NoAcross)
                {
                    TargetGroundClip = GroundRow.GetComponent<GroundRowController>().GroundRow[i];
                }
                else
                {
                    break;
                }
            }
            // Set after Init on the same tick, so the following Action call already runs Fly.
            Enemy_State = ENEMY_STATE.FLY; 
        }
    }
    void Action()
    {
        if (GameData._Win || GameData._Lost)
        {
            return;
        }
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
            case ENEMY_STATE.FLY:
                Fly();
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
    /// <summary>
    /// Called on every tick in FLY: each call disables the collider, reapplies gravity physics and
    /// plays the selfdom clip until landing turns them back.
    /// </summary>
    void Fly()
    {
        gameObject.collider.enabled = false;
        gameObject.rigidbody.isKinematic = false;
        gameObject.rigidbody.useGravity = true;
        gameObject.rigidbody.mass = 1.2f;
        gameObject.rigidbody.drag = 0.1f;
        animation.Play(PrefabName + "_selfdom");
        if (Enemy_State == ENEMY_STATE.FLY)
        {
            if (!FlyFlag)
            {
                FlyFlag = true;
                // Launch velocity of 4 units per second left and 4 up, applied only on the first
                // Fly call.
                gameObject.rigidbody.velocity = Vector3.left * 4 + Vector3.up * 4;
            }
            // Landing is detected when the enemy, falling, comes to within 0.3 units above its row's
            // height; physics is then switched off and it walks on.
            if (gameObject.rigidbody.velocity.y < 0 && gameObject.transform.position.y <= _EnemyManager.GetComponent<EnemyController>().RowManager[Row - 1].transform.position.y + 0.3f)
            {
                // Kinematic mode returns movement to the per-tick step in FixedUpdate, and the
                // collider is enabled again for plant contact.
                gameObject.rigidbody.useGravity = false;
                gameObject.rigidbody.isKinematic = true;
                gameObject.collider.enabled = true;
                Enemy_State = ENEMY_STATE.WALK;
            }
        }
    }
}
