/*
 * Controls one ground cell of the placement grid: it tracks enemies standing on it, reports finger
 * hover and release to the shared GroundController, and places the selected plant on tap. Half a
 * second after Start, Update resolves the ground, row and enemy managers once and spawns an enemy
 * on the cell if HasEnemy is set; until then gc is null and the hover, finger-up and tap handlers
 * do nothing. Trigger callbacks keep HasEnemy current and lower GameData._EnemyAttackCol to the
 * smallest column an enemy has entered.
 */
using UnityEngine;

public class GroundClipController : MonoBehaviour {
	public int Row;
	public int Col;
	public GameObject AnthorTrans;
	public bool NoPlant;
	public bool NoAcross;
	public bool HasEnemy;
	public bool ToolClip;
	public GameObject Plant;
	public GameObject _GroundManager;
	public GameObject _GroundRowController;
	GroundController gc;
	GroundRowController grc;
	float StartTime;
	private float WaitTime = 0.5f;

	bool RunOneTime = false;
	// Use this for initialization
	public bool HoverFlag;
	public string _tag = string.Empty;
	public GameObject PlantObj;
	public GameObject EnemyObj;
	public GameObject _EnemyManager;
	public GameObject[] _EnemyRowManager;
	public PlaceOnGround pog;

	void Awake()
	{
		this.gameObject.layer = 14;
	}
	void Start () {
		StartTime = Time.time;
		pog = GameObject.Find("SceneManager").GetComponent<PlaceOnGround>();
	}

	void Init()
	{
		if(HasEnemy){
			CreateEnemy();
		}
	}
	// Update is called once per frame
	void Update () {

		if(Time.time - StartTime >= WaitTime && !RunOneTime)
		{
			RunOneTime = true;
			_GroundManager = GameObject.Find("GroundManager");
			gc = _GroundManager.GetComponent<GroundController>();
			_GroundRowController = this.gameObject.transform.parent.gameObject;
			grc = _GroundRowController.GetComponent<GroundRowController>();
			_EnemyManager = GameObject.Find("EnemyManager");
			if(null != _EnemyManager)
			{
				_EnemyRowManager = _EnemyManager.GetComponent<EnemyController>().RowManager;
			}
			Init();
		}
		// Clears this cell's hover mark every frame once the GroundController reports no drag in
		// progress.
		if(null != gc)
		{
			if(!gc.FingerDragging)
			{
				HoverFlag = false;
			}		
		}

	}
	
	void OnTriggerEnter(Collider other) {
		// Counts only colliders on layer 12 tagged for this cell's row, the same layer and tag
		// CreateEnemy gives its spawn; with Row 2 only the tag EnemyRow_2 matches.
		if (other.gameObject.layer == 12 && other.gameObject.tag == "EnemyRow_"+Row) 
		{
			HasEnemy = true;
			// 0 means no enemy has entered yet, so the first entry is always recorded; later
			// entries only lower it, so entries at columns 7 then 5 leave 5.
			if(GameData._EnemyAttackCol == 0 || GameData._EnemyAttackCol > Col)
			{
				GameData._EnemyAttackCol = Col;
			}

		}
	}

	void OnTriggerExit(Collider other){
		if (other.gameObject.layer == 12 && other.gameObject.tag == "EnemyRow_"+Row) 
		{
			HasEnemy = false;
		}
	}

	public void SetLightColor()
	{
		// Only plain cells change tint; Color32 alpha 200 of 255 makes the cell nearly opaque,
		// while SetDarkColor's 10 makes it almost invisible.
		if(!NoAcross && !NoPlant && !ToolClip)
		{
			Color32 color= Color.white;
			color.a = 200;
			this.gameObject.GetComponent<tk2dSlicedSprite>().color = color;
		}
	}

	public void SetDarkColor()
	{
		if(!NoAcross && !NoPlant && !ToolClip)
		{
			Color32 color= Color.white;
			color.a = 10;
			this.gameObject.GetComponent<tk2dSlicedSprite>().color = color;
		}
	}
	void OnFingerHover(FingerHoverEvent e)
	{
		if(e.Phase == FingerHoverPhase.Enter)
		{
			if(null != gc)
			{
				if(e.Selection.gameObject == this.gameObject)
				{
					HoverFlag = true;

					gc.FingerDragging = true;
					gc.CurRow = Row;
					gc.CurCol = Col;

					// A cell that blocks placement or already holds an enemy asks GroundController
					// for the dark tint instead.
					if(!NoAcross && !NoPlant && !ToolClip && null == EnemyObj)
					{
						gc.SetLightColor();
					}
					else
					{
						gc.SetDarkColor();
					}
				}
			}
			else
			{
				Debug.Log("gc == null");
			}

		}
		else if(e.Phase == FingerHoverPhase.Exit)
		{
			HoverFlag = false;
			if(null != gc)
			{
				gc.FingerDragging = false;
				gc.FingerUpInClip = false;
			}
		}
	}

	void OnFingerUp( FingerUpEvent e )
	{
		if(null != gc)
		{

			HoverFlag = false;
			gc.FingerDragging = false;
			gc.FingerDragging = false;
			gc.FingerUpInClip = true;
			gc.SetDarkColor();
		}
	}

	void OnTap(TapGesture gesture)
	{
		// Taps do nothing unless a plant card is selected, nor before the delayed setup.
		if(SeclectPlantManager.getInstance().m_CurrentSeclectObj == null)
		{
			return;
		}
		if(null != gesture.Selection && gesture.Selection == this.gameObject && null != gc)
		{
			gc.CurRow = Row;
			gc.CurCol = Col;
			gc.FingerUpInClip = true;

			if(!GameData._Trainning)
			{
				// When pog.PlaceNow is set, the tap only calls DisableGroundClipFinger and places
				// nothing.
				if(pog.PlaceNow)
				{
					pog.DisableGroundClipFinger();
					return;
				}

				pog.Placed = true;
				// Energy cost, cooldown and clearing the selected card follow only a successful
				// placement; clip finger input is turned off either way.
				if(pog.PlacePlant(Row,Col))
				{
					UIManager.getInstance().CostEnergy();
					UIManager.getInstance().IntoCD();
					SeclectPlantManager.getInstance().m_CurrentSeclectObj = null;
				}
				pog.DisableGroundClipFinger();
			}
			else//指导关卡
			{
				// In training only the cell stored in GameData.Row and Col accepts the tap;
				// afterwards those are zeroed and training mode ends, so later taps take the
				// normal path.
				if(GameData.Row == Row && GameData.Col == Col)
				{
					PlaceOnGround placer = GameObject.Find("SceneManager").GetComponent<PlaceOnGround>();
					placer.Placed = true;
					if(placer.PlacePlant(Row,Col))
					{
						UIManager.getInstance().CostEnergy();
						UIManager.getInstance().IntoCD();
						SeclectPlantManager.getInstance().m_CurrentSeclectObj = null;
					}
					GameData.Row = 0;
					GameData.Col = 0;
					GameData._Trainning = false;
					GameData._Trainning = false;
					placer.DisableGroundClipFinger();
				}
			}
		}
	}

	void CreateEnemy()
	{
		// Row and Col are 1-based, hence Row-1 for the enemy row array and Col-1 for the depth
		// lookup below.
		Vector3 pos1 = _EnemyRowManager[Row-1].transform.position;
		Vector3 pos2 = this.gameObject.transform.position;
		GameObject prefab = Resources.Load("Prefabs/Enemys/Pupa", typeof(GameObject)) as GameObject;
		// Spawns at this cell's x, 0.25 lower in y, at z 0.
		GameObject pupa = (GameObject)Instantiate(prefab, new Vector3(pos2.x,pos2.y - 0.25f,0), Quaternion.identity);
		EnemyObj = pupa;
		pupa.tag =  "EnemyRow_"+Row;
		pupa.layer = 12;
		SpriteInfo spriteInfo = pupa.GetComponent<SpriteInfo>();
		spriteInfo.Row = Row;
		spriteInfo.OrderInLayer = PlantZController.GetRowZPos(Row-1,Col - 1);
		spriteInfo.ID = 8;
		spriteInfo.Row = Row;
		spriteInfo.Col = Col;
		spriteInfo.GroundClipObj = this.gameObject;
		
		// Setting ID through SpriteInfo has already enabled the matching script; for EnemyBase the
		// component is then disabled, given ID 8 and enabled again.
		if(spriteInfo.SpriteControllerName == "EnemyBase")
		{
			EnemyBase enemyBase = pupa.GetComponent<EnemyBase>();
			enemyBase.enabled = false;
			enemyBase.ID = 8;
			enemyBase.enabled = true;
		}
	}
}
