/*
 * Runs a stationary pupa enemy. After 0.5 s it loads its stats once and plays a placement clip,
 * then idles with one of four clips chosen by how much health remains. From 2 s on each step also
 * checks for death, which plays the die clip; AfterDead01 waits 0.4 s, clears the ground tile's
 * enemy reference and destroys the object. Idle and AfterIdle share AnimChangeFlag and AnimIndex
 * so that a band's clip does not restart while it plays or after it has played.
 */
using UnityEngine;

public class E_Pupa_Controller : EnemyBase {

    //记录动作的状态
    public bool AnimChangeFlag;
    public int AnimIndex;     //记录当前跳转到的动作index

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

        //按时间是否需要自我销毁
        if((Time.time - StartTime) > 2f)
        {
            // From 2 s on, death is checked and the state machine runs each step, in addition to
            // the run below.
            ChangeToDead();
            Action();
        }

        //等待环境初始化
        if ((Time.time - StartTime) > 0.5f)
        {
            Init();

            //状态设置
            if (Enemy_State == ENEMY_STATE.IDLE)
            {
                Enemy_State = ENEMY_STATE.IDLE;
            }

            Action();
        }
    }

    //状态机
    private void Action()
    {
        if (GameData._Win || GameData._Lost)
        {
            return;
        }

        // In show mode only the idle handling runs, whatever the state.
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
            case ENEMY_STATE.DIE01:
                Die();
                break;
            case ENEMY_STATE.PUT:
                Put();
                break;
            case ENEMY_STATE.DESTROY:
                Destroy(gameObject);
                break;
            case ENEMY_STATE.POISONING:
                Poisoning();
                break;
        }
    }

    /// <summary>
    /// Hides the inherited Init; HasInit makes it run once, and it leaves the pupa in PUT.
    /// </summary>
    private new void Init()
    {
        if (!HasInit)
        {
            HasInit = true;
            ID = gameObject.GetComponent<SpriteInfo>().ID;
            Row = gameObject.GetComponent<SpriteInfo>().Row;
            // Copies stats from the first entry in GlobalData.gEnemyData whose ID matches the
            // SpriteInfo ID; with no match, the fields keep their prior values.
            for (var i = 0; i < GlobalData.gEnemyData.Count; i++)
            {
                if (GlobalData.gEnemyData[i].ID == ID)
                {
                    Name = GlobalData.gEnemyData[i].Name;
                    HP = GlobalData.gEnemyData[i].HP;
                    Force = GlobalData.gEnemyData[i].Force;
                    PrefabName = GlobalData.gEnemyData[i].PrefabName;
                    MoveSpeed = GlobalData.gEnemyData[i].MoveSpeed;
                    gameObject.GetComponent<SpriteInfo>().MoveSpeed = MoveSpeed;
                    EatSpeed = GlobalData.gEnemyData[i].EatSpeed;
                    ParentID = GlobalData.gEnemyData[i].ParentID;
                    ToolID = GlobalData.gEnemyData[i].ToolID;
                    SkillCount = GlobalData.gEnemyData[i].SkillCount;
                    Skill01ID = GlobalData.gEnemyData[i].Skill01ID;
                    Skill01Name = GlobalData.gEnemyData[i].Skill01Name;
                    Skill02ID = GlobalData.gEnemyData[i].Skill02ID;
                    Skill02Name = GlobalData.gEnemyData[i].Skill02Name;
                    Skill03ID = GlobalData.gEnemyData[i].Skill03ID;
                    Skill03Name = GlobalData.gEnemyData[i].Skill03Name;
                    ShowName = GlobalData.gEnemyData[i].ShowName;
                    Description = GlobalData.gEnemyData[i].Description;
                    break;
                }
            }
            _EnemyManager = GameObject.Find("EnemyManager");
            tk2dSprite[] _sps = gameObject.GetComponentsInChildren<tk2dSprite>();
            foreach (tk2dSprite _sp in _sps)
            {
                // Every child sprite takes the SpriteInfo sorting order, so all parts of the pupa
                // share one draw order.
                _sp.SortingOrder = gameObject.GetComponent<SpriteInfo>().OrderInLayer;
            }

            health = gameObject.GetComponent<Health>();
            // Health starts from the HP just copied from the table.
            health.SetHealth(HP);

            ShadowPrefab = Resources.Load("Prefabs/Enemys/Shadow", typeof(GameObject)) as GameObject;
            gameObject.layer = 12;
            // The shadow sits at z 0.05 and is parented, so it follows the pupa and is destroyed
            // with it.
            GameObject Shadow = (GameObject)(Instantiate(ShadowPrefab, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0.05f), Quaternion.identity));
            Shadow.transform.parent = gameObject.transform;

            // PUT makes the next Action call play the placement clip.
            Enemy_State = ENEMY_STATE.PUT;
        }
    }

    public void Put() {
        // Plays only when StatusChange is set, and clears it, so the clip starts once rather than
        // every step.
        if (StatusChange)
        {
            StatusChange = false;
            //播放放置动作
            animation.Play(PrefabName + "_put");
        }
    }

    private void AfterPut() {
        Enemy_State = ENEMY_STATE.IDLE;
    }

    public void Idle()
    {
        if (StatusChange)
        {
            StatusChange = false;
            //如果触发到换动作的地方,播放新的动画
            if (null != health && health.HealthChange)
            {
                // This local hides the inherited HP field, so the bands use the Health component's
                // HP. With HP 100: 100 to 76 plays idle1, 75 to 51 idle2, 50 to 26 idle3 and 25 to
                // 2 idle4; (int)(100 * 0.01) is 1, so at 1 or below no clip is chosen.
                int HP = health.HP;
                // A band starts only when AnimChangeFlag is clear, that is once AfterIdle has run
                // for the previous clip, and only if it differs from AnimIndex.
                if (health.HealthPoint <= HP && health.HealthPoint > (int)(HP * 0.75f) && !AnimChangeFlag && AnimIndex != 1)
                {
                    Debug.Log("playing idle1..........");
                    animation.Play(PrefabName + "_idle1");
                    AnimChangeFlag = true;
                }
                else if (health.HealthPoint <= (int)(HP * 0.75f) && health.HealthPoint > (int)(HP * 0.5f) && !AnimChangeFlag && AnimIndex != 2)
                {
                    Debug.Log("playing idle2..........");
                    animation.Play(PrefabName + "_idle2");
                    AnimChangeFlag = true;
                }
                else if (health.HealthPoint <= (int)(HP * 0.5f) && health.HealthPoint > (int)(HP * 0.25f) && !AnimChangeFlag && AnimIndex != 3)
                {
                    Debug.Log("playing idle2..........");
                    animation.Play(PrefabName + "_idle3");
                    AnimChangeFlag = true;
                }
                else if (health.HealthPoint <= (int)(HP * 0.25f) && health.HealthPoint > (int)(HP * 0.01f) && !AnimChangeFlag && AnimIndex != 4)
                {
                    Debug.Log("playing idle2..........");
                    animation.Play(PrefabName + "_idle4");
                    AnimChangeFlag = true;
                }

                // The health change is consumed even when no band switched, so the next switch
                // waits for another change.
                health.HealthChange = false;
            }
        }
    }

    /// <summary>
    /// index sets AnimIndex so the same band is not played again and starts the looping "_idleN_A"
    /// clip.
    /// </summary>
    private void AfterIdle(int index) {
        // Clearing the flag lets Idle choose a new band again.
        AnimChangeFlag = false;
        AnimIndex = index;
        animation.Play(PrefabName + "_idle" + index + "_A");
    }

    public void Die()
    {
        if (StatusChange)
        {
            StatusChange = false;

            animation.Play(PrefabName + "_die");
            // With the collider off, a dying pupa gets no more trigger contacts.
            gameObject.collider.enabled = false;
        }
    }

    /// <summary>
    /// Moves to DIE01 once Health reports death and returns that flag; without a Health component
    /// it returns false and changes nothing.
    /// </summary>
    public bool ChangeToDead()
    {
        if (null != health)
        {
            if (health.Dead)
            {
                Enemy_State = ENEMY_STATE.DIE01;
            }
        }
        if (null != health)
        {
            return health.Dead;
        }
        return false;
    }

    private void AfterDead01() {
        Debug.Log("Enemy Dead ........");
        // Invoke finds the method by name, so renaming AfterAfterDead breaks the delayed removal.
        Invoke("AfterAfterDead", 0.4f);
    }

    private void AfterAfterDead() {
        // Clears the ground tile's reference to this enemy before the object is destroyed.
        gameObject.GetComponent<SpriteInfo>().GroundClipObj.GetComponent<GroundClipController>().EnemyObj = null;
        Destroy(gameObject);
    }

    //碰撞判定
    void OnTriggerEnter(Collider other)
    {
        //中毒子弹
        if (other != null && other.gameObject.layer == 11 && other != null && other.gameObject != null && other.gameObject.tag == "Poisoning")
        {
            // This runs before the death check, so the poison flag is set even on a dead pupa.
            IsPoisoning = true;
        }

        //如果物件已死,不再碰撞
        if (ChangeToDead())
        {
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

        //NoEnemy不判断
        if (other != null && other.gameObject.layer == 10 && other.gameObject.GetComponent<SpriteInfo>().PlantType == "NoEnemy")
        {
            return;
        }
    }
}
