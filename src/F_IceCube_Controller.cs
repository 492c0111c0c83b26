/*
 * Drives an ice-cube fighter. Each fixed step, once it is unpaused and past a 0.3 s start delay,
 * it syncs its row from its ground clip and dispatches on Fighter_State. A skill tap puts it in
 * CRAZY. Crazy then freezes every enemy tagged for its row and schedules staggered FreezeBack and
 * FreezeFront calls, which share the self-stepping ColBack and ColFront counters to spawn ice
 * effects outward from its column. UnFreeze follows five seconds later. Touching a ground enemy in
 * its row freezes that enemy and destroys the cube, and OnDestroy clears the row's ice and its
 * ground clip slot.
 */
using UnityEngine;

public class F_IceCube_Controller : FighterBase {
	
	public int _ColBack = 0; //IceCube后排位置
	/// <summary>
	/// Each read returns the current value and then decrements it, so after setting 3, successive
	/// reads give 3, 2, 1.
	/// </summary>
	public int ColBack {
		get{_ColBack--;
			return _ColBack+1;}
		set{_ColBack = value;}
	}
	public int _ColFront = 0; //IceCube前排位置
	/// <summary>
	/// Each read returns the current value and then increments it, so after setting 5, successive
	/// reads give 5, 6, 7.
	/// </summary>
	public int ColFront {
		get{_ColFront++;
			return _ColFront-1;}
		set{_ColFront = value;}
	}
	/// <summary>
	/// Row captured when Crazy starts. It is 1-based, since FreezeBack and FreezeFront index
	/// RowManager with it minus one.
	/// </summary>
	public int _FreezeRow = 0;
	public GameObject IceEffect = null;
	
	void Start(){
		StartTime = Time.time;
		StatusChange = true;
	}
	
	void FixedUpdate(){
		if(GameData._PlayerPause) return;
		if(Time.time-StartTime<0.3f) return;
		
		Init();
		if(health.Dead){
			Fighter_State = FIGHTER_STATE.DEAD;
		}
		// Uproot is handled before the row sync and Action, so a shovelled cube skips both for
		// that step.
		if(Fighter_State == FIGHTER_STATE.UPROOT){
			Fighter_State = FIGHTER_STATE.UPROOT;
			Uproot();
			return;
		}
		if(GroundClipObj != null){
			if(Row != GroundClipObj.GetComponent<GroundClipController>().Row){
				Row = GroundClipObj.GetComponent<GroundClipController>().Row;
				transform.gameObject.GetComponent<SpriteInfo>().Row = Row;
			}
		}
		Action();
	}
	
	void Action(){
		if(GameData._Win || GameData._Lost)return;
		if(transform.gameObject.GetComponent<SpriteInfo>().ShowIdleMode){
			Idle();
			return;
		}
		
		// DEAD has no case here, so a dead cube does nothing in this switch.
		switch(Fighter_State){
			case FIGHTER_STATE.PUT:
				Put();
			break;
			case FIGHTER_STATE.IDLE:
				Idle();
			break;
			case FIGHTER_STATE.CRAZY:
				Crazy();
			break;
			case FIGHTER_STATE.UPROOT:
				Uproot();
			break;
		}
	}
	
	public void Crazy(){
		// The setup runs only on the first Crazy call while StatusChange is true.
		if(StatusChange){
			StatusChange = false;
			animation.Play(PrefabName+"_crazy");
			SpriteInfo _SpriteInfo = transform.gameObject.GetComponent<SpriteInfo>();
			int col = _SpriteInfo.Col;
			_FreezeRow = _SpriteInfo.Row;
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemyRow_"+_FreezeRow);
			foreach (GameObject enemy in enemies) {
				enemy.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.FREEZE;
				
			}
				ColBack = col-1;
				ColFront = col+1;
				IceEffect = Resources.Load("Prefabs/Effect/IceEffect", typeof(GameObject)) as GameObject;
				// This queues col-1 FreezeBack calls 0.03 s apart, starting at 0.03 s. For col 4,
				// the calls come at 0.03, 0.06 and 0.09 s and read ColBack as 3, 2 and 1, so
				// columns 3 down to 1 get ice.
				for(int i=col-1-1;i>=0;i--){
					Invoke("FreezeBack",(-(i-(col-1-1))+1)*0.03f);
				}
				// This queues 9-col FreezeFront calls, the first with zero delay. For col 4, five
				// calls read ColFront as 5 through 9. The cube's own column gets no ice effect.
				for(int i=col-1+1;i<9;i++){
					Invoke("FreezeFront",(i-col)*0.03f);
				}
				// Ends the effect: ice in this row is removed and the cube returns to IDLE.
				Invoke("UnFreeze",5f);
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.layer == 12){
			//if Pupa, return
			if(other.gameObject.GetComponent<SpriteInfo>().EnemyType == "Pupa")return;
			//if Fly, return
			if(other.gameObject.GetComponent<SpriteInfo>().EnemyType == "Fly")return;
			//if Ejection, return
			if(other.gameObject.GetComponent<SpriteInfo>().EnemyType == "Ejection")return;
			if(other.GetComponent<SpriteInfo>().Row == Row){
				other.gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.FREEZE;
				Destroy(this.gameObject);
			}
		}
	}
	
	/// <summary>
	/// This repeats the entry check for as long as the overlap lasts. A contact that failed the row
	/// test on entry can still trigger once the rows match.
	/// </summary>
	void OnTriggerStay(Collider other){
		if(other.gameObject.layer == 12){
			//if Pupa, return
			if(other.gameObject.GetComponent<SpriteInfo>().EnemyType == "Pupa")return;
			//if Fly, return
			if(other.gameObject.GetComponent<SpriteInfo>().EnemyType == "Fly")return;
			//if Ejection, return
			if(other.gameObject.GetComponent<SpriteInfo>().EnemyType == "Ejection")return;
			if(other.GetComponent<SpriteInfo>().Row == Row){
				other.gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.FREEZE;
				Destroy(this.gameObject);
			}
		}
	}
	
	void FreezeBack(){
		int col = ColBack;
		// ColBack was already consumed by the read, so a stray call below column 1 just returns.
		// The 1-based column becomes GroundRow index col-1.
		if(col<1)return;
		Vector3 pos = _GroundManager.GetComponent<GroundController>().RowManager[_FreezeRow-1].GetComponent<GroundRowController>().GroundRow[col-1].transform.position;
		GameObject ice = (GameObject)Instantiate(IceEffect, new Vector3(pos.x, pos.y, 0) + Vector3.down*0.45f, Quaternion.identity);
		ice.tag = "Freeze";
		ice.GetComponent<IceEffect>().Row = Row;
		ice.animation.Play();
	}
	
	void FreezeFront(){
		int col = ColFront;
		// Columns from the scheduled calls stop at 9, so this bound is not reached by Crazy's own
		// scheduling.
		if(col>10)return;
		Vector3 pos = _GroundManager.GetComponent<GroundController>().RowManager[_FreezeRow-1].GetComponent<GroundRowController>().GroundRow[col-1].transform.position;
		GameObject ice = (GameObject)Instantiate(IceEffect, new Vector3(pos.x, pos.y, 0) + Vector3.down*0.45f, Quaternion.identity);
		ice.tag = "Freeze";
		ice.GetComponent<IceEffect>().Row = Row;
		ice.animation.Play();
	}
	
	void UnFreeze(){
		GameObject[] iceEffects = GameObject.FindGameObjectsWithTag("Freeze");
		foreach (GameObject ice in iceEffects) {
			if(ice.GetComponent<IceEffect>().Row == Row){
				Destroy(ice);
			}
		}
		// This only resets the cube's own state. Enemy freeze statuses set by Crazy are not
		// touched here.
		Fighter_State = FIGHTER_STATE.IDLE;
		transform.gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.IDLE;
	}
	
	void OnDestroy(){
		GameObject[] iceEffects = GameObject.FindGameObjectsWithTag("Freeze");
		foreach (GameObject ice in iceEffects) {
			if(ice.GetComponent<IceEffect>().Row == Row){
				Destroy(ice);
			}
		}
		// The slot is cleared only if it still points at this cube, so a plant placed there since
		// is left alone.
		if(GroundClipObj != null && GroundClipObj.GetComponent<GroundClipController>().PlantObj == gameObject)GroundClipObj.GetComponent<GroundClipController>().PlantObj=null;
		GameData._GameLostMarks ++;
	}
	
//---------------------------------------------------------------------------------------------------
//									Selt code
//---------------------------------------------------------------------------------------------------
	void OnTap(TapGesture gesture) {
        // Setting CRAZY here makes the next FixedUpdate run Crazy. Sugar is spent only when the
        // cube was not already crazy.
        if(gesture.Selection == this.gameObject){
			if(UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SKILL){
				if(this.gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY || Fighter_State == FIGHTER_STATE.CRAZY){
					UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
					return;
				}
			   	UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
				this.gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.CRAZY;
				BeginDoCrazy = true;
			   	this.Fighter_State = FIGHTER_STATE.CRAZY;
				SkillBarManager.getInstance().UseSugar();
		    }
			// The skill branch clears the selection, so a shovel uproot cannot also happen in the
			// same call.
			if(UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SHOVEL && Fighter_State!=FIGHTER_STATE.CRAZY){
				Fighter_State = FIGHTER_STATE.UPROOT;
				UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
			}
	   	}
    }
	
	/// <summary>
	/// This mirrors OnTap. If both fire for one touch, the first clears m_SeclectType, so the
	/// second changes nothing and no extra sugar is spent.
	/// </summary>
	void OnFingerUp(FingerUpEvent e) {
        if(e.Selection == this.gameObject){
			if(UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SKILL){
				if(this.gameObject.GetComponent<SpriteInfo>().Artor_Status == ARTOR_STATUS.CRAZY || Fighter_State == FIGHTER_STATE.CRAZY){
					UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
					return;
				}
			   	UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
				this.gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.CRAZY;
				BeginDoCrazy = true;
			   	this.Fighter_State = FIGHTER_STATE.CRAZY;
				SkillBarManager.getInstance().UseSugar();
		    }
			if(UIManager.getInstance().m_SeclectType == CURRENTSECLECT.CURRENTSECLECT_SHOVEL && Fighter_State!=FIGHTER_STATE.CRAZY){
				Fighter_State = FIGHTER_STATE.UPROOT;
				UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_NONE;
			}
	   	}
    }

}
