/*
 * Drives a knife-throwing fighter with the same warm-up, row sync and two-pass Action dispatch in
 * FixedUpdate as the other fighters. Start captures four fire points from the fighter's children
 * and the four edge points of the scene's GroundBound object. A normal attack plays _attack1, and
 * Fire_1 spawns knives that are given the right bound. The throw cycle ends only when
 * AfterRecoveryKnife sets AttackEnd, which lets the state fall back to IDLE before the next throw.
 * Crazying_1 spawns knives from all four fire points, each paired with a different bound.
 */
using UnityEngine;
using System;

public class F_Melon_Controller : FighterBase
{
    /// <summary>
    /// Cleared when a throw starts and set again by AfterRecoveryKnife; while it is false,
    /// FixedUpdate keeps the FIGHT state instead of dropping to IDLE.
    /// </summary>
    bool AttackEnd = true;

#region Init
    /// <summary>
    /// World positions captured once in Start; a missing child leaves Vector3.zero.
    /// </summary>
    Vector3 FirePoint1;
    Vector3 FirePoint2;
    Vector3 FirePoint3;
    Vector3 FirePoint4;

    /// <summary>
    /// Positions of the Up, Bottom, Left and Right children of GroundBound, read in Start and
    /// handed to knives as their bound points.
    /// </summary>
    Vector3 EndUp;
    Vector3 EndBottom;
    Vector3 EndLeft;
    Vector3 EndRight;

    void Start()
    {
        StartTime = Time.time;
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.gameObject.name == "FirePoint1")
                FirePoint1 = child.position;
            if (child.gameObject.name == "FirePoint2")
                FirePoint2 = child.position;
            if (child.gameObject.name == "FirePoint3")
                FirePoint3 = child.position;
            if (child.gameObject.name == "FirePoint4")
                FirePoint4 = child.position;
        }
        // GameObject.Find returns null when no object is named GroundBound, so the scene must
        // provide it or Start throws.
        GameObject groundBound = GameObject.Find("GroundBound");
        Transform[] bounds = groundBound.GetComponentsInChildren<Transform>();
        foreach (Transform bound in bounds)
        {
            if (bound.gameObject.name == "Up")
                EndUp = bound.position;
            if (bound.gameObject.name == "Bottom")
                EndBottom = bound.position;
            if (bound.gameObject.name == "Left")
                EndLeft = bound.position;
            if (bound.gameObject.name == "Right")
                EndRight = bound.position;
        }
    }
#endregion

    void FixedUpdate()
    {
        if (GameData._PlayerPause)
            return;

        if (Time.time - StartTime < 0.3f)
            return;

        Init();

        // Follow the ground clip's row and mirror it into SpriteInfo before the row's enemies are
        // queried.
        if (GroundClipObj != null && Row != GroundClipObj.GetComponent<GroundClipController>().Row)
        {
            Row = GroundClipObj.GetComponent<GroundClipController>().Row;
            gameObject.GetComponent<SpriteInfo>().Row = Row;
        }

        if (Fighter_State == FIGHTER_STATE.UPROOT)
        {
            Fighter_State = FIGHTER_STATE.UPROOT;
            Uproot();
            return;
        }

        // Dispatch the state carried over from the previous frame before it is recomputed.
        Action();

        // A dead fighter dispatches DEAD right away in this frame.
        if (health.Dead)
        {
            Fighter_State = FIGHTER_STATE.DEAD;
            Action();
        }

        // Row-tagged enemy query, for example Row 2 reads "EnemyRow_2".
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemyRow_" + Row);

        if (enemies.Length == 0)
            Fighter_State = FIGHTER_STATE.IDLE;
        // Enter FIGHT only from a state other than FIGHT or CRAZY while the row has enemies;
        // otherwise return to IDLE once AttackEnd is set. Example: after a throw (AttackEnd false)
        // the state stays FIGHT; after AfterRecoveryKnife it goes IDLE, and with enemies left the
        // next frame enters FIGHT again.
        if (Fighter_State != FIGHTER_STATE.FIGHT && Fighter_State != FIGHTER_STATE.CRAZY && enemies.Length > 0)  
            Fighter_State = FIGHTER_STATE.FIGHT;
        else if (AttackEnd)
        {
            Fighter_State = FIGHTER_STATE.IDLE;
        }

        if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY)
            Fighter_State = FIGHTER_STATE.CRAZY;

        Action();
    }

    public void RecoveryKnife()
    {
        animation.Play(PrefabName + "_attack3");
    }

    /// <summary>
    /// Ends the throw cycle so FixedUpdate may return to IDLE.
    /// </summary>
    void AfterRecoveryKnife()
    {
        AttackEnd = true;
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

#region Fight
    void OnEnable()
    {
        StatusChange = true;
    }
    /// <summary>
    /// Starts one throw per state change: it clears AttackEnd, plays _attack1 and clears
    /// StatusChange, so later FIGHT dispatches in the same cycle do nothing.
    /// </summary>
    public void Fight()
    {
        if (StatusChange)
        {
            AttackEnd = false;
            animation.Play(PrefabName + "_attack1");
            StatusChange = false;
        }
    }

    /// <summary>
    /// Spawns WeaponCountOneTime knives stepped 0.1 apart. Knife a starts at FirePoint1 plus 0.1·a
    /// in x and y and 0.1 + 0.1·a lower in z; for example a = 2 gives +0.2, +0.2, -0.3. Each knife
    /// gets state 0, the right bound with FirePoint1, this Row and WeaponID, and this melon through
    /// SetMelon.
    /// </summary>
    void Fire_1()
    {
        if (GameData._Win || GameData._Lost)
            return;

        Vector3 StartPoint;
        float NextDistanceX = 0.1f;
        StartPoint = FirePoint1;
        for (int a = 0; a < WeaponCountOneTime; a++)
        {
            GameObject Weapon = (GameObject)Instantiate(WeaponPrefab, new Vector3(StartPoint.x + a * NextDistanceX, StartPoint.y + a * NextDistanceX, StartPoint.z - 0.1f - a * NextDistanceX), Quaternion.identity);
            Weapon.GetComponent<Weapon_MelonKnife>().SetState(0);
            Weapon.GetComponent<Weapon_MelonKnife>().SetStartEndPoint(EndRight, FirePoint1);
            Weapon.GetComponent<Weapon_MelonKnife>().Row = Row;
            Weapon.GetComponent<WeaponInfo>().Row = Row;
            Weapon.GetComponent<Weapon_MelonKnife>().ID = WeaponID;
            Weapon.GetComponent<Weapon_MelonKnife>().SetMelon(gameObject);

            Weapon.SetActive(true);
        }
    }
#endregion
    /// <summary>
    /// Same cleanup as the other fighters: release the clip only if it still holds this object,
    /// destroy the crazy effect and count the loss mark.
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
#region Crazy

    /// <summary>
    /// Crazy volley: for each a, spawns one knife per fire point with states 1 to 4 and bound
    /// points Right, Bottom, Left and Up, using the same 0.1 stepping as Fire_1.
    /// </summary>
    void Crazying_1()
    {
        float NextDistanceX = 0.1f;

        Vector3 StartPoint1 = FirePoint1;
        Vector3 StartPoint2 = FirePoint2;
        Vector3 StartPoint3 = FirePoint3;
        Vector3 StartPoint4 = FirePoint4;
        for (int a = 0; a < WeaponCountOneTime; a++)
        {
            GameObject Weapon1 = (GameObject)Instantiate(WeaponPrefab, new Vector3(StartPoint1.x + a * NextDistanceX, StartPoint1.y + a * NextDistanceX, StartPoint1.z - 0.1f - a * NextDistanceX), Quaternion.identity);
            Weapon1.GetComponent<Weapon_MelonKnife>().SetState(1);
            Weapon1.GetComponent<Weapon_MelonKnife>().SetStartEndPoint(EndRight, FirePoint1);
            Weapon1.GetComponent<Weapon_MelonKnife>().Row = Row;
            Weapon1.GetComponent<WeaponInfo>().Row = Row;
            Weapon1.GetComponent<Weapon_MelonKnife>().ID = WeaponID;
            Weapon1.GetComponent<Weapon_MelonKnife>().SetMelon(gameObject);
            Weapon1.SetActive(true);

            GameObject Weapon2 = (GameObject)Instantiate(WeaponPrefab, new Vector3(StartPoint2.x + a * NextDistanceX, StartPoint2.y + a * NextDistanceX, StartPoint2.z - 0.1f - a * NextDistanceX), Quaternion.identity);
            Weapon2.GetComponent<Weapon_MelonKnife>().SetState(2);
            Weapon2.GetComponent<Weapon_MelonKnife>().SetStartEndPoint(EndBottom, FirePoint2);
            Weapon2.GetComponent<Weapon_MelonKnife>().Row = Row;
            Weapon2.GetComponent<WeaponInfo>().Row = Row;
            Weapon2.GetComponent<Weapon_MelonKnife>().ID = WeaponID;
            Weapon2.GetComponent<Weapon_MelonKnife>().SetMelon(gameObject);
            Weapon2.SetActive(true);

            GameObject Weapon3 = (GameObject)Instantiate(WeaponPrefab, new Vector3(StartPoint3.x + a * NextDistanceX, StartPoint3.y + a * NextDistanceX, StartPoint3.z - 0.1f - a * NextDistanceX), Quaternion.identity);
            Weapon3.GetComponent<Weapon_MelonKnife>().SetState(3);
            Weapon3.GetComponent<Weapon_MelonKnife>().SetStartEndPoint(EndLeft, FirePoint1);
            Weapon3.GetComponent<Weapon_MelonKnife>().ID = WeaponID;
            Weapon3.GetComponent<Weapon_MelonKnife>().SetMelon(gameObject);
            Weapon3.SetActive(true);

            GameObject Weapon4 = (GameObject)Instantiate(WeaponPrefab, new Vector3(StartPoint4.x + a * NextDistanceX, StartPoint4.y + a * NextDistanceX, StartPoint4.z - 0.1f - a * NextDistanceX), Quaternion.identity);
            Weapon4.GetComponent<Weapon_MelonKnife>().SetState(4);
            Weapon4.GetComponent<Weapon_MelonKnife>().SetStartEndPoint(EndUp, FirePoint1);
            Weapon4.GetComponent<Weapon_MelonKnife>().ID = WeaponID;
            Weapon4.GetComponent<Weapon_MelonKnife>().SetMelon(gameObject);
            Weapon4.SetActive(true);
        }
    }
#endregion
}
