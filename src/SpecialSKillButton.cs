/*
 * Runs the three paid special-skill buttons, told apart by object name and tied to special shop
 * entries 2, 3 and 4. A click with enough diamonds reports the purchase to the server when online,
 * logs it, deducts diamonds, saves, and starts the matching effect: freeze, poison or explosion.
 * Each button keeps its own cooldown in _cd, while all three share
 * UIManager.m_SpecialSkillPublicCD. Update re-applies the greyed or active look every frame from
 * both flags. Timed steps run through Invoke, and _lerpAlpha makes FixedUpdate fade in the
 * effect's background.
 */
using UnityEngine;

public class SpecialSKillButton : MonoBehaviour {
    GameObject _poison;
    GameObject _boom1;
    GameObject _boom2;
    bool _lerpAlpha;
    bool _cd;
    tk2dSprite _Lerpimg;
    float _ctime;

    /// <summary>
    /// Shop entry of the last purchase. SendCostDate reads it, including when it runs later as the
    /// callback of the id request, so it is set before any send.
    /// </summary>
    int index;

    public tk2dTextMesh m_costLabel;
	// Use this for initialization
    void Start()
    {
        // Shows the diamond price of the matching shop entry; an unknown name leaves the label as
        // it is.
        switch (transform.name)
        { 
            case "SpecialSkillA":
                m_costLabel.text = StoreData.m_SpecialShopDataList[2].Diamons.ToString() ;
                break;
            case "SpecialSkillB":
                m_costLabel.text = StoreData.m_SpecialShopDataList[3].Diamons.ToString();
                break;
            case "SpecialSkillC":
                m_costLabel.text = StoreData.m_SpecialShopDataList[4].Diamons.ToString();
                break;

        }
	}
	
	// Update is called once per frame
    void Update()
    {
        // While the shared cooldown is on, the button is greyed and its collider is off. When both
        // cooldowns are off it is re-enabled. When only _cd is on nothing changes, so it keeps the
        // grey set by _publicCD.
        if (UIManager.getInstance().m_SpecialSkillPublicCD)
        {
            transform.FindChild("Sprite1").GetComponent<tk2dSprite>().color = GameColors.unenableColor();
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else if (!UIManager.getInstance().m_SpecialSkillPublicCD && !_cd)
        {
            transform.FindChild("Sprite1").GetComponent<tk2dSprite>().color = new Color(1,1,1);
            gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }

    void FixedUpdate()
    {
        if (_lerpAlpha)
        {
            _LerpPosisonAlpha();
        }
    }

    /// <summary>
    /// A special bought starts the shared cooldown, which SetPublicCD clears 8 seconds later.
    /// </summary>
    public void OnClick()
    {
        if (transform.name == "SpecialSkillA")
        {
            if (PlayerData.getInstance().m_Diamond >= StoreData.m_SpecialShopDataList[2].Diamons)
            {
                index = 2;
                // Offline, the server report is skipped but the purchase still goes through
                // locally.
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (PlayerData.getInstance().m_Guid == "0")//如果没有guid就获得guid
                    {
                        PlayerData.getInstance().GetPlayerGuid(new GetIDSucFuc(SendCostDate));
                        return;
                    }
                    else
                    {
                        SendCostDate();
                    }
                }
                LogMananger.getInstance().AddConsumeLog(StoreData.m_SpecialShopDataList[2].ID, 0);
                PlayerData.getInstance().m_Diamond -= StoreData.m_SpecialShopDataList[2].Diamons;
                // Any purchase sets m_GuideID to 99 and saves it along with the diamond count.
                PlayerData.getInstance().m_GuideID = 99;
                PlayerData.getInstance().SaveGuide();
                PlayerData.getInstance().SavePossession();
                UIManager.getInstance().Ice_Effect();
                GameData.MakeAllFreeze();
                // Freeze: the button's own cooldown is 9 s, one second longer than the shared one.
                Invoke("SetEnable", 9);
                _publicCD();
            }
            else
            {
                // Without enough diamonds, nothing happens while m_GuideID is 23 or lower;
                // otherwise the diamond shop opens.
                if (PlayerData.getInstance().m_GuideID <= 23)
                    return;
                ShopManager.getInstance().Show(true);
                ShopManager.getInstance().OpenShop(SHOPTYPE.DIAMONDSHOP);
            }
        }
        else if (transform.name == "SpecialSkillB")
        {
            if (PlayerData.getInstance().m_Diamond >= StoreData.m_SpecialShopDataList[3].Diamons)
            {
                index = 3;
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (PlayerData.getInstance().m_Guid == "0")//如果没有guid就获得guid
                    {
                        PlayerData.getInstance().GetPlayerGuid(new GetIDSucFuc(SendCostDate));
                        return;
                    }
                    else
                    {
                        SendCostDate();
                    }
                }
                LogMananger.getInstance().AddConsumeLog(StoreData.m_SpecialShopDataList[3].ID, 0);
                PlayerData.getInstance().m_Diamond -= StoreData.m_SpecialShopDataList[3].Diamons;
                PlayerData.getInstance().m_GuideID = 99;
                PlayerData.getInstance().SaveGuide();
                PlayerData.getInstance().SavePossession();
                Poision_Effect();
                // Poison: the poisoning lands at 4.5 s, the same moment the bottle is hidden, and
                // the button's own cooldown lasts 13.5 s.
                Invoke("_usePoisionEffect", 4.5f);
                Invoke("SetEnable", 13.5f);
                _publicCD();
            }
            else
            {
                if (PlayerData.getInstance().m_GuideID <= 23)
                    return;
                ShopManager.getInstance().Show(true);
                ShopManager.getInstance().OpenShop(SHOPTYPE.DIAMONDSHOP);
            }
        }
        else if (transform.name == "SpecialSkillC")
        {
            if (PlayerData.getInstance().m_Diamond >= StoreData.m_SpecialShopDataList[4].Diamons) {

                index = 4;
                NetTool nt = new NetTool();
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (PlayerData.getInstance().m_Guid == "0")//如果没有guid就获得guid
                    {
                        PlayerData.getInstance().GetPlayerGuid(new GetIDSucFuc(SendCostDate));
                        return;
                    }
                    else
                    {
                        SendCostDate();
                    }
                }
                LogMananger.getInstance().AddConsumeLog(StoreData.m_SpecialShopDataList[4].ID, 0);
                PlayerData.getInstance().m_Diamond -= StoreData.m_SpecialShopDataList[4].Diamons;
                PlayerData.getInstance().m_GuideID = 99;
                PlayerData.getInstance().SaveGuide();
                PlayerData.getInstance().SavePossession();
                Boom_Effect();
                // Explosion: the blast lands at 2 s, together with the ground explosion and big
                // shake, and the own cooldown is 9 s.
                Invoke("_useBoomEffect", 2);
                Invoke("SetEnable", 9);
                _publicCD();
            }
            else
            {
                if (PlayerData.getInstance().m_GuideID <= 23)
                    return;
                ShopManager.getInstance().Show(true);
                ShopManager.getInstance().OpenShop(SHOPTYPE.DIAMONDSHOP);
            }
        }
    }

    /// <summary>
    /// Starts both cooldowns. _cd keeps this button off until SetEnable, and the shared flag keeps
    /// all three buttons off until SetPublicCD runs.
    /// </summary>
    private void _publicCD()
    {
        Invoke("SetPublicCD", 8);
        _cd = true;
         transform.FindChild("Sprite1").GetComponent<tk2dSprite>().color = GameColors.unenableColor();
        gameObject.GetComponent<BoxCollider>().enabled = false;
        UIManager.getInstance().m_SpecialSkillPublicCD = true;
    }

    /// <summary>
    /// Ends the shared cooldown; this button comes back only if its own cooldown is over.
    /// </summary>
    private void SetPublicCD()
    {
        UIManager.getInstance().m_SpecialSkillPublicCD = false;
        if (!_cd)
        {
            transform.FindChild("Sprite1").GetComponent<tk2dSprite>().color = new Color(1, 1, 1);
            gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Ends this button's own cooldown and re-enables it. If another button has started the shared
    /// cooldown meanwhile, the next Update greys it again.
    /// </summary>
    private void SetEnable()
    {
        _cd = false;
        transform.FindChild("Sprite1").GetComponent<tk2dSprite>().color =new Color (1,1,1);
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Spawns the poison effect and fades its "bg" sprite in. The camera shakes at 0.8 s, the
    /// bottle is hidden at 4.5 s and the effect is destroyed at 6 s.
    /// </summary>
    public void Poision_Effect() {
        _poison = Instantiate(Resources.Load("Prefabs/Effect/Magipoison")) as GameObject;
        _Lerpimg = _poison.transform.FindChild("bg").GetComponent<tk2dSprite>();
        _lerpAlpha = true;

        Invoke("_ShakCamera", 0.8f);
        Invoke("_BottonUnenble", 4.5f);
        Invoke("_Destory", 6);
    }

    private void _ShakCamera()
    {
        UIManager.getInstance().ShakCamera();
    }

    private void _BottonUnenble()
    {
        GameObject bottle = _poison.transform.FindChild("Magipoison_bottle").gameObject;
        bottle.SetActive(false);
    }

    private void _Destory()
    {
        Destroy(_poison);
        _poison = null;
    }

    private void _usePoisionEffect()
    {
        GameData.MakeAllPoisoning();
    }

    /// <summary>
    /// Spawns the bomb effect and fades its "Sprite" in. The vertical shake comes at 1 s; at 2 s
    /// the blast child is hidden and the ground explosion spawned; the first effect is destroyed at
    /// 3 s.
    /// </summary>
    public void Boom_Effect()
    {
        _boom1 = Instantiate(Resources.Load("Prefabs/Effect/MagiBoom")) as GameObject;
        _Lerpimg = _boom1.transform.FindChild("Sprite").GetComponent<tk2dSprite>();
        _lerpAlpha = true;

        Invoke("_ShakCameraBoomY", 1);
        Invoke("_BoomUnenble", 2);
        Invoke("_showfire", 2);
        Invoke("_DestoryBoom", 3);
    }

    private void _showfire()
    {
        _boom2 = Instantiate(Resources.Load("Prefabs/Effect/MagiBoom_02_GroundExplosion")) as GameObject;
        UIManager.getInstance().ShakCameraBig();
    }

    private void _ShakCameraBoomY()
    {
        UIManager.getInstance().ShakCameraY();
    }

    private void _BoomUnenble()
    {
        GameObject blast = _boom1.transform.FindChild("MagiBoom_01").gameObject;
        blast.SetActive(false);
    }

    private void _DestoryBoom()
    {
        Destroy(_boom1);
        _boom1 = null;
    }

    private void _useBoomEffect()
    {
       GameData.MakeAllBoom();
    }

    /// <summary>
    /// Alpha is computed before _ctime advances, so the first step shows 0, and with _ctime at 0.4
    /// alpha is 0.5. Mathf.Lerp clamps at 1. Once _ctime passes 0.8 the fade stops and _ctime
    /// resets for the next effect.
    /// </summary>
    private void _LerpPosisonAlpha()
    {
        _Lerpimg.color = new Color(_Lerpimg.color.r, _Lerpimg.color.g, _Lerpimg.color.b, Mathf.Lerp(0, 1, _ctime / 0.8f));

        _ctime += Time.deltaTime;
        if (_ctime > 0.8f)
        {
            _lerpAlpha = false;
            _ctime = 0;
        }
    }

    //动态发送道具到服务器函数，更新出用的数据
    private void SendCostDate()
    {
        // Posts the purchase to the shopping address with the player id, the id of shop entry
        // index, gold "0", the channel and the current progress.
        NetBase nb = new NetBase(NetConfig.ShoppingAdress);
        nb.AddValue("userId", PlayerData.getInstance().m_Guid);
        nb.AddValue("goodsId", StoreData.m_SpecialShopDataList[index].ID.ToString());
        nb.AddValue("gold", "0");
        nb.AddValue("channel", UiProperties.ChannelNum);
        nb.AddValue("schedule", PlayerData.getInstance().GetProgress().ToString());
        nb.send();
    } 

}
