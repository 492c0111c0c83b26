/*
 * Drives a ranged fighter that fires projectiles along its row and has a crazy mode that sprays
 * randomized and special projectiles. FixedUpdate waits out a short start delay and syncs the row
 * from the ground clip. It then picks a state from enemy presence, fire rate and crazy status, and
 * runs Action both before and after that choice. The helper methods spawn projectiles from the
 * points cached in Start or return the fighter to IDLE.
 */
using UnityEngine;

public class F_BurShooter_Controller : FighterBase {

    private float F_BurShooter_FireStartTime;
    /// <summary>
    /// Set after a put or volley finishes, so a row with enemies falls back to IDLE between shots.
    /// </summary>
    private bool F_BurShooter_OKForNext;
    /// <summary>
    /// Time crazy mode began, or 0 outside it; Action resets it to 0 in PUT, IDLE and FIGHT.
    /// </summary>
    private float F_BurShooter_CrazyBeginTime;
    private Vector3 F_BurShooter_FirePoint;
    private Vector3 F_BurShooter_CrazyFirePoint;
	void Start () {
        StartTime = Time.time;

        // These are world positions read once here; a missing child leaves its point at
        // Vector3.zero.
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
        {
            if (child.gameObject.name == "FirePoint")
            {
                F_BurShooter_FirePoint = child.position;
            }
            else if (child.gameObject.name == "CrazyFirePoint")
            {
                F_BurShooter_CrazyFirePoint = child.position;
            }
        }

        StatusChange = true;
	}

    void FixedUpdate()
    {
        if(GameData._PlayerPause)
        {
            return;
        }

        if (Time.time - StartTime < 0.3f)
        {
            return;
        }

        Init();

        // Keeps Row and the SpriteInfo row, which spawned weapons copy, equal to the ground clip's
        // row.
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

        // This first Action runs the state as it stands, including a DEAD just set. The call at
        // the end runs the state chosen below in the same step.
        Action();

        // Enemies in a row are tagged EnemyRow_ plus the row number, so row 2 looks up EnemyRow_2.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemyRow_" + Row);
        if (enemies.Length == 0)
        {
            Fighter_State = FIGHTER_STATE.IDLE;
        }

        if (enemies.Length > 0)
        {
            // Example: with FireRate 1.5 and a last volley at 10.0, FIGHT is chosen from 11.6
            // onward. A gravity weapon stays IDLE here instead.
            if (Time.time - F_BurShooter_FireStartTime > FireRate)
            {
                if (!WeaponUseGravity)
                {
                    Fighter_State = FIGHTER_STATE.FIGHT;
                }
                else
                {
                    Fighter_State = FIGHTER_STATE.IDLE;
                }
            }
            else if (F_BurShooter_OKForNext)
            {
                Fighter_State = FIGHTER_STATE.IDLE;
            }
        }

        // Crazy status overrides any state picked above. The CrazyController's finish flag,
        // consumed once here, in turn overrides crazy.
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
                F_BurShooter_CrazyBeginTime = 0;
                Put();
                break;
            case FIGHTER_STATE.IDLE:
                F_BurShooter_CrazyBeginTime = 0;
                Idle();
                break;
            case FIGHTER_STATE.FIGHT:
                F_BurShooter_CrazyBeginTime = 0;
                Fight();
                break;
            case FIGHTER_STATE.CRAZY:
                if (F_BurShooter_CrazyBeginTime == 0)
                {
                    F_BurShooter_CrazyBeginTime = Time.time;
                }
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

    private void F_BurShooter_AfterPut()
    {
        Fighter_State = FIGHTER_STATE.IDLE;
        StatusChange = false;
        F_BurShooter_OKForNext = true;
    }

    private void F_BurShooter_Fire()
    {
        if (GameData._Win || GameData._Lost)
        {
            return;
        }

        F_BurShooter_FireStartTime = Time.time;

        Vector3 Pos = F_BurShooter_FirePoint;

        // Each extra projectile is offset by SpaceUD. With i = 1, x and y drop by 0.2 and z
        // becomes Pos.z + 0.1 instead of Pos.z - 0.1; a count of 0 spawns nothing.
        float SpaceUD = -0.2f;

        for (int i = 0; i < WeaponCountOneTime; i++)
        {
            GameObject weapon = (GameObject)Instantiate(WeaponPrefab, new Vector3(Pos.x + i * SpaceUD, Pos.y + i * SpaceUD, Pos.z - 0.1f - i * SpaceUD), Quaternion.identity);
            weapon.GetComponent<WeaponBase>().Row = Row;
            weapon.GetComponent<WeaponInfo>().Row = Row;
            weapon.GetComponent<WeaponBase>().ID = WeaponID;
            weapon.SetActive(true);
        }
    }

    private void F_BurShooter_AfterFire()
    {
        StatusChange = false;
        Fighter_State = FIGHTER_STATE.IDLE;
        F_BurShooter_OKForNext = true;
    }

    /// <summary>
    /// Spawns one projectile with a random speed value in [0, 0.05]. Its y offset is -(0.2 +
    /// Deviation), with Deviation in [-0.2, 0.2], so it appears up to 0.4 below the fire point.
    /// </summary>
    private void F_BurShooter_Crazying()
    {
        float RandomForce = Random.value * 0.05f;
        float Deviation = Random.value * 0.2f;
        float RandomUp = Random.value;

        RandomUp = Random.value;

        if (RandomUp < 0.5f)
        {
            Deviation = -Deviation;
        }

        GameObject weapon = (GameObject)Instantiate(WeaponPrefab, F_BurShooter_FirePoint + Vector3.back * 0.1f + Vector3.down * Deviation + Vector3.down * 0.2f, Quaternion.identity);
        weapon.GetComponent<WeaponBase>().Row = Row;
        weapon.GetComponent<WeaponInfo>().Row = Row;
        weapon.GetComponent<WeaponBase>().ID = WeaponID;
        weapon.GetComponent<WeaponBase>().SetRandomSpeed(RandomForce);
        weapon.SetActive(true);
    }

    private void F_BurShooter_Crazying1()
    {
        // Switches to the _crazy2 animation once 1.5 seconds or less of CrazyTime remain; with
        // CrazyTime 5 and a start at 10.0, that happens from 13.5.
        if (CrazyTime - (Time.time - F_BurShooter_CrazyBeginTime) <= 1.5f)
        {
            animation.Play(PrefabName + "_crazy2");
        }
    }

    private void F_BurShooter_Crazying2()
    {
        GameObject weapon = (GameObject)Instantiate(CrazyWeaponPrefab, F_BurShooter_CrazyFirePoint, Quaternion.identity);
        weapon.GetComponent<WeaponBase>().Row = Row;
        weapon.GetComponent<WeaponInfo>().Row = Row;
        weapon.GetComponent<WeaponBase>().ID = CrazyWeaponID;
        weapon.SetActive(true);
    }

    /// <summary>
    /// Clears the ground clip's link only if it still points here, removes the crazy effect object
    /// and adds one loss mark in GameData.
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
