using UnityEngine;

/// <summary>
/// Gold drop: any touch sends it to GoldsBox, where Value is added as money.
/// </summary>
public class GoldsScript : MonoBehaviour {
    public GameObject GoldsBox; // 精灵所在的容器

    public int Value; // 一个有多少金币
    float StartTime; // 开始计时间
    bool TakeSun; // 被拾取

	/// <summary>
	/// Seconds the gold stays before vanishing, not counting paused time.
	/// </summary>
	public float StayTime = 20.0f;
	
	public float _PauseStartTime;
	public float _PauseEndTime;	
	public bool _Pause;
	
    // Use this for initialization
    void Start()
    {
        GoldsBox = GameObject.Find("GoldsBox");
        StartTime = Time.time;
    }

    void FixedUpdate()
    {
		// Pausing also freezes an in-flight pickup, since the return comes before the TakeSun
		// move.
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
				StartTime += (_PauseEndTime - _PauseStartTime);
			}
		}
		
        if (TakeSun)
        {
			float xpos = gameObject.transform.position.x;
			float ypos = gameObject.transform.position.y;
			
			float destx = GoldsBox.transform.position.x;
			float desty = GoldsBox.transform.position.y;
			
			gameObject.transform.position += new Vector3((destx - xpos) * 5.0f * Time.deltaTime,(desty - ypos) * 5.0f * Time.deltaTime,0);
			
			// Money is added only on arrival within 0.3 units; a gold on its way does not
			// expire.
			if(Mathf.Abs(xpos - destx) < 0.3f && Mathf.Abs(ypos - desty) < 0.3f)
			{
				F_UpManager.getInstance().AddMoney(Value);
				TakeSun = false; // taken: it lives to the frame's end, and a second physics step in the frame would add it again
				Destroy(gameObject);
			}
        }
		
		if((Time.time - StartTime > StayTime) && !TakeSun)
		{
			Destroy(gameObject);
		}
    }
	
	/// <summary>
	/// Called by name, likely from an animation event; touches cannot select the gold until then.
	/// </summary>
	void OpenCollider()
	{
		gameObject.collider.enabled = true;
	}

    #region NGUI Message区域
    // 手指触摸
    void OnTap(TapGesture gesture)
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
