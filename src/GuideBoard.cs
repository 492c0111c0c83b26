/*
 * Scene component that holds the tutorial panels; its Awake registers it with GuideManger and
 * hides every panel. ShowGuidObj and CloseGuide switch panels on and off, and waitContinueGuide
 * and waitLockMap schedule delayed calls through Invoke. Update watches guide id 9 and moves on
 * once the player has enough energy for the card in the third slot. A pending delayed continuation
 * is dropped once if GuideManger.m_Jump is set when it fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideBoard : MonoBehaviour 
{

	
    public List<GameObject> m_GuideObjList;

    /// <summary>
    /// Makes the id 9 check in Update fire only once for the life of this board.
    /// </summary>
    private bool _once = true;

    public GameObject m_Guide10EX;

    public GameObject m_MapGuideHand;
    // Use this for initialization
    void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    //当为id为9且能量足够时
        if (PlayerData.getInstance().m_GuideID == 9
            && PlayerData.getInstance().m_Energy >= F_LeftManager.getInstance().m_board.m_LeftGameObjList[2].transform.FindChild("Basefrontobj(Clone)").GetComponent<SeclectPlantItem>().m_data.m_Cost
            && !F_LeftManager.getInstance().m_board.m_LeftGameObjList[2].transform.FindChild("Basefrontobj(Clone)").GetComponent<SeclectPlantItem>().m_ForbidOPME
            && _once)
        {
            // This branch only runs when the flag is already false, so the assignment changes
            // nothing; _once keeps the step from being shown again on the next frames.
            F_LeftManager.getInstance().m_board.m_LeftGameObjList[2].transform.FindChild("Basefrontobj(Clone)").GetComponent<SeclectPlantItem>().m_ForbidOPME = false;
            _once = false;
            GuideManger.getInstance().ContinueGuide();
        }
	}


    void invokeContinueGuide()
    {
        GuideManger.getInstance().ContinueGuide();
    }

    void Awake()
    {
        GuideManger.getInstance().m_board = this;

        foreach (GameObject guideObj in m_GuideObjList)
        {
            guideObj.SetActive(false);
        }

    }
    public void ShowGuidObj(int id)
    {
          Debug.Log(id);
        // Ids of 14 and above are shifted down by 14 so that the shop-stage ids reuse list
        // positions; for example, id 15 shows m_GuideObjList[1].
        if (id <= m_GuideObjList.Count)
        {
            if (id >= 14)
            {
                id -= 14;
            }
            // Init runs before SetActive, while the panel may still be inactive, and
            // GuideObjItem.Init looks up its own label for that case.
            m_GuideObjList[id].GetComponent<GuideObjItem>().Init();

            m_GuideObjList[id].SetActive(true);
        }
    }
    public void CloseGuide()
    {
        foreach (GameObject guideObj in m_GuideObjList)
        {
            guideObj.SetActive(false);
        }
    }

    public void waitContinueGuide(float time)
    {
        // Delayed continuation; _waitContinueGuide shows how m_Jump cancels it.
        Invoke("_waitContinueGuide",time);
    }

    public void waitLockMap(float time)
    {
        Invoke("_invokLock",time);
    }

    void _invokLock()
    {
        UIManager.getInstance().m_LockMap = true;
    }
    void _waitContinueGuide()
    {
        // m_Jump cancels exactly one pending continuation and is cleared as it is used.
        if (GuideManger.getInstance().m_Jump)
        {
            GuideManger.getInstance().m_Jump = false;
            return;
        }
        GuideManger.getInstance().ContinueGuide();
    }
}
