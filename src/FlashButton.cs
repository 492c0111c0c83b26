/*
 * Pulses a flash sprite while a condition holds. Under a parent named "IntoStrengthButton" the
 * condition is the strengthen manager's open flag; under any other parent it is the shop manager's
 * can-buy flag. Each frame the sprite is shown or hidden to match. While shown, its alpha ramps
 * from 0 toward 1 and snaps back to 0 once it reaches 1.
 */
using UnityEngine;

public class FlashButton : MonoBehaviour
{
    public tk2dSprite m_FlashSpr;
    /// <summary>
    /// Length in seconds of one fade-in on the strengthen branch; the shop branch uses a fixed 1
    /// second instead.
    /// </summary>
    private float allTime = 1.5f;
    private float CurrentTime;
    private string parentName = string.Empty;

    // Use this for initialization
    void Awake()
    {
        // The parent name is read once here, so reparenting later does not change which flag
        // drives the flash.
        parentName = transform.parent.name;
    }

    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
        if (parentName == "IntoStrengthButton")
        {
            if (StrengthenManager.getInstance().m_HaveOpen)
            {
                m_FlashSpr.gameObject.SetActive(true);
                // Alpha at 1 is reset to 0 before the timer runs again, which makes the fade
                // repeat instead of stopping at full.
                if (m_FlashSpr.color.a >= 1)
                {
                    m_FlashSpr.color = new Color(m_FlashSpr.color.r, m_FlashSpr.color.g, m_FlashSpr.color.b, 0);
                }
                else
                {
                    CurrentTime += Time.deltaTime;
                    // Example: with allTime 1.5 and CurrentTime 0.75, alpha becomes Lerp(0,1,0.5)
                    // = 0.5. Mathf.Lerp clamps its factor, so alpha lands exactly on 1 once the
                    // timer passes allTime, and the next frame resets it.
                    m_FlashSpr.color = new Color(m_FlashSpr.color.r, m_FlashSpr.color.g, m_FlashSpr.color.b, Mathf.Lerp(0, 1, CurrentTime / allTime));
                    if (CurrentTime >= allTime)
                    {
                        CurrentTime = 0;
                    }
                }
            }
            else
            {
                m_FlashSpr.gameObject.SetActive(false);
            }
        }
        else
        {
            if (ShopManager.getInstance().m_HaveCanBuy)
            {
                m_FlashSpr.gameObject.SetActive(true);
                if (m_FlashSpr.color.a >= 1)
                {
                    m_FlashSpr.color = new Color(m_FlashSpr.color.r, m_FlashSpr.color.g, m_FlashSpr.color.b, 0);
                }
                else
                {
                    CurrentTime += Time.deltaTime;
                    m_FlashSpr.color = new Color(m_FlashSpr.color.r, m_FlashSpr.color.g, m_FlashSpr.color.b, Mathf.Lerp(0, 1, CurrentTime / 1f));
                    if (CurrentTime >= 1f)
                    {
                        CurrentTime = 0;
                    }
                }
            }
            else
            {
                m_FlashSpr.gameObject.SetActive(false);
            }
        }
        
    }
}
