/*
 * Drives the draggable skill icon on the skill bar. A press starts a skill drag only when
 * SkillBarManager reports sugar: it dims the icon, disables the parent's collider and turns on
 * ground placement. A release puts the parent back at zero, turns ground placement off and re-runs
 * the sugar check. CheckSugarIsHave greys the icon and switches off its collider and drag item
 * when no sugar is left. Only SetComponentEnabled attaches the press and release handlers.
 */
using UnityEngine;

public class MoveSkillIcon : tk2dUIBaseDemoController {
	// Use this for initialization
	public tk2dSprite m_icon; 
	public GameObject m_father;
	
	private bool m_finish = false;
	public GameObject m_selectitem;
	/// <summary>
	/// Looked up by name in Start, and DownFunc reads it, so Start must have run before the first
	/// press.
	/// </summary>
	private GameObject m_uiClent;
	void Start () {
		m_uiClent = GameObject.Find("UIClient");
	}
	void Update () {
	
	}

	void RleaseFunc()
	{
		m_father.transform.localPosition = Vector3.zero;
		m_father.GetComponent<BoxCollider>().enabled=true;

		CheckSugarIsHave();

		GameObject.Find("SceneManager").GetComponent<PlaceOnGround>().DisableGroundClipFinger();
		Debug.ClearDeveloperConsole();
		Debug.Log("Use Skill Use Skill Use Skill Use Skill");
	}

	void DownFunc()
	{
		Debug.Log("Down.....");
		if(!SkillBarManager.getInstance().CheckHaveSugar())
		{
			return;
		}

		m_father.GetComponent<BoxCollider>().enabled=false;
		m_icon.color = new Color( 1.0f , 1.0f, 1.0f , 0.5f);
		m_uiClent.GetComponent<UIClient>().m_ForbidSendRay = false;
		GameObject.Find("SceneManager").GetComponent<PlaceOnGround>().EnableGroundClipFinger();
		UIManager.getInstance().m_SeclectType = CURRENTSECLECT.CURRENTSECLECT_SKILL;
	}

	public void SetComponentEnabled(bool enable)
	{
		GetComponent<tk2dUIDragItem>().enabled = enable;
		GetComponent<BoxCollider>().enabled = enable;
		gameObject.GetComponent<tk2dUIItem>().OnRelease += RleaseFunc;
		gameObject.GetComponent<tk2dUIItem>().OnDown += DownFunc;
	}

	void OnEnable()
	{

		m_father.transform.localPosition = Vector3.zero;
	}

	void ButtonDown()
	{
		Debug.Log("ButtonDown");
	}
	void OnRelease()
	{
		Debug.Log("ButtonRelease");
		m_father.transform.localPosition = Vector3.zero;
	}

	public void CheckSugarIsHave()
	{
		// With sugar left the icon is full colour with its collider and drag item on; without it
		// the icon is 0.6 grey with both off.
		if(SkillBarManager.getInstance().CheckHaveSugar())
		{
			m_icon.color = Color.white;
			gameObject.GetComponent<BoxCollider>().enabled = true;
			gameObject.GetComponent<tk2dUIDragItem>().enabled = true;
		}
		else
		{
			m_icon.color = new Color(0.6f,0.6f,0.6f);
			gameObject.GetComponent<BoxCollider>().enabled = false;
			gameObject.GetComponent<tk2dUIDragItem>().enabled = false;
		}
	}
}
