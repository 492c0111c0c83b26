/*
 * Runs a snail enemy once per physics tick. After a 0.2 s start delay it initialises, dispatches
 * its state through Action, moves left while walking, and damages the plant in contact while
 * eating. A repeating timer opens a window of EatSunTime seconds after a random 6 to 10 s wait;
 * during that window, if energy objects exist and no plant is in contact, the snail enters
 * GETSUNLIGHT and claims every unclaimed energy. Global freeze, poison and blast flags are then
 * applied, and Freeze schedules UnFreeze, which restores the state saved in BeforeFreeze.
 */
using UnityEngine;

public class E_Snail_Controller : EnemyBase {
    /// <summary>
    /// Start time of the current sunlight cycle; it is reset to the current time when each grab
    /// window ends.
    /// </summary>
    public float SunStartTime;
    /// <summary>
    /// Random wait, between 6 and 10 s, from SunStartTime until the grab window opens.
    /// </summary>
    public float SunTime;
    /// <summary>
    /// Set when the timer is reset and cleared while a window is open or when GetSunLight starts.
    /// </summary>
    public bool RunOnce;
    /// <summary>
    /// Length of the grab window in seconds: with SunTime 7 the window runs from 7 to 12 s after
    /// SunStartTime.
    /// </summary>
    public float EatSunTime = 5f;
	// Use this for initialization
	void Start () {
	        // StartTime is the spawn time that the 0.2 s and 3 s delays in FixedUpdate are
	        // measured from.
	        StartTime=Time.time;
            SunStartTime = StartTime;
            SunTime = Random.Range(6f, 10f);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        if (GameData._PlayerPause)
        {
            return;
        } 
        // Init is called on every tick past the 0.2 s delay, not only the first.
        if (Time.time - StartTime > 0.2f)
        {
            Init();
            Action();
            if (Enemy_State == ENEMY_STATE.WALK)
            {
                // The step is applied per physics tick, so MoveSpeed is a distance per
                // FixedUpdate, not per second.
                gameObject.transform.position += Vector3.left * MoveSpeed;
            }
            if (Enemy_State == ENEMY_STATE.EAT)
            {
                // EatStartTime is only reset after a hit, so with EatSpeed 1 the plant takes Force
                // damage at most once a second.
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
                // A destroyed plant compares equal to null in Unity, so the snail walks on once
                // its target is gone.
                if (null == PlantCollider)
                {
                    EatPlant = false;
                    Debug.Log("walk again..................");
                    PlantCollider = null;
                    Enemy_State = ENEMY_STATE.WALK;
                }
            }

            // Both comparisons are strict, so at exactly SunTime or SunTime + EatSunTime neither
            // branch runs on that tick.
            if (Time.time - SunStartTime > SunTime && Time.time - SunStartTime < SunTime + EatSunTime)
            {
                RunOnce = false;
                GameObject[] energies = GameObject.FindGameObjectsWithTag("Energy");
                // The state is set on every tick of the window while energy exists, overriding
                // WALK but not an active plant contact.
                if (energies.Length > 0 && PlantCollider==null)
                {
                    Enemy_State = ENEMY_STATE.GETSUNLIGHT;
                    foreach (GameObject energy in energies)
                    {
                        // SnailGetFlag makes each energy claimable once, so the first snail to
                        // reach an unclaimed energy takes it and points SnailPoint at its own
                        // transform.
                        if (energy != null && !energy.GetComponent<EnergyInfo>().SnailGetFlag)
                        {
                            energy.GetComponent<EnergyInfo>().SnailGetFlag = true;
                            energy.GetComponent<EnergyInfo>().SunWait = true;
                            energy.GetComponent<EnergyInfo>().SnailPoint = gameObject.transform;
                        }
                    }
                }
            }
            else if (Time.time - SunStartTime > SunTime + EatSunTime)
            {
                // RunOnce is cleared while the window is open, so the timer is reset once at the end
                // of each window, with or without a grab.
                if (!RunOnce)
                {
                    RunOnce = true;
                    SunStartTime = Time.time;
                    SunTime = Random.Range(6f, 10f);
                    // Only a grab ends here: a snail that is eating keeps at its plant.
                    if (gameObject.GetComponent<SpriteInfo>().ShowIdleMode)
                    {
                        Enemy_State = ENEMY_STATE.IDLE;
                    }
                    else if (Enemy_State == ENEMY_STATE.GETSUNLIGHT)
                    {
                        Enemy_State = ENEMY_STATE.WALK;
                    }
                }
            }
        }
        // From 3 s after Start onward, ChangeToDead is called on every tick.
        if (Time.time - StartTime > 3f)
        {
            ChangeToDead();
        }
        // The state check keeps a frozen snail from being re-set to FREEZE on each tick the global
        // flag holds.
        if (GameData.AllFreezeFlag && Enemy_State != ENEMY_STATE.FREEZE)
        {
            Enemy_State = ENEMY_STATE.FREEZE;
        }
        // IsPoisoning limits the global poison to one state change per snail.
        if (GameData.AllPoisoningFlag && !IsPoisoning)
        {
            IsPoisoning = true;
            Enemy_State = ENEMY_STATE.POISONING;
        }
        if (GameData.AllBoomFlag && health != null)
        {
            health.DoDamage(9999);
        }
        // The sprite's freeze status is consumed here: it is reset to IDLE so it switches the
        // state once.
        if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.FREEZE)
        {
            Enemy_State = ENEMY_STATE.FREEZE;
            gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.IDLE;
        }
        // Action is called a second time so states set above take effect within the same tick.
        // Not before the wait above: in the initial state Action would run Init early.
        if (HasInit) Action();
	}
    /// <summary>
    /// Dispatches the current state to its handler; nothing runs after a win or loss, and
    /// ShowIdleMode forces Idle regardless of the state.
    /// </summary>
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
            case ENEMY_STATE.GETSUNLIGHT:
                GetSunLight();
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
    /// Starts the sunlight animation only on the first call after a state change, guarded by
    /// StatusChange.
    /// </summary>
    void GetSunLight()
    {
        if (StatusChange)
        {
            StatusChange = false;
            animation.Play(PrefabName + "_selfdom");
			RunOnce = false;
        }
    }

    /// <summary>
    /// On a state change, tints all child sprites blue, spawns one ice effect, halts the animation
    /// clip of the state in _Org_Enemy_State and schedules UnFreeze.
    /// </summary>
    public void Freeze()
    {
        if (StatusChange)
        {
            StatusChange = false;
            tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
            foreach (tk2dSprite sprite in sprites)
            {
                sprite.color = GameColors.Blue();
            }
            // IceEffectObj is reused, so repeated freezes do not stack ice effects.
            if (IceEffectObj == null)
            {
                IceEffectObj = (GameObject)Instantiate(IceEffectPrefab, gameObject.transform.position + Vector3.down * 0.1f, Quaternion.identity);
            }
            if (_Org_Enemy_State == ENEMY_STATE.WALK)
            {
                animation[PrefabName + "_walk"].speed = 0;
            }
            if (_Org_Enemy_State == ENEMY_STATE.EAT)
            {
                animation[PrefabName + "_attack"].speed = 0;
            }
            if (_Org_Enemy_State == ENEMY_STATE.GETSUNLIGHT)
            {
                animation[PrefabName + "_selfdom"].speed = 0;
            }
            // Invoke calls UnFreeze by name after 8.1 s of game time.
            Invoke("UnFreeze", 8.1f);
        }
    }
    /// <summary>
    /// Undoes Freeze: restores white tint, removes the ice effect and resumes the clip and state
    /// saved in BeforeFreeze; for any state other than WALK, EAT or GETSUNLIGHT, Enemy_State is
    /// left as it is.
    /// </summary>
    public void UnFreeze()
    {
        tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
        foreach (tk2dSprite sprite in sprites)
        {
            sprite.color = GameColors.White();
        }
        if (IceEffectObj != null)
        {
            Destroy(IceEffectObj);
            IceEffectObj = null;
        }
        if (BeforeFreeze == ENEMY_STATE.WALK)
        {
            animation[PrefabName + "_walk"].speed = 1;
            Enemy_State = ENEMY_STATE.WALK;
        }
        if (BeforeFreeze == ENEMY_STATE.EAT)
        {
            animation[PrefabName + "_attack"].speed = 1;
            Enemy_State = ENEMY_STATE.EAT;
        }
        if (BeforeFreeze == ENEMY_STATE.GETSUNLIGHT)
        {
            animation[PrefabName + "_selfdom"].speed = 1;
            Enemy_State = ENEMY_STATE.GETSUNLIGHT;
        }
    }


}
