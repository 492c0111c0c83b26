/*
 * Controls a queen bee that walks left, eats plants in its row and carries a child bee. After 0.1
 * s it runs the inherited Init, then InitExt once, which finds the child prefab by ChildID and
 * spawns the bee at BeePoint. Every 12 s, outside show mode and while the bee is neither flying
 * nor eating, it sends the bee out with AttackFlag set; CallBeeBack clears the flag 1 s later. On
 * death the bee gets DIE01, pending invokes are cancelled, and the queen is destroyed 0.4 s after
 * AfterDead01.
 */
using UnityEngine;

public class E_QueenBee_Controller : EnemyBase {

    //子Enemy相关内容
    public bool HasInitExt;
    public string ChildEnemyName;
    public GameObject ChildEnemyPrefab;
    /// <summary>
    /// Row manager objects taken from EnemyController in InitExt; left null if no EnemyManager
    /// object exists.
    /// </summary>
    public GameObject[] _EnemyRowManager;
    //宝宝动画相关
    public Transform BeePoint;
    public GameObject Bee;
    //蜂后飞走的动作
    public float StartFlyTime;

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
        if ((Time.time - StartTime) > 0.1F)
        {
            Init();
            InitExt();

            Action();

            //移动
            if (Enemy_State == ENEMY_STATE.WALK)
            {
                // Moves a fixed MoveSpeed units left per physics step, so speed per second depends
                // on the fixed step length.
                gameObject.transform.position += Vector3.left * MoveSpeed;
            }

            //吃东西
            if (Enemy_State == ENEMY_STATE.EAT)
            {
                // Bites every EatSpeed seconds for Force damage, restarting the timer each bite.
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
                // A destroyed plant compares equal to null, which returns the queen to WALK.
                if (null == PlantCollider)
                {
                    EatPlant = false;
                    Debug.Log("walk again..................");
                    PlantCollider = null;
                    Enemy_State = ENEMY_STATE.WALK;
                }
            }
        }

        //0.3秒后判定是否死亡
        if ((Time.time - StartTime) > 0.3F) {
            // From 0.3 s on, ChangeToDead checks for death each step.
            ChangeToDead();
        }

        //冰冻波来临时动作
        if (GameData.AllFreezeFlag && Enemy_State != ENEMY_STATE.FREEZE) {
            // The freeze wave replaces whatever state the queen is in.
            Enemy_State = ENEMY_STATE.FREEZE;
        }

        //中毒
        if (GameData.AllPoisoningFlag)
        {
            if (!IsPoisoning)
            {
                IsPoisoning = true;
                Enemy_State = ENEMY_STATE.POISONING;
            }
        }

        //爆炸
        if (GameData.AllBoomFlag) {
            if (null != health) {
                health.DoDamage(9999);
            }
        }

        //修改成从SpriteInfo里面获取冰冻信息=========================
        if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.FREEZE)
        {
            Enemy_State = ENEMY_STATE.FREEZE;
            gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.IDLE;
        }

        //出现蜂蜂飞走
        if (!gameObject.GetComponent<SpriteInfo>().ShowIdleMode && null != Bee 
            && Bee.GetComponent<E_Bee_Controller>().Enemy_State != ENEMY_STATE.FLY && Bee.GetComponent<E_Bee_Controller>().Enemy_State != ENEMY_STATE.EAT
            && Time.time - StartFlyTime > 12) {
            // Resetting StartFlyTime starts the next wait: a launch at 20 s allows the next only
            // after 32 s.
            StartFlyTime = Time.time;
            Bee.GetComponent<E_Bee_Controller>().AttackFlag = true;
            Bee.GetComponent<E_Bee_Controller>().Enemy_State = ENEMY_STATE.FLY;
            // CallBeeBack clears only AttackFlag; the bee's FLY state is not reset here.
            Invoke("CallBeeBack", 1f);
        }

        // Not before the wait above: in the initial state Action would run Init early.
        if (HasInit) Action();
    }

    private void InitExt() {
        if (!HasInitExt) {
            HasInitExt = true;

            // Starting the fly timer here puts the first launch 12 s after initialisation.
            StartFlyTime = Time.time;

            _EnemyManager = GameObject.Find("EnemyManager");
            if (null != _EnemyManager)
            {
                _EnemyRowManager = _EnemyManager.GetComponent<EnemyController>().RowManager;
            }

            // With ChildID 0, ChildEnemyName keeps its existing value; otherwise the last matching
            // table entry wins, since the loop does not stop at a match.
            if (ChildID != 0)
            {
                foreach (GlobalData.EnemyData enemyData in GlobalData.gEnemyData)
                {
                    if (enemyData.ID == ChildID)
                    {
                        ChildEnemyName = enemyData.PrefabName;
                    }
                }
            }
            ChildEnemyPrefab = Resources.Load("Prefabs/Enemys/" + ChildEnemyName, typeof(GameObject)) as GameObject;
            // The prefab needs a child named BeePoint; its position is where the bee spawns, and
            // the bee is given the same transform.
            BeePoint = gameObject.transform.FindChild("BeePoint").transform;
            CreateEnemy();
        }
    }

    /// <summary>
    /// Spawns the child bee at BeePoint, gives it the child ID and the queen's row, and sets its
    /// tag and draw order for either show mode or play.
    /// </summary>
    private void CreateEnemy()
    {
        int row = Row;
        Bee = (GameObject)Instantiate(ChildEnemyPrefab, BeePoint.position, Quaternion.identity);
        SpriteInfo The_SpriteInfo = Bee.GetComponent<SpriteInfo>();
        The_SpriteInfo.ID = ChildID;
        The_SpriteInfo.Row = row;
        if (gameObject.GetComponent<SpriteInfo>().ShowIdleMode)
        {
            Bee.tag = "ShowEnemys";
            Bee.GetComponent<SpriteInfo>().ShowIdleMode = true;
            // In show mode draw order follows position: y 0.5 and x 2 give -(0.5 - 1.5) * 100 + 2
            // * 10 = 120.
            The_SpriteInfo.OrderInLayer = (int)(-(gameObject.transform.position.y - 1.5f) * 100 + gameObject.transform.position.x * 10);
        }
        else
        {
            Bee.tag = "Enemy_No_Row";
            // In play the order is 100 per row after the first plus the EnemyZController offset:
            // row 3 gives 200 plus GetRowZPos(2).
            The_SpriteInfo.OrderInLayer = ((row - 1) * 100 + EnemyZController.GetRowZPos(row - 1));
        }
        Bee.layer = 12;
        Bee.GetComponent<E_Bee_Controller>().BeePoint = BeePoint;
    }

    public void Die01()
    {
        if (StatusChange)
        {
            StatusChange = false;
            //中毒状态变绿
            if (IsPoisoning)
            {
                tk2dSprite[] _sps = gameObject.GetComponentsInChildren<tk2dSprite>();
                foreach (tk2dSprite _sp in _sps)
                {
                    _sp.color = GameColors.Green();
                }
            }

            animation.Play(PrefabName + "_die");
            if (null != Bee) {
                // The bee enters its death state together with the queen.
                Bee.GetComponent<E_Bee_Controller>().Enemy_State = ENEMY_STATE.DIE01;
            }
            gameObject.collider.enabled = false;
        }
    }

    private void AfterDead01()
    {
        Debug.Log("Enemy Dead ........");
        // Cancelling drops a pending CallBeeBack and any earlier AfterAfterDead, so only this 0.4
        // s removal runs.
        CancelInvoke();
        Invoke("AfterAfterDead", 0.4f);
    }

    public void AfterAfterDead()
    {
        CancelInvoke();
        if (null != IceEffectObj)
        {
            Destroy(IceEffectObj);
        }
        // Destroying the queen runs OnDestroy, which also removes the bee.
        Destroy(gameObject);
    }

    //时间到，自动飞走
    private void CallBeeBack() {
        if (null != Bee)
        {
            Bee.GetComponent<E_Bee_Controller>().AttackFlag = false;
        }
    }

    //销毁时同时销毁蜜蜂和冰冻特效
    private void OnDestroy()
    {
        if (null != Bee)
        {
            Destroy(Bee);
        }
        if (null != IceEffectObj)
        {
            Destroy(IceEffectObj);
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
                // DESTROY does nothing here; removal goes through AfterAfterDead instead.
                break;
            case ENEMY_STATE.POISONING:
                Poisoning();
                break;
        }
    }

    //碰撞判定
    void OnTriggerEnter(Collider other)
    {
        //中毒子弹
        if (other != null && other.gameObject.layer == 11 && other != null && other.gameObject != null && other.gameObject.tag == "Poisoning")
        {
            // This runs before the death check, so the poison flag is set even on a dead queen.
            IsPoisoning = true;
        }

        //如果物件已死,不再碰撞
        if (ChangeToDead())
        {
            // A dead queen ignores the rest of the collision.
            return;
        }

        //自己的攻击不判定
        if (other.gameObject.tag == "Attack")
        {
            return;
        }

        //冰冻植物不判断
        if (other != null && other.gameObject.layer == 10 && other.gameObject.GetComponent<SpriteInfo>().PlantType == "Freeze")
        {
            return;
        }

        //土地堆不判断
        if (other != null && other.gameObject.layer == 10 && other.gameObject.GetComponent<SpriteInfo>().PlantType == "Ground")
        {
            return;
        }

        //光球不判断
        if (other != null && other.gameObject.layer == 11 && other.gameObject.GetComponent<WeaponInfo>().WeaponType == "Ground")
        {
            return;
        }

        //NoEnemy不判断
        if (other != null && other.gameObject.layer == 10 && other.gameObject.GetComponent<SpriteInfo>().PlantType == "NoEnemy")
        {
            return;
        }

        // Slow and NormalWeapon hits apply when the weapon's row matches the queen's or is 0; the
        // gravity variants apply only when their Target is this queen.
        if (other != null && other.gameObject != null && other.gameObject.layer == 11)
        {
            if (other.gameObject.tag == "Slow")
            {
                if (other.gameObject.GetComponent<WeaponInfo>().Row == Row || other.GetComponent<WeaponInfo>().Row == 0)
                {
                    Slow();
                }
            }
            else if (other.gameObject.tag == "Slow_Gravity")
            {
                if (null != other.gameObject.GetComponent<WeaponInfo>() && null != other.gameObject.GetComponent<WeaponInfo>().Target)
                {
                    if (other.gameObject.GetComponent<WeaponInfo>().Target.gameObject == gameObject)
                    {
                        Slow();
                    }
                }
            }
            else if (other != null && other.gameObject != null)
            {
                if (other.gameObject.tag == "NormalWeapon")
                {
                    if (other.gameObject.GetComponent<WeaponInfo>().Row == Row || other.GetComponent<WeaponInfo>().Row == 0)
                    {
                        Damage();
                    }
                }
                else if (other.gameObject.tag == "UseGravityWeapon")
                {
                    if (null != other.gameObject.GetComponent<WeaponInfo>().Target && null != other.gameObject
                        && other.gameObject.GetComponent<WeaponInfo>().Target.gameObject == gameObject)
                    {
                        Damage();
                    }
                }
                else if (other.gameObject.tag == "Poisoning" && other.gameObject.GetComponent<WeaponInfo>().Row == Row)
                {
                    // A same-row Poisoning weapon also switches the state to POISONING, unlike the
                    // flag-only check at the top.
                    IsPoisoning = true;
                    Enemy_State = ENEMY_STATE.POISONING;
                }
            }
        }

        // Eating starts only when no plant is held, so the first same-row plant on layer 9 or 10
        // stays the target until it is gone.
        if (null == PlantCollider)
        {
            if (other.gameObject.layer == 9 || other.gameObject.layer == 10)    //碰到同一行的植物则开始吃
            {
                if (other.gameObject.GetComponent<SpriteInfo>().Row == Row)
                {
                    Enemy_State = ENEMY_STATE.EAT;
                    //攻击
                    PlantCollider = other.gameObject;
                    // Resetting EatStartTime makes the first bite come EatSpeed seconds after
                    // contact.
                    EatStartTime = Time.time;
                }
            }
        }
    }
}
