/*
 * Drives a one-shot trap fighter that arms itself after 15 seconds and notices a same-row enemy
 * through its trigger collider. It damages enemies once AfterFire_PreCook sets KillEnemy, then
 * removes itself through AfterAttack. After the 0.3 s warm-up, FixedUpdate forces DEAD when the
 * attack finishes, when the trap dies unarmed or when a crazy run ends. Otherwise it chooses FIGHT
 * once an enemy has been found and IDLE before that. CanKill, FindedEnemy, KillEnemy and CrazyKill
 * only change from false to true within this class, so each stage, once reached, stays reached.
 */
using UnityEngine;
using System;

public class F_PreCook_Controller : FighterBase
{
    float PreCook_StartTime;
    bool FindedEnemy;
    bool KillEnemy;
    bool CanKill;
    bool CrazyKill;

    void Start()
    {
        PreCook_StartTime = Time.time;
    }

    void FixedUpdate()
    {
        if (GameData._PlayerPause)
            return;

        if (Time.time - PreCook_StartTime < 0.3f)
            return;

        Init();

        // A finished attack switches to DEAD and dispatches at once.
        if (b_AttackFinish)
        {
            Fighter_State = FIGHTER_STATE.DEAD;
            Action();
        }

        if (GroundClipObj != null && Row != GroundClipObj.GetComponent<GroundClipController>().Row)
        {
            Row = GroundClipObj.GetComponent<GroundClipController>().Row;
            gameObject.GetComponent<SpriteInfo>().Row = Row;
        }

        // Damage only kills the trap while it is unarmed; once CanKill is set, health.Dead no
        // longer forces DEAD here.
        if (health.Dead && !CanKill)
        {
            Fighter_State = FIGHTER_STATE.DEAD;
        }

        if (Fighter_State == FIGHTER_STATE.UPROOT)
        {
            Fighter_State = FIGHTER_STATE.UPROOT;
            Uproot();
            return;
        }
        // A finished crazy run consumes the flag and ends the trap.
        if (gameObject.GetComponent<CrazyController>().FlagFinishCrazy)
        {
            gameObject.GetComponent<CrazyController>().FlagFinishCrazy = false;
            Fighter_State = FIGHTER_STATE.DEAD;
        }

        Action();

        GameObject[] ObjArr = GameObject.FindGameObjectsWithTag("EnemyRow_" + Row);

        // FindedEnemy, set by the trigger callbacks, decides between FIGHT and IDLE.
        if (!FindedEnemy)
            Fighter_State = FIGHTER_STATE.IDLE;
        else
            Fighter_State = FIGHTER_STATE.FIGHT;

        if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY)
            Fighter_State = FIGHTER_STATE.CRAZY;

        Action();
    }

    void Action()
    {
        if (GameData._Win || GameData._Lost)
            return;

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

    /// <summary>
    /// Picks the idle animation once per state change: after 15 s from Start it plays _idle2 and
    /// arms the trap through CanKill, and before that it plays _idle. Example: a change at 16 s
    /// arms it and one at 14 s does not, so arming waits for the next change after 15 s.
    /// </summary>
    public void Idle()
    {
        if (StatusChange)
        {
            if (Time.time - PreCook_StartTime > 15)
            {
                animation.Play(PrefabName + "_idle2");
                CanKill = true;
            }
            else
            {
                animation.Play(PrefabName + "_idle");
            }
            StatusChange = false;
        }
    }

    /// <summary>
    /// Calls CrazyController.Crazy only on the first dispatch after BeginDoCrazy is raised, then
    /// clears the flag.
    /// </summary>
    public void Crazy()
    {
        if (BeginDoCrazy)
        {
            BeginDoCrazy = false;
            gameObject.GetComponent<CrazyController>().Crazy();
        }
    }

    void OnEnable()
    {
        StatusChange = true;
    }

    /// <summary>
    /// Once the trap is armed, a layer-12 object in the same row whose EnemyType is not "Fly" marks
    /// an enemy as found. After PreCook_Crazying, any layer-12 object takes Force damage regardless
    /// of row; before that, only same-row ones do, and only once KillEnemy is set.
    /// </summary>
    void OnTriggerEnter(Collider other)
    { 
        if (other.gameObject.layer == 12 && CanKill && Row == other.gameObject.GetComponent<SpriteInfo>().Row && other.gameObject.GetComponent<SpriteInfo>().EnemyType != "Fly")
        {
            FindedEnemy = true;
        }
        if (CrazyKill && other.gameObject.layer == 12)
        {
            other.gameObject.GetComponent<Health>().DoDamage(Force);
        }   
        else if (other.gameObject.layer == 12 && Row == other.gameObject.GetComponent<SpriteInfo>().Row && KillEnemy)
        {
            other.gameObject.GetComponent<Health>().DoDamage(Force);
        }
    }

    /// <summary>
    /// Same checks as OnTriggerEnter, repeated on each physics step an object stays inside, so
    /// damage is dealt again on every such step.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == 12 && CanKill && Row == other.gameObject.GetComponent<SpriteInfo>().Row && other.gameObject.GetComponent<SpriteInfo>().EnemyType != "Fly")
        {
            FindedEnemy = true;
        }
        if (CrazyKill && other.gameObject.layer == 12)
        {
            other.gameObject.GetComponent<Health>().DoDamage(Force);
        }
        else if (other.gameObject.layer == 12 && Row == other.gameObject.GetComponent<SpriteInfo>().Row && KillEnemy)
        {
            other.gameObject.GetComponent<Health>().DoDamage(Force);
        }
    }

    void AfterFire_PreCook()
    {
        KillEnemy = true;
    }

    /// <summary>
    /// If crazy, ends the crazy run and makes every tk2dSprite fully transparent, then schedules
    /// DestroySelf 0.2 s later.
    /// </summary>
    void AfterAttack()
    {
        if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY)
        {
            gameObject.GetComponent<CrazyController>().FinishCrazy();
            tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
            foreach (tk2dSprite sprite in sprites)
            {
                sprite.color = new Color(0, 0, 0, 0);
            }
        }
        Invoke("DestroySelf", 0.2f);
    }

    /// <summary>
    /// Clears the ground clip using 1-based Row and Col, for example Row 2, Col 5 reads
    /// RowManager[1] and GroundRow[4], then destroys this object.
    /// </summary>
    void DestroySelf()
    {
        GameObject GroundMng = GameObject.Find("GroundManager");
        GroundMng.GetComponent<GroundController>().RowManager[Row - 1].GetComponent<GroundRowController>().GroundRow[Col - 1].GetComponent<GroundClipController>().PlantObj = null;
        Destroy(this.gameObject);
    }

    public bool b_AttackFinish = false; 
    /// <summary>
    /// Sets the flag FixedUpdate checks to switch to DEAD.
    /// </summary>
    void AttackFinish()
    {
        b_AttackFinish = true;
    }

    /// <summary>
    /// Switches damage to every layer-12 object and enlarges the BoxCollider to 2.3 × 2.3 × 2.0, so
    /// more objects enter the trigger.
    /// </summary>
    void PreCook_Crazying()
    {
        CrazyKill = true;
        gameObject.GetComponent<BoxCollider>().size = new Vector3(2.3f, 2.3f, 2.0f);
    }

    /// <summary>
    /// Releases the clip only if it still holds this object, destroys the crazy effect and counts
    /// the loss mark.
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
