/*
 * An enemy that walks left until it reaches a bound taken from the scene, then switches to FIRE.
 * In that state it plays its attack animation. CreateEnemy spawns the child enemy named by ChildID
 * at a FirePoint child transform. InitExt does the one-time lookups: the row managers, the bound,
 * the child prefab by name from GlobalData.gEnemyData, and the fire point. Of the global flags,
 * FixedUpdate checks only AllBoomFlag. This controller has no trigger handling of its own.
 */
using UnityEngine;

public class E_Ejection_Controller : EnemyBase
{
    public bool HasInitExt;
    public GameObject _GroundBound;
    /// <summary>
    /// Set by InitExt from the scene. WALK stops once x is within 0.2 units of this transform's x.
    /// </summary>
    public Transform LeftBound;
    public bool CanFire;
    public string ChildEnemyName;
    public GameObject ChildEnemyPrefab;
    /// <summary>
    /// RowManager array taken from EnemyController. It stays unset if no EnemyManager object is
    /// found.
    /// </summary>
    public GameObject[] _EnemyRowManager;
    public Transform FirePoint;
    private void Start()
    {
        StartTime = Time.time;
    }
    private void FixedUpdate()
    {
        if (GameData._PlayerPause) return;
        // This enemy waits just over 0.2 s before its first Init and Action.
        if (Time.time - StartTime > 0.2f)
        {
            Init();
            InitExt();
            Action();
            // 走准备发射
            if (Enemy_State == ENEMY_STATE.WALK)
            {
                // Example: with the bound at x = −3 the enemy keeps moving until x ≤ −2.8, then
                // the next tick switches it to FIRE.
                if (gameObject.transform.position.x > LeftBound.position.x + 0.2f)
                {
                    gameObject.transform.position += Vector3.left * MoveSpeed;
                }
                else
                {
                    Enemy_State = ENEMY_STATE.FIRE;
                }
            }
        }
        if (Time.time - StartTime > 0.3f)
        {
            ChangeToDead();
        }
        // The boom flag deals 9999 damage on every tick while it is set and health exists.
        if (GameData.AllBoomFlag && health != null)
        {
            health.DoDamage(9999);
        }
        // Not before the wait above: in the initial state Action would run Init early.
        if (HasInit) Action();
    }
    /// <summary>
    /// Resolves all scene and resource references once, guarded by HasInitExt.
    /// </summary>
    private void InitExt()
    {
        if (!HasInitExt)
        {
            HasInitExt = true;
            // 获取管理器
            _EnemyManager = GameObject.Find("EnemyManager");
            if (null != _EnemyManager)
            {
                _EnemyRowManager = _EnemyManager.GetComponent<EnemyController>().RowManager;
            }
            // 定位地面约束
            LeftBound = GameObject.Find("/TransObj/GroundBound/Right").transform;
            // 定位所有是的召唤
            if (ChildID != 0)
            {
                // Every entry is scanned and the last one whose ID equals ChildID wins. If ChildID
                // is 0, ChildEnemyName keeps whatever value it already had before the prefab load.
                foreach (GlobalData.EnemyData _Enemy in GlobalData.gEnemyData)
                {
                    if (_Enemy.ID == ChildID)
                    {
                        ChildEnemyName = _Enemy.PrefabName;
                    }
                }
            }
            // 驱动预制体
            ChildEnemyPrefab = Resources.Load("Prefabs/Enemys/" + ChildEnemyName, typeof(GameObject)) as GameObject;
            // 获取元
            FirePoint = gameObject.transform.FindChild("FirePoint").transform;
            // 失去阴影
            Destroy(shadow);
        }
    }
    private void Action()
    {
        if (GameData._Win || GameData._Lost) return;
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
            case ENEMY_STATE.FIRE:
                Fire();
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
    /// The attack animation starts only on the tick StatusChange is set. Repeated FIRE ticks do not
    /// restart it.
    /// </summary>
    public void Fire()
    {
        if (StatusChange)
        {
            StatusChange = false;
            animation.Play(PrefabName + "_attack");
        }
    }
    /// <summary>
    /// Spawns the child in the parent's own row, at FirePoint, with the parent's sorting order and
    /// ChildID as its ID.
    /// </summary>
    private void CreateEnemy()
    {
        int ChangeRow = Row;
        // rowPos is not used; the child spawns at FirePoint, not at the row anchor.
        Vector3 rowPos = _EnemyRowManager[ChangeRow - 1].transform.position;
        // Needs ChildEnemyPrefab and FirePoint, so InitExt must have run first.
        GameObject child = Instantiate(ChildEnemyPrefab,
                    FirePoint.position, Quaternion.identity)
                    as GameObject;
        // 如果当前是示范
        if (gameObject.GetComponent<SpriteInfo>().ShowIdleMode)
        {
            // Children spawned in show mode get the display tag instead of a row tag.
            child.tag = "ShowEnemys";
        }
        else
        {
            child.tag = "EnemyRow_" + ChangeRow;
        }
        // 创建在背后的怪
        child.layer = 12;
        SpriteInfo childInfo = child.GetComponent<SpriteInfo>();
        childInfo.Row = ChangeRow;
        // Sharing the parent's OrderInLayer keeps the child drawn at the same depth as the enemy
        // it came from.
        childInfo.OrderInLayer = gameObject.GetComponent<SpriteInfo>().OrderInLayer;
        childInfo.ID = ChildID;
    }
    /// <summary>
    /// Removes this enemy's GameObject.
    /// </summary>
    private void MyDestory()
    {
        Destroy(gameObject);
    }
}
