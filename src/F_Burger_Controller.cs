/*
 * Runs a melee burger fighter that strikes enemies on either side of its row and has a
 * tap-triggered crazy mode. Child sensor scripts set the FindedEnemy flags and count hits.
 * FixedUpdate turns those flags, FireRate and crazy status into a state that Action dispatches,
 * both before and after that choice. Fight starts a left or right attack, and tap or finger-up
 * input either uproots the fighter or starts crazy mode.
 */
using UnityEngine;

public class F_Burger_Controller : FighterBase
{
    private float Burger_StartTime;
    private float Burger_FireStartTime;
    private bool BeginCrazy;
    private bool OKForNext_Burger;

    /// <summary>
    /// Set by the side sensors; right is tried first when an attack starts, and both flags are
    /// cleared after each attack.
    /// </summary>
    public bool FindedEnemyRight;
    public bool FindedEnemyLeft;
    /// <summary>
    /// True while an attack on that side runs; the sensors deal damage only while their side's flag
    /// is set.
    /// </summary>
    public bool FightRight;
    public bool FightLeft;
    public bool FightCrazy;
    /// <summary>
    /// Stay counters raised by the sensors and reset in Fight, so only the count reaching 1 deals
    /// damage.
    /// </summary>
    public int FightCountLeft;
    public int FightCountRight;
    /// <summary>
    /// Armed by SetCrazyAttack and consumed by the attack trigger after one hit, or cleared when
    /// crazy mode ends.
    /// </summary>
    public bool CrazyAttack;

	void Start () {
        Burger_StartTime = Time.time;
	}

    void FixedUpdate()
    {
        if(GameData._PlayerPause)
        {
            return;
        }
        
        if(Time.time-Burger_StartTime < 0.3f)
        {
            return;
        }

        Init();

        if (GroundClipObj != null && Row != GroundClipObj.GetComponent<GroundClipController>().Row)
        {
            Row = GroundClipObj.GetComponent<GroundClipController>().Row;
            gameObject.GetComponent<SpriteInfo>().Row = Row;
        }

        if (health.Dead)
        {
            Fighter_State = FIGHTER_STATE.DEAD;
        }

        if (Fighter_State == FIGHTER_STATE.UPROOT)
        {
            Fighter_State = FIGHTER_STATE.UPROOT;
            Uproot();
            return;
        }

        Action();

        // No enemy on either side means IDLE. Otherwise FIGHT starts once FireRate has passed:
        // with FireRate 1.0 and a last attack at 5.0, that is after 6.0, and a finished attack
        // before then returns to IDLE.
        if (!FindedEnemyRight && !FindedEnemyLeft)
        {
            Fighter_State = FIGHTER_STATE.IDLE;
        }
        else if (Time.time - Burger_FireStartTime > FireRate)
        {
            Fighter_State = FIGHTER_STATE.FIGHT;
        }
        else if (OKForNext_Burger)
        {
            Fighter_State = FIGHTER_STATE.IDLE;
        }

        // Crazy status overrides the choice above. The CrazyController's finish flag, cleared as
        // it is read, in turn overrides crazy.
        if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY)
        {
            Fighter_State = FIGHTER_STATE.CRAZY;
        }

        if (gameObject.GetComponent<CrazyController>().FlagFinishCrazy)
        {
            gameObject.GetComponent<CrazyController>().FlagFinishCrazy = false;
            Fighter_State = FIGHTER_STATE.IDLE;
        }

        Action();
    }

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

    void OnEnable()
    {
        StatusChange = true;
    }

    private void SetCrazyAttack()
    {
        CrazyAttack = true;
    }

    private void AfterPut_Burger()
    {
        Fighter_State = FIGHTER_STATE.IDLE;
        StatusChange = false;
        OKForNext_Burger = true;
    }

    /// <summary>
    /// Acts only while StatusChange is true and clears it once an attack starts, so repeated FIGHT
    /// steps do not restart the animation. If neither side is flagged, it only resets the counters
    /// and the timer.
    /// </summary>
    public void Fight()
    {
        if (StatusChange)
        {
            OKForNext_Burger = false;

            FightCountLeft = 0;
            FightCountRight = 0;

            Burger_FireStartTime = Time.time;

            // Right is checked before left, so with both flags set the right attack plays.
            if (FindedEnemyRight)
            {
                animation.Play(PrefabName + "_attack_01");
                FightRight = true;
                StatusChange = false;
                return;
            }
            if (FindedEnemyLeft)
            {
                animation.Play(PrefabName + "_attack");
                FightLeft = true;
                StatusChange = false;
                return;
            }
        }
    }

    /// <summary>
    /// Clears both side flags, so the sensors must detect an enemy again before the next attack.
    /// </summary>
    private void AfterFire_Burger()
    {
        FindedEnemyLeft = false;
        FindedEnemyRight = false;
        FightLeft = false;
        FightRight = false;

        StatusChange = false;
        Fighter_State = FIGHTER_STATE.IDLE;
        OKForNext_Burger = true;
    }

    /// <summary>
    /// With the shovel selected, this uproots the fighter unless it is crazy and clears the
    /// selection. With the skill selected, a fighter that is already crazy just clears the
    /// selection; otherwise it enters crazy mode, sets BeginCrazy and spends sugar through
    /// SkillBarManager.
    /// </summary>
    void OnTap(TapGesture gesture)
    {
        if (gesture.Selection == gameObject)
        {
            if (UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SHOVEL)
            {
                if (Fighter_State != FIGHTER_STATE.CRAZY)
                {
                    Fighter_State = FIGHTER_STATE.UPROOT;
                    Uproot();

                    UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
                }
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
    /// Applies the same shovel and skill handling as OnTap when the finger is released.
    /// </summary>
    void OnFingerUp(FingerUpEvent e)
    {
        if (e.Selection == gameObject)
        {
            if (UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SHOVEL)
            {
                if (Fighter_State != FIGHTER_STATE.CRAZY)
                {
                    Fighter_State = FIGHTER_STATE.UPROOT;
                    Uproot();

                    UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
                }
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
    /// BeginCrazy makes CrazyController.Crazy run once per activation. When SpriteInfo leaves
    /// CRAZY, the fighter returns to IDLE and any pending CrazyAttack is dropped.
    /// </summary>
    public void Crazy()
    {
        if (BeginCrazy)
        {
            BeginCrazy = false;
            gameObject.GetComponent<CrazyController>().Crazy();
        }
        if (gameObject.GetComponent<SpriteInfo>().Artor_Status != ARTOR_STATUS.CRAZY)
        {
            Fighter_State = FIGHTER_STATE.IDLE;
            CrazyAttack = false;
        }
    }

    /// <summary>
    /// Unlinks the ground clip only if it still holds this fighter, destroys the crazy effect
    /// object and adds a loss mark.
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
