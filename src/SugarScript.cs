/*
 * Controls a sugar pickup. It plays its effect and lets a waiting guide continue when the guide ID
 * is 11. Once a touch sets TakeSun, it flies to SugarBox, adds one sugar there and is destroyed.
 * An untaken sugar expires after StayTime seconds of unpaused time.
 */
using UnityEngine;

public class SugarScript : MonoBehaviour {
    public GameObject SugarBox; // 精灵所在的容器

    public int Value;
    float StartTime; // 开始计时间
    bool TakeSun; // 被拾取
	
	public float StayTime = 15.0f;
	
	public float _PauseStartTime;
	public float _PauseEndTime;	
	public bool _Pause;
	
    // Use this for initialization
    void Start()
    {
        SugarBox = GameObject.Find("SugarBox");
        StartTime = Time.time;
		animation.Play("Sugar_Effect");
		
		if(PlayerData.getInstance().m_GuideID == 11)
		{
			GuideManger.getInstance().ContinueGuide();
		}
    }    

    void FixedUpdate()
    {
        // This runs before the pause check, so a taken sugar keeps flying and can be collected
        // while the game is paused.
        if (TakeSun)
        {
			float xpos = gameObject.transform.position.x;
			float ypos = gameObject.transform.position.y;
			
			float destx = SugarBox.transform.position.x;
			float desty = SugarBox.transform.position.y;
			
			gameObject.transform.position += new Vector3((destx - xpos) * 5.0f * Time.deltaTime,(desty - ypos) * 5.0f * Time.deltaTime,0);
			
			// Each step closes 5 × deltaTime of the gap, and arrival needs under 0.3 units on both
			// axes, tested before the move.
			if(Mathf.Abs(xpos - destx) < 0.3f && Mathf.Abs(ypos - desty) < 0.3f)
			{
				SkillBarManager.getInstance().AddSugar();
				TakeSun = false; // taken: it lives to the frame's end, and a second physics step in the frame would add it again
				Destroy(gameObject);
			}
        }
		
		if(GameData._PlayerPause)
		{
			if(!_Pause)
			{
				_PauseStartTime = Time.time;
			}			
			_Pause = true;			
			return;
		}
		else
		{
			if(_Pause)
			{
				_Pause = false;
				_PauseEndTime = Time.time;
				// Paused time is added to StartTime, so a 4 s pause gives 4 s more before expiry.
				StartTime += (_PauseEndTime - _PauseStartTime);
			}
		}

        // 15秒之后自杀 (a sugar on its way to the box is not)
		if((Time.time - StartTime > StayTime) && !TakeSun)
		{
			Destroy(gameObject);
		}
    }
	
	void OpenCollider()
	{
		gameObject.collider.enabled = true;
		animation.Play("Sugar_idel");
	}

    #region NGUI Message区域
    // 手指触摸
    void OnTap(TapGesture gesture)
    {
		if (null != gesture && null != gesture.Selection)
		{
			// A repeat touch only sets TakeSun again, so the sugar is still added once.
			if(gesture.Selection.gameObject == gameObject)
			{
       			TakeSun = true;
			}
		}
    }

    // 手指滑动
    void OnSwipe(SwipeGesture gesture)
    {
		 if (null != gesture && null != gesture.Selection)
		 {
			if(gesture.Selection.gameObject == gameObject)
			{
       			TakeSun = true;
			}
		 }
    }
	
		// 手指滑动
    void OnFingerHover(FingerHoverEvent e)
    {
		 if (null != e && null != e.Selection)
		 {
			 if(e.Selection.gameObject == gameObject)
			 {
        		TakeSun = true;
			 }
		 }
    }
    #endregion
}
