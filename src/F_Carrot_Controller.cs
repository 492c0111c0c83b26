/*
 * Runs a plant fighter's state machine each physics step, starting 0.3 s after Start. It keeps Row
 * matched to its ground clip, forces DEAD when health reports death, and passes the current
 * FIGHTER_STATE to its handler. In skill mode a touch turns it CRAZY and spends sugar, and in
 * shovel mode a touch marks it for UPROOT. Crazy refills health and schedules AfterCrazy, and
 * AfterAfterCrazy_1 returns the plant to IDLE and hides the blood bar.
 */
using UnityEngine;

public class F_Carrot_Controller : FighterBase
{
	void Start ()
	{
		StartTime = Time.time;
	}
	
	/// <summary>
	/// Each enable sets StatusChange again, so Put replays its clip.
	/// </summary>
	void OnEnable()
	{
		StatusChange = true;
	}

	void FixedUpdate()
	{		
		if(GameData._PlayerPause)
		{
			return;
		}
		
		if(Time.time - StartTime < 0.3f)
		{
			return;
		}
		
		Init();
		
		if(GroundClipObj != null)
		{
			// Row is copied here and onto SpriteInfo only when the clip's row differs, which keeps
			// the two in step.
			if(Row != GroundClipObj.GetComponent<GroundClipController>().Row)
			{
				Row = GroundClipObj.GetComponent<GroundClipController>().Row;
				gameObject.GetComponent<SpriteInfo>().Row = Row;				
			}
		}		
		
		if(health.Dead)
		{
			Fighter_State = FIGHTER_STATE.DEAD;
		}
		 
		Action();
	}
	
	void Action()
	{
		if(GameData._Win || GameData._Lost)
		{
			return;
		}
	
		// ShowIdleMode overrides the state and keeps the idle clips playing.
		if(gameObject.GetComponent<SpriteInfo>().ShowIdleMode)
		{
			Idle();
			return;
		}
		
		switch (Fighter_State)
		{
			case FIGHTER_STATE.PUT:
			{
				Put();
			}
			break;
			
			case FIGHTER_STATE.IDLE:
			{
				Idle();
			}
			break;
			
			case FIGHTER_STATE.CRAZY:
			{
				Crazy();
			}
			break;

			case FIGHTER_STATE.UPROOT:
			{
				Uproot();
			}
			break;
			
			case FIGHTER_STATE.DEAD:
			{
				Dead();
			}
			break;
	
			default:
			break;
		}		
	}
	
	public void Put()
	{
		if(StatusChange)
		{
			animation.Play(PrefabName + "_put");
		}
	}

	/// <summary>
	/// Ends PUT. Clearing StatusChange stops Put from replaying its clip.
	/// </summary>
	void AfterPut_1()
	{
		Fighter_State = FIGHTER_STATE.IDLE;
		StatusChange = false;
	}
	
	public void Idle()
	{
		// Replays only when HealthChange is set, then clears it. With HP 100, above 70 plays
		// idle1, 31 to 70 plays idle2, and 30 or less plays idle3. The thresholds are truncated,
		// so HP 10 gives 7 and 3.
		if(health.HealthChange)
		{
			int MaxHP = health.HP;
			float MaxHPFloat = MaxHP;
			if(health.HealthPoint <= MaxHP && health.HealthPoint > (int)(MaxHPFloat * 0.7f))
			{
				Debug.Log("playing idle1..........");
				animation.Play(PrefabName + "_idle1");
			}
			else if(health.HealthPoint <= (int)(MaxHPFloat * 0.7f) && health.HealthPoint > (int)(MaxHPFloat * 0.3f))
			{
				Debug.Log("playing idle2..........");
				animation.Play(PrefabName + "_idle2");
			}
			else
			{
				Debug.Log("playing idle3..........");
				animation.Play(PrefabName + "_idle3");
			}
			health.HealthChange = false;
		}
	}
		
	/// <summary>
	/// Runs once per StatusChange: it refills health to HP, raises CrazyFlag and schedules
	/// AfterCrazy CrazyTime seconds later.
	/// </summary>
	public void Crazy()
	{
		if(StatusChange)
		{
			StatusChange = false;
			health.CrazyFlag = true;
			health.HealthPoint  = health.HP;
			health.ShowBloodBar();
			
			animation.Play( PrefabName + "_crazy01");
			Invoke("AfterCrazy",CrazyTime);
		}
	}
	
	void Crazying_1()
	{
		animation.Play(PrefabName + "_crazy02");
	}
	
	void AfterCrazy()
	{		
		health.CrazyFlag = false;	
		health.ShowBloodBar();	
		animation.Play(PrefabName + "_crazy03");		
	}
	
	void AfterAfterCrazy_1()
	{
		gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.IDLE;
		Fighter_State = FIGHTER_STATE.IDLE;
		health.HideBloodBar();
	}		
	
	void OnTap(TapGesture gesture)
	{        
		// In skill mode, an already crazy plant only drops the selection; otherwise it goes CRAZY
		// and spends a sugar. In shovel mode a crazy plant is not uprooted, and the shovel stays
		// selected.
		if(gesture.Selection == gameObject)
		{
			if(UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SKILL)
			{
				#region Logic区
	            if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY || Fighter_State == FIGHTER_STATE.CRAZY)
	            {
					UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
	                return;
	            }
	            else
	            {					
					UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
	                gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.CRAZY;
	                BeginDoCrazy = true;
	                Fighter_State = FIGHTER_STATE.CRAZY;
	                SkillBarManager.getInstance().UseSugar();
	            }
				#endregion
			}
			else if(UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SHOVEL)
			{
				#region 铲除逻辑
				if(Fighter_State != FIGHTER_STATE.CRAZY)
				{
					Fighter_State = FIGHTER_STATE.UPROOT;
					UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
				}
				#endregion
			}
		}
	}
	
	void OnFingerUp(FingerUpEvent e)
	{        
		// Same rules as OnTap. If both fire for one touch, the first resets the selection to NONE,
		// so the second does nothing and sugar is spent once.
		if(e.Selection == gameObject)
		{
			if(UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SKILL)
			{
				#region Logic区
	            if (gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY || Fighter_State == FIGHTER_STATE.CRAZY)
	            {
					UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
	                return;
	            }
	            else
	            {					
					UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
	                gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.CRAZY;
	                BeginDoCrazy = true;
	                Fighter_State = FIGHTER_STATE.CRAZY;
	                SkillBarManager.getInstance().UseSugar();
	            }
				#endregion
			}
			else if(UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SHOVEL)
			{
				#region 铲除逻辑
				if(Fighter_State != FIGHTER_STATE.CRAZY)
				{
					Fighter_State = FIGHTER_STATE.UPROOT;
					UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
				}
				#endregion
			}
		}
	}
	
	void OnDestroy()
	{
		// Clears the clip's PlantObj only while it still points here, so another plant assigned
		// there is left alone. Every destroy adds one to _GameLostMarks.
		if(GroundClipObj != null && GroundClipObj.GetComponent<GroundClipController>().PlantObj == gameObject)
		{
			GroundClipObj.GetComponent<GroundClipController>().PlantObj = null;
		}
		GameData._GameLostMarks++;
	}
}
