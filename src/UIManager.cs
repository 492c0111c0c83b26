/*
 * Lazily created singleton holding the game's UI state and shared flags such as the map lock and
 * the special-skill shared cooldown. Its constructor creates the plant-selection, panel and result
 * managers, finds the "tk2dCamera" object and loads player data. When the saved id is "0" and the
 * network is reachable, it also requests a player id, and GetPlayerMsgSucceed stores the reply.
 * IntoSeclectBoard and IntoFightBoard switch the state and panels. The plant methods check and
 * charge the current selection, and the effect methods spawn effects and shake the camera with
 * iTween.
 */
using UnityEngine;
using System.Collections.Generic;
public enum GameUiState
{
    GameUiState_Login,GameUiState_SECLECT,GameUiState_FIGHTE,GameUiState_MainBoard
}

public class UIManager
{
    public GameUiState m_CurrentUiState;

    public string m_CurrentLevelName = string.Empty;

    public float m_CurrentTimeScale = 1;

    public bool m_isForbidOperation;

    private static UIManager m_Manager;

    public CURRENTSECLECT m_SeclectType;
    
    public tk2dCamera m_MainCamera;

    public bool m_LockMap;

    public bool m_SpecialSkillPublicCD;

    public bool m_nettesting;

    private UIManager()
    {
        SeclectPlantManager.getInstance();
        F_BottonManager.getInstance();
        F_UpManager.getInstance();

        F_GroudManger.getInstance();

        ResultManager.getInstance();

        m_CurrentUiState = GameUiState.GameUiState_Login;

        // The constructor needs an object named "tk2dCamera" in the scene, so the first
        // getInstance call must come after that scene is loaded.
        m_MainCamera = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
        PlayerData.getInstance().LoadData();

        if (PlayerData.getInstance().m_Guid == "0" && Application.internetReachability != NetworkReachability.NotReachable)//如果没有guid就获得guid
        {
            GetPlayerGuidMsg();
        }
    }

    public static UIManager getInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new UIManager();
        }
        return m_Manager;
    }

    public void IntoSeclectBoard()
    {
        m_CurrentUiState = GameUiState.GameUiState_SECLECT;
         F_LeftManager.getInstance().Show(true);
        SeclectPlantManager.getInstance().Show(true);

       
    }

    public void IntoFightBoard()
    {
        m_CurrentUiState = GameUiState.GameUiState_FIGHTE;
        // Entering a fight clears any shared special-skill cooldown left from before.
        m_SpecialSkillPublicCD = false;
        F_BottonManager.getInstance().Show(true);
        F_UpManager.getInstance().Show(true);
        F_GroudManger.getInstance().Show(true);

        foreach (GameObject slot in F_LeftManager.getInstance().m_board.m_LeftGameObjList)
        {
            slot.transform.FindChild("Basefrontobj(Clone)/moveIcon").GetComponent<MovePlantIcon>().SetComponentEnabled(true);
            // While m_GuideID is 20 or lower the plant icons cannot be dragged; above 20 dragging
            // is enabled.
            if (PlayerData.getInstance().m_GuideID <=20)
            {
                slot.transform.FindChild("Basefrontobj(Clone)/moveIcon").GetComponent<MovePlantIcon>().SetUIDragItemEnabled(false);
            }else
            slot.transform.FindChild("Basefrontobj(Clone)/moveIcon").GetComponent<MovePlantIcon>().SetUIDragItemEnabled(true);
        }
        SeclectPlantManager.getInstance().m_CurrentSeclectObj = null;
        GameObject.Find("SceneManager").GetComponent<PlaceOnGround>().DisableGroundClipFinger();
    }

    //检查辨识当前是否可以放置
    public bool CheckPlantCondition()
    {
        // Placement needs a selected plant that is not forbidden and enough energy. Equal energy
        // is enough: energy 50 for a cost of 50 passes, and 49 fails.
        if (SeclectPlantManager.getInstance().m_CurrentSeclectObj == null)
        {
            return false;
        }
        else if (SeclectPlantManager.getInstance().m_CurrentSeclectObj.GetComponent<SeclectPlantItem>().m_ForbidOPME)
        {
            return false;
        }
        else if (PlayerData.getInstance().m_Energy < SeclectPlantManager.getInstance().m_CurrentSeclectObj.GetComponent<SeclectPlantItem>().m_data.m_Cost)
        {
            return false;
        }

        else
            return true;
    }

    /// <summary>
    /// Charges by adding the negative cost. Like IntoCD, it assumes a current selection, so it
    /// belongs after CheckPlantCondition returned true.
    /// </summary>
    public void CostEnergy()
    {
        F_UpManager.getInstance().AddEnergy(-SeclectPlantManager.getInstance().m_CurrentSeclectObj.GetComponent<SeclectPlantItem>().m_data.m_Cost);
    }
    public void IntoCD()
    {
        SeclectPlantManager.getInstance().m_CurrentSeclectObj.GetComponent<SeclectPlantItem>().CalculateCD();
    }
    public void ShowResult(F_Result result)
    {
        ResultManager.getInstance().show(result);
    }
    public void ReduceLife()
    {
        F_UpManager.getInstance().m_board.ReduceLife();
    }
    public void Ice_Effect()
    {
        Object.Instantiate(Resources.Load("Prefabs/Effect/MagicIce") as GameObject);
        ShakCamera();
    }
    /// <summary>
    /// Each shake looks the camera up again instead of using the one found in the constructor.
    /// Amplitudes are 0.1 on all axes here, 0.1 on Y only, then 0.5, each lasting 0.5 s, and
    /// finally 0.2 for 0.05 s.
    /// </summary>
    public void ShakCamera()
    {
        m_MainCamera = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
      iTween.ShakePosition(m_MainCamera.gameObject,Vector3.one*0.1f,0.5f);
    }
    public void ShakCameraY()
    {
        m_MainCamera = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
        iTween.ShakePosition(m_MainCamera.gameObject, new Vector3(0f,1f,0f) * 0.1f, 0.5f);
    }
    public void ShakCameraBig()
    {
        m_MainCamera = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
        iTween.ShakePosition(m_MainCamera.gameObject, Vector3.one * 0.5f, 0.5f);
    }
    public void ShakCameraStar()
    {
        m_MainCamera = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();
        iTween.ShakePosition(m_MainCamera.gameObject, Vector3.one * 0.2f, 0.05f);
    }

    //动态发送获取ID函数
    private void GetPlayerGuidMsg()
    {
        // Registers this device by its unique identifier and channel; GetPlayerMsgSucceed handles
        // the reply.
        NetBase reg = new NetBase(NetConfig.RegAdress);
        reg.AddValue("userKey", SystemInfo.deviceUniqueIdentifier);
        reg.AddValue("channel", UiProperties.ChannelNum);
        reg.m_func = GetPlayerMsgSucceed;
        reg.send();
    }

    //动态获取ID函数回调
    private void GetPlayerMsgSucceed(string json)
    {
        // A reply starting with "-1" leaves the id at "0", so the next check for "0" asks again.
        // Otherwise userId is stored and saved.
        if (json.StartsWith("-1"))
        {
            return;
        }
        Dictionary<string, object> dic = NetBase.ExcuteObj(json);
        PlayerData.getInstance().m_Guid = (string)dic["userId"];
        PlayerData.getInstance().SaveGuid();
    } 
}
