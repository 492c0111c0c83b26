/*
 * Opens the shop on click, choosing the gold or diamond shop by the parent object's name, "Money"
 * or "Diamond"; any other parent name does nothing.
 */
using UnityEngine;

public class M_UpButton : MonoBehaviour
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
