/*
 * Runs one scene energy drop whose Value is set by the spawner. After 0.1 s Init sets mass, drag
 * and MoveTime. Each physics step then lets the drop fall, flies it to SunBox once TakeSun is set
 * and adds Value there, or sends it to a snail point. Training drops fall for 6 s and stop falling
 * at y 2.13. Paused time is added to StartTime, and touches give feedback and check the sixth
 * guide step.
 */
using UnityEngine;

[RequireComponent(typeof(EnergyInfo))]
public class SceneOneEnergyController : MonoBehaviour
{
	public GameObject SunBox;
	public int ID = 1;	
	public string Name = string.Empty;
	public string PrefabName = "_Energy";
	public bool Trainning;
	public int Value;
	public float Max_Velocity;
	public float StayTime;
	public float Mass;
	public float Drag;
	public float MoveTime;
	public int TouchCount;
	float StartTime;
	public bool TakeSun;	
	public bool SnailTakeSun;
	public bool IsSmall;
	private bool HasInit;
	EnergyInfo ei;
	float SunSnailTime;
	public GameObject SoundManager;
	public float _PauseStartTime;
	public float _PauseEndTime;	
	public bool _Pause;
	float SunWaitTime = 2.0f;
	
	void Start ()
	{
		SunBox = GameObject.Find("SunBox");
		StartTime = Time.time;
		SoundManager = GameObject.Find("SoundManager");
	}
	
	/// <summary>
	/// Value is never read from the table, so the spawner's value stays. Mass 1 and drag 15 apply
	/// only when an entry matches ID; otherwise the inspector values go to the rigidbody. No launch
	/// velocity is set.
	/// </summary>
	void Init()
	{
		if(!HasInit)
		{			
			HasInit = true;
			  
			for(int i=0;i<GlobalData.gEnergyData.Count;i++)
			{
				GlobalData.EnergyData energyData = GlobalData.gEnergyData[i];
				if(energyData.ID == ID)
				{
					Name = energyData.Name;
					PrefabName = energyData.PrefabName;
					Max_Velocity = energyData.Max_Velocity;
					StayTime = energyData.StayTime;
					Mass = 1.0f;
					Drag = 15.0f;
					if(!Trainning)
					{
						// Normal drops keep gravity for a random 5 to 10 seconds.
						MoveTime = Random.Range(5.0f,10.0f);
					}
					else
					{
						MoveTime = 6.0f;
					}
				}
			}			
			
			gameObject.rigidbody.mass = Mass;
			gameObject.rigidbody.drag = Drag;
			
			ei = gameObject.GetComponent<EnergyInfo>();
			
			animation.Play("Energy1");
		}
	}
	
	void FixedUpdate()
	{
		if(GameData._PlayerPause)
		{
			if(!_Pause)
			{
				_PauseStartTime = Time.time;
			}			
			gameObject.rigidbody.useGravity = false;				
			_Pause = true;
			return;
		}
		else
		{
			if(_Pause)
			{
				_Pause = false;
				_PauseEndTime = Time.time;
				StartTime += (_PauseEndTime - _PauseStartTime);
				// A drop on its way to the box keeps flying without gravity.
				gameObject.rigidbody.useGravity = !TakeSun;
			}
		}
		
		// Init, and ei with it, waits until 0.1 s after Start, and ei is read only after this
		// call.
		if(Time.time - StartTime > 0.1f)
		{
			Init();			
			if(Time.time - StartTime > MoveTime)
			{
				gameObject.rigidbody.useGravity = false;
			}
			
			if(Trainning)
			{
				// Training drops stop falling at this height even before MoveTime, and drag 15
				// soon stops any velocity left.
				if(gameObject.transform.position.y <= 2.13f)
				{
					gameObject.rigidbody.useGravity = false;
				}
			}

			if(TakeSun)
			{
				if(SunBox == null)
				{
					SunBox = GameObject.Find("SunBox");
				}
				
				float xpos = gameObject.transform.position.x;
				float ypos = gameObject.transform.position.y;				
				float destx = SunBox.transform.position.x;
				float desty = SunBox.transform.position.y;
				
				// Closes 5 × deltaTime of the gap each step, 10% at a 0.02 s fixed step. Arrival
				// is tested against the position from before the move.
				gameObject.transform.position += new Vector3((destx - xpos) * 5.0f * Time.deltaTime,(desty - ypos) * 5.0f * Time.deltaTime,0);
				
				if(Mathf.Abs(xpos - destx) < 0.3f && Mathf.Abs(ypos - desty) < 0.3f)
				{
					F_UpManager.getInstance().AddEnergy(Value);
					TakeSun = false; // taken: it lives to the frame's end, and a second physics step in the frame would add it again
					Destroy(gameObject);
				}
			}

			if(ei.SunWait)
			{
				// SunWait is consumed as a one-shot signal. Its stamp starts the 2 s wait before
				// the snail pull, which runs at half speed and removes the drop without adding
				// energy.
				ei.SunWait = false;
				SunSnailTime = Time.time;
				animation.Play("Energy4_colorful");
			}
			
			if(ei.SnailGetFlag && (Time.time - SunSnailTime > SunWaitTime) && !TakeSun)
			{
				if(ei.SnailPoint != null)
				{			
					float xpos = gameObject.transform.position.x;
					float ypos = gameObject.transform.position.y;				
					float destx = ei.SnailPoint.position.x;
					float desty = ei.SnailPoint.position.y;
					
					gameObject.transform.position += new Vector3((destx - xpos) * 2.5f * Time.deltaTime,(desty - ypos) * 2.5f * Time.deltaTime,0);
					
					if(Mathf.Abs(xpos - destx) < 0.6f && Mathf.Abs(ypos - desty) < 0.6f)
					{
						Destroy(gameObject);
					}	
				}
			}
			
			// A drop on its way to the box does not expire here.
			if((Time.time - StartTime > StayTime) && !TakeSun)
			{
				Destroy(gameObject);
			}	
		}
	}
	
	/// <summary>
	/// Taking the drop turns gravity off and blocks touch feedback and expiry.
	/// </summary>
	void GetSunLight()
	{
		TakeSun = true;
		gameObject.rigidbody.useGravity = false;
		animation.Play("Energy3");
	}
	
	void OnTap(TapGesture gesture)
	{
		if (null != gesture && null != gesture.Selection)
		{
			// A drop already taken ignores touches, so it neither counts them nor reports to the
			// guide.
			if(gesture.Selection.gameObject == gameObject && !TakeSun)
			{				
				TouchCount++;
				
				animation.Play("Energy2");
				gameObject.transform.FindChild("Energy2").gameObject.GetComponent<tk2dSpriteAnimator>().Play();				
				SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Water);

				GuideManger.getInstance().CheckGuideSix();
			}
		}
	}
	
	// 手指滑动
	void OnSwipe(SwipeGesture gesture)
	{
		if (null != gesture && null != gesture.Selection)
		{
			if(gesture.Selection.gameObject == gameObject && !TakeSun)
			{
			TouchCount++;
			
				animation.Play("Energy2");
				gameObject.transform.FindChild("Energy2").gameObject.GetComponent<tk2dSpriteAnimator>().Play();				
				SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Water);

				GuideManger.getInstance().CheckGuideSix();
			}
		}
	}
	
		// 手指滑动
	void OnFingerHover(FingerHoverEvent e)
	{
		if (null != e && null != e.Selection)
		{
			if(e.Selection.gameObject == gameObject && !TakeSun)
			{
				TouchCount++;
			
				animation.Play("Energy2");
				gameObject.transform.FindChild("Energy2").gameObject.GetComponent<tk2dSpriteAnimator>().Play();				
				SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Water);
				
				GuideManger.getInstance().CheckGuideSix();
			}
		}	
	}

    void OnCollisionEnter(Collision collision)
    {
		// Layer 8 contact freezes the rigidbody, so afterwards only the transform pulls move the
		// drop.
		if(collision.gameObject.layer == 8)
		{
			gameObject.rigidbody.isKinematic = true;
		}	
	}
}
