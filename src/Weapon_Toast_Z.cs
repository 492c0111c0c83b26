/*
 * Drives a falling projectile. Setting ID loads its stats from the weapon table and starts its
 * first animation. Without a Target it drops straight down until it reaches the height given by
 * SetTager or FindCrazyEnemy; with a Target it homes in on it. Its collider starts disabled and is
 * enabled on arrival. Touching a layer-12 object deals Force damage and plays the second
 * animation, and DestroyWeapon removes the projectile.
 */
using System;
using UnityEngine;

public class Weapon_Toast_Z : MonoBehaviour
{
    public int _ID = 1;
    public int ID
    {
        get { return _ID;}
        // Every assignment to ID runs Init, so the table is re-read each time.
        set
        {
            _ID = value;
            Init();
        }
    }

    public string Name = string.Empty;
    public string PrefabName = string.Empty;
    public string AfterHitPrefabName = string.Empty;
    public string SkillType = string.Empty;
    public int Row;
    public int Force;
    public bool UseGravity = false;
    public float Mass;// 质量
    public float Drag;// 空气阻力
    public float AnimSpeed;   
    public float BreakTime;// 持续时间
    public float SpeedDown = 1f;
    public float MoveSpeed = 100;	
    public float MoveForwardSpeed;
    public float MoveUpSpeed;
    public bool SpecialSkill = false; // 特殊技能
    public float MaxRange;

    private GameObject _GroundRow;
    private GameObject _EnemyRow;

    public GameObject Target;
    public Transform Fighter;
    bool RunOnce = false;


    #region manager
    public GameObject _EnemyManager;
    public GameObject[] _EnemyRowManager;
    #endregion
    bool HasInit = false;
    public GameObject CrazyTarget;
    int Fire_State = 0;
    float TargetX;
    float TargetY;
    float TargetZ;
    bool GetCollidar = false;
    float DestroyY;
    public GameObject SoundManager;
    // Use this for initialization
    void Start ()
    {
        gameObject.collider.enabled = false;
        SoundManager = GameObject.Find("SoundManager");
    }
	
    private void Init()
    {
        // Every entry with this ID is applied in order, so a later duplicate wins. With no match,
        // the fields keep their defaults.
        foreach (GlobalData.FighterWeaponData data in GlobalData.gFighterWeaponData)
        {
            if (data.ID != ID)
            {
                continue;
            }

            Name = data.Name;
            PrefabName = data.PrefabName;
            // Scaled by the player's attack strength and truncated. For example, a table Force of
            // 10 gives 15 with strength 1.5 and 12 with strength 1.25.
            Force = (int)(data.Force *
                          (float)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_ATTACK));
            UseGravity = data.UseGravity;
            Mass = data.Mass;
            Drag = data.Drag;
            AnimSpeed = data.AnimSpeed;
            AfterHitPrefabName = data.AfterHitPrefabName;
            BreakTime = data.BreakTime;
            MoveForwardSpeed = data.MoveForwardSpeed;
            MoveUpSpeed = data.MoveUpSpeed;
            SpecialSkill = data.SpecialSkill;
            SkillType = data.SkillType;
            MaxRange = data.MaxRange;
        }

        #region manager
        _EnemyManager = GameObject.Find("EnemyManager");
        gameObject.animation.Play(PrefabName + "_01");
        // Without an EnemyManager, the row array stays unset.
        if (null != _EnemyManager)
        {
            _EnemyRowManager = _EnemyManager.GetComponent<EnemyController>().RowManager;
        }
        #endregion

        GameObject[] objs = GameObject.FindGameObjectsWithTag("EnemyRow_" + Row);
        HasInit = true;
    }

    void FixedUpdate() 
    {
        if (GameData._PlayerPause)
        {
            return;
        }

        if(null == Target)
        {
            // Stops 0.4 above TargetY. TargetY is 0 until SetTager(float) or FindCrazyEnemy sets
            // it.
            if(gameObject.transform.position.y <= TargetY + 0.4f)
            {
                gameObject.collider.enabled = true;
                gameObject.animation.Play(PrefabName + "_02");
            }
            else
            {
                // Moves MoveUpSpeed units per step, without scaling by time.
                gameObject.transform.position += Vector3.down * MoveUpSpeed;
            }
        }

        if (null != Target)
        {
            #region Y
            if(RunOnce)
            {
                // From the second step on, once the projectile is below DestroyY + 0.2 without a
                // hit, the end animation plays.
                if (gameObject.transform.position.y <= DestroyY + 0.2f && !GetCollidar)
                {
                    gameObject.animation.Play(PrefabName + "_02");
                }
            }

            if(!RunOnce)
            {
                RunOnce = true;
                // DestroyY is captured from the target's height on the first step and is not
                // updated afterwards.
                DestroyY = Target.transform.position.y;
            }
            #endregion

            var x0 = transform.position.x;
            var y0 = transform.position.y;
            var z0 = transform.position.z;

            var x1 = Target.transform.position.x;
            var y1 = Target.transform.position.y;
            var z1 = Target.transform.position.z;

            if (Vector3.Distance(gameObject.transform.position, Target.transform.position) < 0.2f)
            {
                gameObject.collider.enabled = true;
            }
            else if(!GetCollidar)
            {
                // Each step covers 10 * dt of the gap, for example 20% with dt 0.02, so the
                // projectile eases in. Once GetCollidar is set, it stops moving.
                gameObject.transform.position += new Vector3((x1 - x0) * 10f * Time.fixedDeltaTime, (y1 - y0) * 10f * Time.fixedDeltaTime, (z1 - z0) * 10f * Time.fixedDeltaTime);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 12)
        {
            // Setting this halts homing movement in FixedUpdate.
            GetCollidar = true;
            if (null != other.gameObject && null != other.gameObject.GetComponent<Health>())
            {
                SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Hit);
            }
            other.gameObject.GetComponent<Health>().DoDamage(Force);
            gameObject.animation.Play(PrefabName + "_02");
        }
    }

    private void DestroyWeapon()
    {
        // Clears any pending Invoke calls before the object is removed.
        CancelInvoke();
        Destroy(gameObject);
    }

    bool FindCrazyEnemy()
    {
        // Picks a random starting lane. The two loops wrap around, so lanes start to 5 are checked
        // first, then lanes 1 to start - 1.
        int start = (int)UnityEngine.Random.Range(1f, 6f);
        for (int i = start; i <= 5; i++ )
        {
            GameObject[] enemys = GameObject.FindGameObjectsWithTag("EnemyRow_" + i);
            if (enemys.Length > 0)
            {
                // Aims at the first object the tag search returns in that lane.
                TargetX = enemys[0].transform.position.x;
                TargetY = enemys[0].transform.position.y;
                TargetZ = enemys[0].transform.position.z;
                return true;
            }
        }

        for (int i = 1; i < start; i++ )
        {
            GameObject[] enemys = GameObject.FindGameObjectsWithTag("EnemyRow_" + i);
            if (enemys.Length > 0)
            {
                TargetX = enemys[0].transform.position.x;
                TargetY = enemys[0].transform.position.y;
                TargetZ = enemys[0].transform.position.z;
                return true;
            }
        }

        // If no lane has an enemy, the target coordinates are left unchanged.
        return false;
    }


    /// <summary>
    /// Sets only the fall height used when there is no Target.
    /// </summary>
    public void SetTager(float y)
    {
        TargetY = y;
    }
    /// <summary>
    /// Switches FixedUpdate to homing. The first step after this captures DestroyY.
    /// </summary>
    public void SetTager(GameObject target)
    {
        Target = target;
    }
}
