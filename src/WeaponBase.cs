/*
 * Drives a thrown or fired weapon along one row. Setting ID runs Init, which copies the weapon's
 * data and scales Force by the player's attack strength. For a gravity weapon, Init also picks a
 * target enemy and sets a launch velocity that lands on it. FixedUpdate stops a falling weapon at
 * the row's height, slides a non-gravity weapon right each step, and destroys anything past x =
 * 10. OnTriggerEnter deals Force to the first matching enemy and then ignores further contact. Row
 * must be set before ID, because Init reads it.
 */
using UnityEngine;

public class WeaponBase : MonoBehaviour {

    public int Row;

	public int _ID = 1;
	public int ID
	{
		get
		{
			return _ID;
		}
		set
		{
			// Assigning ID, even to the same value, reruns Init.
			_ID = value;
			Init();	
		}

    }
	
	public string Name = string.Empty;
	public string PrefabName = string.Empty;
	public int Force;
	public bool UseGravity;
	public float Mass;
	public float Drag;
	public float AnimSpeed;
	public string AfterHitPrefabName = string.Empty;
	public float BreakTime;
	public float MoveForwardSpeed;
	public float MoveUpSpeed;
	public bool SpecialSkill;
	public string SkillType = string.Empty;
	public float MaxRange;
	
	private GameObject _GroundRow;
	private GameObject _EnemyRow;
	public Transform Target;
	public Vector3 TargetReminder;
	public Transform Fighter;
	private bool RunOnce;
	
	public GameObject _EnemyManager;
    public GameObject[] _EnemyRowManager;

    public float SpeedDown = 1;
	
	private bool HasInit = false;
	
	public GameObject CrazyTarget;



	private float RandomSpeed;
	
	public GameObject SoundManager;

	/// <summary>
	/// Starts at 1, so a weapon damages at most one enemy.
	/// </summary>
	int EnemyCounter = 1;

	public float MoveSpeed = 100;
	// Use this for initialization


    #region
    void Start()
    {
		SoundManager = GameObject.Find("SoundManager");
	}
    #endregion

    private void Init()
    {
		foreach(GlobalData.FighterWeaponData fd in GlobalData.gFighterWeaponData)
		{
			if(fd.ID == ID)
			{
				Name = fd.Name;
				PrefabName = fd.PrefabName;
				// Example: a base Force of 20 with a strength value of 1.5 gives 30; the cast
				// drops any fraction.
				Force = (int)(fd.Force * (float)PlayerData.getInstance().GetStrengthValue(STRENGTH_TPYE.STRENGTH_TPYE_ATTACK));
				UseGravity = fd.UseGravity;
				Mass = fd.Mass;
				Drag = fd.Drag;
				AnimSpeed = fd.AnimSpeed;
				AfterHitPrefabName = fd.AfterHitPrefabName;
				BreakTime = fd.BreakTime;
				MoveForwardSpeed = fd.MoveForwardSpeed;
				MoveUpSpeed = fd.MoveUpSpeed;
				SpecialSkill = fd.SpecialSkill;
				SkillType = fd.SkillType;
				MaxRange = fd.MaxRange;
			}			
		}
		
		//Get EnemyManager
		_EnemyManager = GameObject.Find("EnemyManager");
		if(null != _EnemyManager)
		{
			_EnemyRowManager = _EnemyManager.GetComponent<EnemyController>().RowManager;
		}	
		
		if(UseGravity)
		{
			gameObject.rigidbody.mass = Mass;
			gameObject.rigidbody.drag = Drag;
			
			// Candidate targets are the enemies spawned on this weapon's row.
			GameObject[] targetList = GameObject.FindGameObjectsWithTag("EnemyRow_" + Row);
			int index = 0;
			for(int i = 0; i < targetList.Length; i++)
			{
				if(null != targetList[i])
				{
					Target = targetList[i].transform;
					break;
				}
			}
			// If the first candidate is a Pupa or is behind the weapon, search for a non-Pupa
			// enemy ahead of it.
			if(Target.gameObject.GetComponent<SpriteInfo>().EnemyType == "Pupa" || Target.transform.position.x < gameObject.transform.position.x)
			{
				index = 1;
			    
				for(; index < targetList.Length; index ++)
				{
					if(targetList[index].GetComponent<SpriteInfo>().EnemyType != "Pupa")
					{
						if(targetList[index].transform.position.x > gameObject.transform.position.x)
						{
							Target = targetList[index].transform;
							break;
						}
					}
				}
			}
			
			// Then narrow to the nearest non-Pupa enemy ahead: any enemy ahead with a smaller x
			// than the current target replaces it.
			for(int i = 0; i < targetList.Length; i++)
			{
				if(Target.position.x > targetList[i].transform.position.x && (targetList[i].GetComponent<SpriteInfo>().EnemyType != "Pupa"))
				{
					if(targetList[i].transform.position.x > gameObject.transform.position.x)
					{
						Target = targetList[i].transform;
					}					
				}
			}
			
			// CrazyTarget, when set, overrides the row search.
			if(null != CrazyTarget)
			{
				Target = CrazyTarget.transform;
			}
			if(Target != null)
			{
				gameObject.GetComponent<WeaponInfo>().Target = Target;
			}
			Fighter = gameObject.transform;
			// Horizontal speed grows with distance; MoveForwardSpeed 2, distance 4 and SpeedDown 1
			// give 8.
			MoveSpeed = MoveForwardSpeed * (Mathf.Abs(Target.position.x - Fighter.position.x) / SpeedDown);
			//设置计时
			float flightTime = (Target.position.x - Fighter.position.x) / (MoveSpeed + Target.gameObject.GetComponent<SpriteInfo>().MoveSpeed);
			// The target's speed is added as a closing speed, and g·t/2 is the upward speed that
			// returns to launch height after t seconds under 9.81 gravity. Distance 4 with speeds
			// 8 and 0.5 gives about 0.47 s and 2.31.
			float upSpeed = 9.81f * flightTime / 2.0f;
			//物体运行速度为(x:MoveSpeed, y:JumpSpeed, z:0)
			gameObject.rigidbody.velocity = new Vector3(MoveSpeed, upSpeed, 0);
            gameObject.animation.Play(PrefabName + "_01");
		}
		
		HasInit = true;
    }
	
    #region//root函数
	void FixedUpdate () {
		if(GameData._PlayerPause)
		{
			return;
		}
		
		//Dethrow Target
		if (UseGravity)
		{
			// Halts a gravity weapon once it drops below its row's height and switches to its
			// second animation.
			if(gameObject.transform.position.y < _EnemyRowManager[Row - 1].transform.position.y)
			{
				gameObject.rigidbody.velocity = Vector3.zero;
                gameObject.animation.Play(PrefabName + "_02");
			}
		}
		
		if(!UseGravity)
		{
			// The position moves by a fixed amount each physics step, not scaled by elapsed time.
			gameObject.transform.position += Vector3.right * (MoveForwardSpeed + RandomSpeed);
		}

        if(gameObject.transform.position.x > 10)
        {
            Destroy(gameObject);
        }

	}
	#endregion
	
	#region
	void OnTriggerEnter(Collider other)
	{
		if(EnemyCounter > 0)
		{
			// Layer 12 marks spawned enemies, and the Row check keeps hits within this lane.
			if(other.gameObject.layer == 12 && other.gameObject.GetComponent<SpriteInfo>().Row == Row)
			{
				// A gravity weapon damages only its chosen target and passes through other
				// enemies.
				if(UseGravity && other.gameObject != null && Target != null && Target.gameObject != null && other.gameObject == Target.gameObject)
				{
					EnemyCounter--;
					gameObject.rigidbody.velocity = Vector3.zero;
					gameObject.animation.Play(PrefabName + "_02");
					
					SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Hit);
					
					other.gameObject.GetComponent<Health>().DoDamage(Force);
				}
				else if(!UseGravity)
				{
					EnemyCounter--;
					
					// Zeroing both speeds holds the weapon where it struck.
					MoveForwardSpeed = 0;
					RandomSpeed = 0;
					gameObject.animation.Play(PrefabName + "_02");
					SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Hit);
					
					other.gameObject.GetComponent<Health>().DoDamage(Force);
				}
			}
		}
	}
	#endregion
	
	#region
	public void SetRandomSpeed(float speed)
	{
		this.RandomSpeed = speed;
	}
	#endregion
	
	private void DestroyWeapon()
	{
		
        Destroy(gameObject);
    }
	
}
