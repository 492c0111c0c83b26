/*
 * Runs a quit-confirmation dialog and keeps the shared GameData._PlayerPause flag in step with it
 * and with app pause and focus events. Escape toggles WinNow, and while it is set OnGUI draws a
 * full-screen backdrop and window 1, whose two buttons either save, log and quit or close the
 * dialog. Closing by button or by Escape clears the pause flag unless the pause panel is showing,
 * so the game stays paused under that panel. Home and the app callbacks set the flag and open the
 * pause panel when the UI is in the fight state.
 */
using UnityEngine;

public class AppQuit : MonoBehaviour
{
		public bool WinNow;

		public int WinWidth = 700;
		public int WinHeight = 520;
		public int BtnWidth = 220;
		public int BtnHeight = 70;
   public int Width;
    public int Height;

    public GUIStyle myStyle;
		public GUIStyle LabelStyle;
		public GUIStyle BtnStyle;
		public GUIStyle BackStyle;

    public Rect windowRect;
		public Rect winBackRect;

		public Texture2D bg_Texture;

    void Start()
    {
                this.Width = Screen.width;
				this.Height = Screen.height;
                // Centers the window once, from the screen size at Start, using integer division:
                // a 1280x720 screen gives x = 640 - 350 = 290 and y = 360 - 260 = 100.
                windowRect = new Rect(Width / 2 - WinWidth / 2, Height / 2 - WinHeight / 2, WinWidth, WinHeight);
    }

    void Update()
    {
	
		if(Input.GetKeyUp(KeyCode.Home))
		{
			GameData._PlayerPause = true;
			if(GameData._PlayerPause && UIManager.getInstance().m_CurrentUiState == GameUiState.GameUiState_FIGHTE)
			{
				PauseManager.getInstance().Show(true);
			}
		}
		if(WinNow && Input.GetKeyUp(KeyCode.Escape))
		{
			WinNow = false;
			if(!PauseManager.getInstance().m_PauseShow)
				GameData._PlayerPause = false;
			else
				GameData._PlayerPause = true;
		}
		else if(!WinNow && Input.GetKeyUp(KeyCode.Escape))
		{
			GameData._PlayerPause = true;
			WinNow = true;
		}
	
    }
    void OnGUI()
    {
		
			if(WinNow)
			{
				GUI.DrawTexture(new Rect(0f ,0f ,Screen.width ,Screen.height), bg_Texture, ScaleMode.StretchToFill, true, 0f);//绘制背景图片
				// GUI.Window returns the rect after any drag, so storing it back keeps the
				// window's position from frame to frame.
				windowRect = GUI.Window(1, windowRect, DoWindow, "保卫厨子", myStyle);
				GUI.FocusWindow(1);//把keyboard的控制权交给这个正在获得控制权的window
			}


    }

    void DoWindow(int windowID)
    {
		if(windowID == 1)
		{
			GUI.Label(new Rect(50 ,150 ,800 ,200 ), "是否退出游戏？" ,LabelStyle);

			// Button rects are relative to the window: with the defaults the first button sits at
			// x = 350 - 220 - 50 = 80, the second at 350 + 50 = 400, and both at y = 520 - 70 - 40
			// = 410.
			if(GUI.Button(new Rect(WinWidth / 2 - BtnWidth - 50, WinHeight - BtnHeight - 40, BtnWidth, BtnHeight), "是" ,BtnStyle))
			{
				// Progress is saved and the end-of-game log added before Application.Quit is
				// called.
				PlayerData.getInstance().SaveData();
				LogMananger.getInstance().AddEndGameLog();
				Application.Quit();
			}
			if(GUI.Button(new Rect(WinWidth / 2 + 50, WinHeight - BtnHeight - 40, BtnWidth, BtnHeight), "否" ,BtnStyle))
			{
				WinNow = false;
				if(!PauseManager.getInstance().m_PauseShow)
				{
					GameData._PlayerPause = false;
				}
				else
				{
					GameData._PlayerPause = true;
				}
			}
		}
    }

	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			GameData._PlayerPause = true;
		}
		if(GameData._PlayerPause && UIManager.getInstance().m_CurrentUiState == GameUiState.GameUiState_FIGHTE)
		{
			PauseManager.getInstance().Show(true);
		}
	}

	void OnApplicationFocus(bool focusStatus)
	{
		// The flag is set only when focus is gained; the panel then opens whenever the flag is
		// already set and the UI is in the fight state.
		if(focusStatus)
		{
			GameData._PlayerPause = true;
		}
		if( GameData._PlayerPause && UIManager.getInstance().m_CurrentUiState == GameUiState.GameUiState_FIGHTE)
		{
			PauseManager.getInstance().Show(true);
		}
	}
}
