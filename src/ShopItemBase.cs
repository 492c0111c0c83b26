/*
 * Base behaviour for one row in a shop list: it keeps the GoodsData shown and lets subclasses fill
 * labels and implement buying; the base versions store the data or do nothing.
 */
using UnityEngine;

public class ShopItemBase : MonoBehaviour
{

    protected tk2dTextMesh _ItemNameLabel;
    protected tk2dTextMesh _ItemTipsLabel;
    protected tk2dSprite _ItemIconSpr;

    protected tk2dTextMesh _ItemPrice;

    public GoodsData m_data;


    void Awake()
    {
   
    }

	// Use this for initialization
	void Start () 
    {

	}

    public virtual void ReFresh(GoodsData itemdata)
    {
        m_data = itemdata;
    }

    // Update is called once per frame
    void Update () 
    {
        
	}

    public virtual void CheckIsLock()
    {

    }

    public virtual void BuySelf()
    {

    }
}
