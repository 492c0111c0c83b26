/*
 * Controls a bee enemy that waits at BeePoint, flies to a plant, eats it and returns. One second
 * after Start it initialises, then runs the shared EnemyBase state machine through Action each
 * fixed step. Global freeze, poisoning and bomb flags, and the sprite's freeze status, override
 * the state. Fly scans the ground grid for a plant when StatusChange and AttackFlag are set and
 * moves toward it until it is close enough to EAT; otherwise it returns to BeePoint and goes IDLE.
 * AfterEat removes the plant and resumes flying.
 */
using System;
using UnityEngine;

public class E_Bee_Controller : EnemyBase
{
    public Transform BeePoint;
    public bool HasInitExt = false;
    public GameObject PlantObj;
    public bool AttackFlag = false;
    // Use this for initialization
    void Start()
    {
        StartTime = Time.time;
        // The collider stays off here, and this class never turns it back on.
        gameObject.collider.enabled = false;
    }

    void FixedUpdate()
    {
        // While paused nothing advances, including the global-flag checks below.
        if (GameData._PlayerPause)
        {
            return;
        }

        if (Time.time - StartTime > 1)
        {
            Init();
            InitExt();
            Action();
            if (Enemy_State == ENEMY_STATE.IDLE && null != BeePoint)
            {
                // While idle, the bee is pinned to BeePoint every step.
                gameObject.transform.position = BeePoint.transform.position;
            }
        }

        if (GameData.AllFreezeFlag && Enemy_State != ENEMY_STATE.FREEZE)
        {
            Enemy_State = ENEMY_STATE.FREEZE;
        }

        if (GameData.AllPoisoningFlag && !IsPoisoning)
        {
            IsPoisoning = true;
            // IsPoisoning stops this from re-entering POISONING every step while the flag stays
            // on.
            Enemy_State = ENEMY_STATE.POISONING;
        }

        // A flying bee is not affected by the global bomb.
        if (GameData.AllBoomFlag && Enemy_State != ENEMY_STATE.FLY)
        {
            if(null != health)
            {
                health.DoDamage(9999);
            }
        }

        if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.FREEZE)
        {
            Enemy_State = ENEMY_STATE.FREEZE;
            // The sprite flag is consumed here, so the switch to FREEZE happens once per request.
            gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.IDLE;
        }
        // Action runs twice in a step once the first second has passed.
        // Not before the wait above: in the initial state Action would run Init early.
        if (HasInit) Action();
    }

    private void InitExt()
    {
        if (!HasInitExt)
        {
            HasInitExt = true;
            _GroundManager = GameObject.Find("GroundManager");
            Enemy_State = ENEMY_STATE.IDLE;
            // Shrinks the shadow to a quarter of its size and makes it half transparent.
            shadow.GetComponent<tk2dSprite>().scale = new Vector3(0.25f, 0.25f, 1);
            shadow.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.5f);
        }
    }

    private void Action()
    {
        if (GameData._Win || GameData._Lost)
        {
            return;
        }

        // ShowIdleMode overrides every state, including DESTROY.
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

    private void Fly()
    {
        gameObject.animation.Play(PrefabName + "_walk");

        if (StatusChange && AttackFlag)
        {
            StatusChange = false;
            // Columns are searched from 9 down to 1 and lanes from 0 to 4. The plant with the
            // highest column index, in the lowest lane of that column, is chosen.
            for (int i = 9; i >= 1; i--)
            {
                GameObject[] curClips = _GroundManager.GetComponent<GroundController>().GetCurColClips(i);
                for (int j = 0; j < 5; j++)
                {
                    if (curClips[j].GetComponent<GroundClipController>().PlantObj != null)
                    {
                        PlantObj = curClips[j].GetComponent<GroundClipController>().PlantObj;
                        break;
                    }
                }
                if (PlantObj != null)
                {
                    break;
                }
            }
            if (PlantObj == null)
            {
                // If no plant is found, the flag is restored so the search repeats on the next
                // step.
                StatusChange = true;
            }
        }

        

        if (null != PlantObj)
        {
            var x0 = gameObject.transform.position.x;
            var y0 = gameObject.transform.position.y;
            var z0 = gameObject.transform.position.z;

            var x1 = PlantObj.transform.position.x;
            var y1 = PlantObj.transform.position.y;
            var z1 = PlantObj.transform.position.z;
            if (Vector3.Distance(gameObject.transform.position, PlantObj.transform.position) < 0.4f)
            {
                Enemy_State = ENEMY_STATE.EAT;
            }
            else
            {
                // Each step covers MoveSpeed * dt of the remaining gap. For example, MoveSpeed 5
                // with dt 0.02 closes 10% of the gap per step, so the bee slows as it nears the
                // plant.
                gameObject.transform.position += new Vector3((x1 - x0) * MoveSpeed * Time.fixedDeltaTime, (y1 - y0) * MoveSpeed * Time.fixedDeltaTime, (z1 - z0) * MoveSpeed * Time.fixedDeltaTime);
            }
        }

        if(null == PlantObj)
        {
            var x0 = gameObject.transform.position.x;
            var y0 = gameObject.transform.position.y;
            var z0 = gameObject.transform.position.z;

            var x1 = BeePoint.transform.position.x;
            var y1 = BeePoint.transform.position.y;
            var z1 = BeePoint.transform.position.z;
            // Arrival at BeePoint uses a 0.1 radius. Once the bee is IDLE, FixedUpdate snaps it
            // exactly onto the point.
            if (Vector3.Distance(gameObject.transform.position, BeePoint.transform.position) < 0.1f)
            {
                Enemy_State = ENEMY_STATE.IDLE;
            }
            else
            {
                gameObject.transform.position += new Vector3((x1 - x0) * MoveSpeed * Time.fixedDeltaTime, (y1 - y0) * MoveSpeed * Time.fixedDeltaTime, (z1 - z0) * MoveSpeed * Time.fixedDeltaTime);
            }
        }
    }

    void AfterEat()
    {
        // Clearing the target makes Fly head back to BeePoint unless a new scan picks another
        // plant.
        Destroy(PlantObj);
        PlantObj = null;
        Enemy_State = ENEMY_STATE.FLY;
    }

    void OnDestroy()
    {
        if (IceEffectObj != null)
        {
            // The ice effect is a separate object, so it is removed along with the bee.
            Destroy(IceEffectObj);
        }
    }
}
