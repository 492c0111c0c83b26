/*
 * Handles clicks for buttons in the shop and its related popups, choosing the action from the
 * button's own name, its parent's name and, for some popups, the grandparent's name. Every click
 * first plays the click sound from the SoundManager object. Actions either toggle popups on the
 * shop board or the gamble board, or close the strengthen or gamble screens and open the shop on
 * its gold or diamond tab.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        // The absolute path finds only a root object named SoundManager; if it is absent,
        // GetComponent on null throws before any action runs.
        SoundController soundControl = GameObject.Find("/SoundManager").GetComponent<SoundController>();
        soundControl.Play_A_Sound(SoundController.m_Click);

        // Buttons must sit directly under these parent objects; a button placed deeper matches no
        // branch and only the sound plays.
        if (transform.parent.name == "ShopBoard")
        {
            switch (transform.name)
            {
                case "CloseButton":
                    ShopManager.getInstance().Show(false);
                    // Show(false) returns early when the board is null, so this line still clears
                    // the pause in that case.
                    GameData._PlayerPause = false;
                    break;
                case "IntoGoldShopButton":
                    ShopManager.getInstance().OpenShop(SHOPTYPE.GOLDSHOP);
                    break;
                case "IntoDiamondShopButton":
                    ShopManager.getInstance().OpenShop(SHOPTYPE.DIAMONDSHOP);
                    break;
                case "IntoRoleShopButton":
                    ShopManager.getInstance().OpenShop(SHOPTYPE.ROLESHOP);
                    break;
                case "CancelButton":
                    ShopManager.getInstance().m_board.m_DiamondNotEnough.SetActive(false);
                    break;
                // OK in the diamond shortage popup hides it and switches to the diamond tab.
                case "OKButton":
                    ShopManager.getInstance().m_board.m_DiamondNotEnough.SetActive(false);
                    ShopManager.getInstance().OpenShop(SHOPTYPE.DIAMONDSHOP);
                    break;
            }
        }
        else if (transform.parent.name == "GoldNotEnough")
        {
            switch (transform.name)
            {
                case "CancelButton":
                    //关闭给养界面
                    if (transform.parent.parent.name == "StrengthenBoard")
                    {
                        transform.parent.gameObject.SetActive(false);
                    }
                    // This check is separate from the one above, so under StrengthenBoard the
                    // popup hides itself and then the else branch also hides the shop's gold
                    // popup.
                    if (transform.parent.parent.name == "GambleMainBoard")
                    {
                        GambleManager.getInstance().m_Board.m_MoneyNotEnough.SetActive(false);
                    }
                    else
                    {
                        ShopManager.getInstance().m_board.m_GoldNotEnough.SetActive(false);
                    }
                    
                    break;
                // OK leaves the current screen for the shop's gold tab: it hides this popup,
                // closes the strengthen screen and, when the popup belongs to GambleMainBoard,
                // runs the gamble manager's recycle steps, closes gambling and switches back to
                // the map music.
                case "OKButton":
                    transform.parent.gameObject.SetActive(false);
                    StrengthenManager.getInstance().Show(false);
                    if (transform.parent.parent.name == "GambleMainBoard")
                    {
                        GambleManager.getInstance().m_Board.m_MoneyNotEnough.SetActive(false);
                        //如果是扭蛋回收物品
                        if (GambleManager.getInstance().m_RewardNum >= 0)
                        {
                            // RecyclePossession runs only when m_RewardNum is zero or more;
                            // RecycleBet runs in either case.
                            GambleManager.getInstance().RecyclePossession();
                        }
                        GambleManager.getInstance().RecycleBet();
                        GambleManager.getInstance().Show(false);
                        SoundController musicControl = GameObject.Find("SoundManager").GetComponent<SoundController>();
                        musicControl.Play_A_Music(SoundController.m_MapMusic1);
                    }
                    // Show(true) rebuilds and opens the role tab first, then OpenShop switches to
                    // gold.
                    ShopManager.getInstance().Show(true);
                    ShopManager.getInstance().OpenShop(SHOPTYPE.GOLDSHOP);
                    break;
            }
        }
        else if (transform.parent.name == "CountNotEnough")
        {
            switch (transform.name)
            {
                // This popup hides itself only under StrengthenBoard; the shop's gold popup is
                // hidden in either case.
                case "CancelButton":
                    if (transform.parent.parent.name == "StrengthenBoard")
                    {
                        transform.parent.gameObject.SetActive(false);
                    }
                        ShopManager.getInstance().m_board.m_GoldNotEnough.SetActive(false);
                    break;
                case "OKButton":
                    StrengthenManager.getInstance().Show(false);
                        ShopManager.getInstance().m_board.m_GoldNotEnough.SetActive(false);
                        ShopManager.getInstance().Show(true);
                        ShopManager.getInstance().OpenShop(SHOPTYPE.GOLDSHOP);
                    break;
            }
        }
        else if (transform.parent.name == "BuyConditionNotEnough")
        {
            switch (transform.name)
            {
                case "CancelButton":
                        ShopManager.getInstance().m_board.m_BuyConditionNotEnough.SetActive(false);
                    break;
                // Complement closes the popup and retries the role purchase through ShopManager,
                // which pays with diamonds.
                case "ComplementButton":
                        ShopManager.getInstance().m_board.m_BuyConditionNotEnough.SetActive(false);
                        ShopManager.getInstance().BuyConditionRoleItem();
                    break;
            }
        }
        else if (transform.parent.name == "DiamondNotEnough")
        {
            switch (transform.name)
            {
                case "CancelButton":
                    if (transform.parent.parent.name == "GambleMainBoard")
                    {
                        GambleManager.getInstance().m_Board.m_DiamondNotEnough.SetActive(false);
                    }
                    else
                    {
                        ShopManager.getInstance().m_board.m_DiamondNotEnough.SetActive(false);
                    }
                    
                    break;
                // Follows the gold OKButton path, but the strengthen screen is left as it is and
                // the shop opens on its diamond tab.
                case "OKButton":
                    if (transform.parent.parent.name == "GambleMainBoard")
                    {

                        GambleManager.getInstance().m_Board.m_DiamondNotEnough.SetActive(false);
                        //如果是扭蛋回收物品
                        if (GambleManager.getInstance().m_RewardNum >= 0)
                        {
                            GambleManager.getInstance().RecyclePossession();
                        }
                        GambleManager.getInstance().RecycleBet();
                        GambleManager.getInstance().Show(false);
                        SoundController musicControl = GameObject.Find("SoundManager").GetComponent<SoundController>();
                        musicControl.Play_A_Music(SoundController.m_MapMusic1);
                    }
                        ShopManager.getInstance().m_board.m_DiamondNotEnough.SetActive(false);
                        ShopManager.getInstance().Show(true);
                        ShopManager.getInstance().OpenShop(SHOPTYPE.DIAMONDSHOP);
                    break;
            }
        }
    }
}
