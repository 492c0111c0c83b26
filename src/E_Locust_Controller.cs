/*
 * Drives a locust enemy each physics step. After a 0.2 s wait it initialises once, runs the state
 * machine, walks left and eats the plant it holds. At a random moment it leaps toward the scene
 * object named JumpTrans. The leap is set up once per instance and sets JumpNow, which disables
 * the collider and skips the death check and the freeze, poison and bomb waves until AfterJump
 * clears it and resumes walking.
 */
using UnityEngine;

public class E_Locust_Controller : EnemyBase {

    public Transform JumpTrans;
    /// <summary>
    /// Seconds after StartTime before the leap begins; InitMe sets it to a random value between 2
    /// and 10.
    /// </summary>
    public float JumpTime;

    public bool HasInitMe;
    /// <summary>
    /// Set from the leap's start until AfterJump; while set, the death, freeze, poison and bomb
    /// handlers below do nothing.
    /// </summary>
    public bool JumpNow;
    public bool RunOnce;
    public float JumpStartTime;

    public bool HasJump;
    public bool NeedJump;

    void Start()
    {
        //初始化开始时间
        StartTime = Time.time;
    }

    void FixedUpdate()
    {
        if (GameData._PlayerPause)
        {
            return;
        }
        //等待环境初始化
        if (Time.time - StartTime > 0.2f)
        {
            Init();
            if (HasInit)
            {
                InitMe();
            }

            Action();

            //移动
            if (Enemy_State == ENEMY_STATE.WALK)
            {
                gameObject.transform.position += Vector3.left * MoveSpeed;
            }

            //时间到后，增加一个向上跳的动作
            if (Time.time - StartTime > JumpTime || NeedJump)
            {
                if (!RunOnce)
                {
                    RunOnce = true;
                    JumpNow = true;
                    gameObject.collider.enabled = false;
                    JumpStartTime = Time.time;
                }
                // No leap movement while either state field is DIE01, or while frozen.
                if (Enemy_State != ENEMY_STATE.DIE01 && _Org_Enemy_State != ENEMY_STATE.DIE01 && Enemy_State != ENEMY_STATE.FREEZE)
                {
                    Jump();
                }
            }

            //吃东西
            if (Enemy_State == ENEMY_STATE.EAT)
            {
                // Bites once every EatSpeed seconds, dealing Force damage and restarting the
                // timer.
                if ((Time.time - EatStartTime) >= EatSpeed)
                {
                    if (null != PlantCollider)
                    {
                        EatPlant = true;
                        //扣血
                        PlantCollider.GetComponent<Damage>().DoDamage(Force);
                        SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Attack2);
                        EatStartTime = Time.time;
                    }
                }
                // A destroyed plant compares equal to null in Unity, so the locust walks again
                // once its meal is gone.
                if (null == PlantCollider)
                {
                    EatPlant = false;
                    Debug.Log("walk again..................");
                    PlantCollider = null;
                    Enemy_State = ENEMY_STATE.WALK;
                }
            }
        }

        //3秒后判定是否死亡
        if ((Time.time - StartTime) > 3) {
            // A locust in mid-leap is not switched to a death state here.
            if (!JumpNow)
            {
                ChangeToDead();
            }
        }

        //冰冻波来临时动作
        if (GameData.AllFreezeFlag && Enemy_State != ENEMY_STATE.FREEZE) {
            if (!JumpNow)
            {
                Enemy_State = ENEMY_STATE.FREEZE;
            }
        }

        //中毒
        if (GameData.AllPoisoningFlag)
        {
            if (!JumpNow)
            {
                if (!IsPoisoning)
                {
                    IsPoisoning = true;
                    Enemy_State = ENEMY_STATE.POISONING;
                }
            }
        }

        //爆炸
        if (GameData.AllBoomFlag)
        {
            if (!JumpNow)
            {
                if (null != health)
                {
                    health.DoDamage(9999);
                }
            }
        }

        //修改成从SpriteInfo里面获取冰冻信息=========================
        if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.FREEZE)
        {
            // The FREEZE status is consumed: it sets the state and is reset to IDLE so it is
            // handled once.
            Enemy_State = ENEMY_STATE.FREEZE;
            gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.IDLE;
        }
        // Not before the wait above: in the initial state Action would run Init early.
        if (HasInit) Action();
    }

    private void InitMe() {
        if (!HasInitMe) {
            HasInitMe = true;
            // The scene must contain an object named JumpTrans, since Find returns null otherwise.
            JumpTrans = GameObject.Find("JumpTrans").transform;
            JumpTime = Random.Range(2f, 10f);
        }
    }

    //状态机
    private void Action()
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
        }
    }

    private void Jump() {
        if (gameObject.GetComponent<SpriteInfo>().ShowIdleMode)
        {
            Idle();
            return;
        }

        //跳跃
        if (JumpNow)
        {
            gameObject.collider.enabled = false;
            animation [PrefabName + "_selfdom"].speed = 1.3f;
            animation.Play(PrefabName + "_selfdom");
            // At the default 0.02 s fixed step, fixedDeltaTime * 50 is 1, so the factor is seconds
            // since the leap began divided by 6: 1.5 s in gives 0.25. Mathf.Lerp clamps it to 1
            // from 6 s on, and because each step lerps from the current x, the locust closes in
            // faster than linearly.
            float LerpValue = ((Time.time - JumpStartTime) * Time.fixedDeltaTime * 50) / 6;
            gameObject.transform.position = new Vector3( Mathf.Lerp(gameObject.transform.position.x, JumpTrans.position.x, LerpValue),
                                                         gameObject.transform.position.y,
                                                         gameObject.transform.position.z );
        }
    }

    /// <summary>
    /// Ends the leap: clears both jump flags, marks HasJump, restores collisions and resumes
    /// walking.
    /// </summary>
    private void AfterJump() {
        NeedJump = false;
        JumpNow = false;
        HasJump = true;
        gameObject.collider.enabled = true;
        Enemy_State = ENEMY_STATE.WALK;
    }
}
