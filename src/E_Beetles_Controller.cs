/*
 * Controls a beetle enemy that leaps forward along its lane, then walks left eating plants. Half a
 * second after Start it initialises. InitExt picks the farthest clip reachable before a NoAcross
 * clip and enters FLY. Fly moves the beetle there with its collider off, and AfterFly restores the
 * collider and sets WALK. Walking and eating advance in FixedUpdate alongside the shared EnemyBase
 * state machine, and global freeze, poison and bomb flags override the state except while flying.
 */
using System;
using UnityEngine;

public class E_Beetles_Controller : EnemyBase
{
    public bool HasInitExt = false;
    public GameObject GroundRow;
    public GameObject TargetGroundClip;
    // Use this for initialization
    void Start ()
    {
        StartTime = Time.time;
    }
	
    void FixedUpdate()
    {
        if (GameData._PlayerPause)
        {
            return;
        }

        if (Time.time - StartTime > 0.5f)
        {
            Init();
            // In ShowIdleMode InitExt is skipped, so the beetle never leaps.
            if (!gameObject.GetComponent<SpriteInfo>().ShowIdleMode)
            {
                InitExt();
            }
            Action();
            if (Enemy_State == ENEMY_STATE.WALK)
            {
                // Moves MoveSpeed units every fixed step, without scaling by the time step.
                gameObject.transform.position += Vector3.left * MoveSpeed;
            }

            if (Enemy_State == ENEMY_STATE.EAT)
            {
                // Bites once every EatSpeed seconds; EatStartTime is reset after each bite.
                if (Time.time - EatStartTime >= EatSpeed && null != PlantCollider)
                {
                    EatPlant = true;
                    PlantCollider.GetComponent<Damage>().DoDamage(Force);
                    SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Attack2);
                    EatStartTime = Time.time;
                }

                // A destroyed plant reads as null here, which sends the beetle walking again.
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
            // Called every step once 0.3 s have passed, which includes the steps before the 0.5 s
            // initialisation.
            ChangeToDead();
        }

        if (GameData.AllFreezeFlag && Enemy_State != ENEMY_STATE.FREEZE && Enemy_State != ENEMY_STATE.FLY)
        {
            Enemy_State = ENEMY_STATE.FREEZE;
        }

        if (GameData.AllPoisoningFlag && !IsPoisoning && Enemy_State != ENEMY_STATE.FLY)
        {
            IsPoisoning = true;
            Enemy_State = ENEMY_STATE.POISONING;
        }

        // The bomb waits one second after spawn and does not affect a beetle in mid leap.
        if (GameData.AllBoomFlag && Enemy_State != ENEMY_STATE.FLY && (Time.time - StartTime > 1))
        {
            if (null != health)
            {
                health.DoDamage(9999);
            }
            ChangeToDead();
        }

        if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.FREEZE)
        {
            Enemy_State = ENEMY_STATE.FREEZE;
            gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.IDLE;
        }

        // Not before the wait above: in the initial state Action would run Init early.
        if (HasInit) Action();
    }

    private void InitExt()
    {
        if (!HasInitExt)
        {
            HasInitExt = true;
            _GroundManager = GameObject.Find("GroundManager");
            GroundRow = _GroundManager.GetComponent<GroundController>().RowManager[Row - 1];
            // Starts from clip 0 and moves right while clips are crossable. If clip 3 is the first
            // NoAcross clip, the target is clip 2; if none of clips 1 to 7 is blocked, the target
            // is clip 7.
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
            Enemy_State = ENEMY_STATE.FLY;
        }
    }

    private void Fly()
    {
        if (StatusChange)
        {
            StatusChange = false;
            // The collider stays off until AfterFly re-enables it.
            gameObject.collider.enabled = false;
            // Takes X from the target clip and Y from the enemy row so the beetle stays on its
            // lane; Z is forced to 0.
            gameObject.transform.position = new Vector3(TargetGroundClip.transform.position.x, GameObject.Find("EnemyManager").GetComponent<EnemyController>().RowManager[Row - 1].transform.position.y, 0);
            gameObject.animation.Play(PrefabName + "_selfdom");
        }
    }

    void AfterFly()
    {
        gameObject.collider.enabled = true;
        Enemy_State = ENEMY_STATE.WALK;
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
        // Same dispatch as the bee's. The FLY case here runs this class's leap instead.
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
}
