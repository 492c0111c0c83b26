/*
 * Click handler on the currency buttons: once the guide id is above 23, a button whose parent is
 * named Money or Diamond opens the shop on the gold or diamond page.
 */
using UnityEngine;

public class F_UpButton : MonoBehaviour 
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        if (PlayerData.getInstance().m_GuideID <= 23)
        {
            return;
        }
        if (transform.parent.name == "Money")
        {
            ShopManager.getInstance().Show(true);
            ShopManager.getInstance().OpenShop(SHOPTYPE.GOLDSHOP);
        }
        if (transform.parent.name == "Diamond")
        {
            ShopManager.getInstance().Show(true);
            ShopManager.getInstance().OpenShop(SHOPTYPE.DIAMONDSHOP);
        }
    }
}
