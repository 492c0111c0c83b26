/*
 * Enemy variant that initializes at Start and runs only the state dispatch each fixed step,
 * without the base delay, movement, eating or global flag checks.
 */
using UnityEngine;

public class EnemyOneController : EnemyBase 
{
	// Use this for initialization
	void Start () 
	{
		StatusChange = true;
		Init();
	}
	
	void FixedUpdate () 
	{
		Action();
	}
	
	void Action()
	{
		switch (Enemy_State)
		{
		case ENEMY_STATE.CREATE_INTO_SCENE:
			Init ();
			break;
		case ENEMY_STATE.IDLE:
			Idle();
			break;
		case ENEMY_STATE.WALK:
			Walk();
			break;
		case ENEMY_STATE.DAMAGE:
			// Unguarded by StatusChange, so it repeats every step while in DAMAGE.
			Damage();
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
		default:
			break;
		}
	}
}
