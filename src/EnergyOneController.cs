/*
 * Runs one energy drop from launch to removal. After a short delay, Init copies its stats from
 * GlobalData.gEnergyData by ID and throws it upward. Each physics step then ages it, flies it to
 * SunBox once TakeSun is set, or lets it drift to a snail point. Reaching SunBox adds SmallValue,
 * or Value when SmallValue is 0, and the drop is destroyed. Touches only count and give feedback.
 */
using UnityEngine;

[RequireComponent(typeof(EnergyInfo))]
public class EnergyOneController : MonoBehaviour
{
	public GameObject SunBox;
	public int ID = 1;	
	public string Name = string.Empty;
	public string PrefabName = "Energy";
	public int Value;
	public int SmallValue;
	public float Max_Velocity;
	public float StayTime;
	public float Mass;
	public float Drag;
	public float MoveTime;
	public int TouchCount;
	float StartTime;
	bool TakeSun;	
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
	/// Runs its body once, guarded by HasInit. Every entry with a matching ID is copied, so with
	/// duplicate IDs the last one wins, and with no match the inspector values stay. SmallValue is
	/// not loaded here.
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
					Value = energyData.Value;
					Max_Velocity = energyData.Max_Velocity;
					StayTime = energyData.StayTime;
					Mass = energyData.Mass;
					Drag = energyData.Drag;
					MoveTime = energyData.MoveTime;
				}
			}	
			
			// With Max_Velocity 8, x falls in 1..8 and y in 5..8, so the drop is thrown up and to
			// the right.
			float xspeed =Random.Range(1.0f,Max_Velocity);
			float yspeed = Random.Range(5.0f,Max_Velocity);
			gameObject.rigidbody.mass = Mass;
			gameObject.rigidbody.drag = Drag;
			if(!gameObject.rigidbody.isKinematic)
			{
				gameObject.rigidbody.velocity = new Vector3(xspeed,yspeed,0);
			}
			
			animation.Play(PrefabName + "1");
			
			ei = gameObject.GetComponent<EnergyInfo>();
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
				// Paused time is added to StartTime. Paused at 10 s and resumed at 14 s gives
				// StartTime + 4, so MoveTime and StayTime count only unpaused play.
				StartTime += (_PauseEndTime - _PauseStartTime);
				// A drop on its way to the box keeps flying without gravity.
				gameObject.rigidbody.useGravity = !TakeSun;
			}
		}
		
		// Init, and the ei reference it sets, happen before any use of ei below, because nothing
		// past the pause bookkeeping runs until 0.01 s after Start.
		if(Time.time - StartTime > 0.01f)
		{
			Init();			
			// This runs every step after MoveTime, so it also undoes the resume branch turning
			// gravity back on.
			if(Time.time - StartTime > MoveTime)
			{
				gameObject.rigidbody.useGravity = false;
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
				
				// Each step closes a 5 × deltaTime share of the gap. At a 0.02 s fixed step that
				// is 10%, so a 3-unit gap becomes 2.7 and then 2.43. Arrival is tested on the
				// position from before this move.
				gameObject.transform.position += new Vector3((destx - xpos) * 5.0f * Time.deltaTime,(desty - ypos) * 5.0f * Time.deltaTime,0);
				
				if(Mathf.Abs(xpos - destx) < 0.3f && Mathf.Abs(ypos - desty) < 0.3f)
				{

					if(SmallValue != 0)
					{
						F_UpManager.getInstance().AddEnergy(SmallValue);
					}
					else
					{
						F_UpManager.getInstance().AddEnergy(Value);	
					}
					TakeSun = false; // taken: it lives to the frame's end, and a second physics step in the frame would add it again
					Destroy(gameObject);
				}
			}

			// SunWait is a one-shot signal. It is cleared here, and its time stamp starts the
			// SunWaitTime delay.
			if(ei.SunWait)
			{
				ei.SunWait = false;
				SunSnailTime = Time.time;
				animation.Play("Energy4_colorful");
			}
			
			// SunSnailTime starts at 0, so without a SunWait signal the 2 s wait counts from scene
			// start. The pull runs at half the SunBox speed and removes the drop without adding
			// energy.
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
			
			// A drop on its way to the box does not expire.
			if((Time.time - StartTime > StayTime) && !TakeSun)
			{
				Destroy(gameObject);
			}	
		}
	}
	
	/// <summary>
	/// TakeSun also stops expiry and touch feedback. With gravity off, only the transform pull
	/// moves the drop.
	/// </summary>
	void GetSunLight()
	{
		TakeSun = true;
		gameObject.rigidbody.useGravity = false;
		animation.Play(PrefabName + "3");
	}
	
	/// <summary>
	/// Tap, swipe and hover share one response: count the touch, then play the second clip, the
	/// child Energy2 animation and the water sound.
	/// </summary>
	void OnTap(TapGesture gesture)
	{
		if (null != gesture && null != gesture.Selection)
		{
			if(gesture.Selection.gameObject == gameObject && !TakeSun)
			{							
				TouchCount++;
				
				animation.Play(PrefabName + "2");
				gameObject.transform.FindChild("Energy2").gameObject.GetComponent<tk2dSpriteAnimator>().Play();				
				SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Water);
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
			
				animation.Play(PrefabName + "2");
				gameObject.transform.FindChild("Energy2").gameObject.GetComponent<tk2dSpriteAnimator>().Play();				
				SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Water);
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
			
				animation.Play(PrefabName + "2");
				gameObject.transform.FindChild("Energy2").gameObject.GetComponent<tk2dSpriteAnimator>().Play();				
				SoundManager.GetComponent<SoundController>().Play_A_Sound(SoundController.m_Water);
			}
		}	
	}

    /// <summary>
    /// Touching layer 8 freezes the rigidbody, so afterwards only the transform pulls move the
    /// drop.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
		if(collision.gameObject.layer == 8)
		{
			gameObject.rigidbody.isKinematic = true;
		}	
	}
}
