/*
 * Each cell of a ring-shaped gamble board lights a running marker that travels cell to cell: a
 * cell lights its mark, waits, clears it, then starts the next cell's coroutine. State shared
 * through the GambleManager singleton sets the speed, when each stage ends and the final result.
 * Stage one runs forward through child links at a fixed interval until m_BreakLoop is set and the
 * marker reaches m_LowDownPos. Stage two keeps going forward with a growing delay until it reaches
 * m_FirstPosItem. If m_ReRollPos is set, stage three then runs backward through parent links.
 */
using System.Collections.Generic;
using UnityEngine;

public class GambleItem : MonoBehaviour
{
    /// <summary>
    /// Its colour shows or hides the running light, while its active flag is toggled for blinking.
    /// </summary>
    public tk2dSprite m_mark;

    public int m_ItemId;

    /// <summary>
    /// Links that form the ring: child is followed forward in stages one and two, parent backward
    /// in stage three.
    /// </summary>
    public GambleItem m_parentNode;

    public GambleItem m_childNode;

    public int m_PosIndex;

    public bool m_blink;
    // Use this for initialization
    private void Awake()
    {
        // Requires a child object named "mark"; a clear colour leaves every cell unlit at start.
        m_mark = transform.FindChild("mark").GetComponent<tk2dSprite>();
        m_mark.color = Color.clear;
    }

    private void Start()
    {
    }

    private void FixedUpdate()
    {
        // Flips visibility on every physics step, so the mark flashes at the fixed timestep rate.
        if(m_blink)
        {
            if (m_mark.gameObject.activeSelf)
            {
                m_mark.gameObject.SetActive(false);
            }
            else
            {
                m_mark.gameObject.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SetItemID(int ID, int posindex)
    {
        m_ItemId = ID;
        m_PosIndex = posindex;
    }


    //开始一阶段转动
    public System.Collections.IEnumerator BeginGamble()
    {
        // Stage one moves on to stage two from this same cell, which lights it there.
        if(GambleManager.getInstance().m_BreakLoop && GambleManager.getInstance().m_Board.
            m_GambleItemList[GambleManager.getInstance().m_LowDownPos] == this)
        {
            
            GambleManager.getInstance().m_Board.m_BeginTwoStage = true;
            StartCoroutine(BeginTwoStage());
            yield return null;
        }
        else
        {
            m_mark.color = Color.white;

            
            yield return new WaitForSeconds(GambleManager.getInstance().m_IntervalTime);

            m_mark.color = Color.clear;

            GambleManager.getInstance().m_LastMarkItem = this;
            GambleManager.getInstance().m_Board.m_SounderManager.Play_A_Sound(SoundController.m_Run);
            // Only one cell in the chain is lit at a time, because each cell clears its mark
            // before handing off.
            StartCoroutine(m_childNode.BeginGamble());
        }

        

    }


    //开始二阶段转动
    public System.Collections.IEnumerator BeginTwoStage()
    {
        if(GambleManager.getInstance().m_FirstPosItem ==this)
        {
            m_mark.color = Color.white;
            m_blink = true;
            // With a reroll pending, the reward label is set later by stage three instead.
            if (GambleManager.getInstance().m_ReRollPos < 0)
            {
                GambleManager.getInstance().m_Board.m_RewardLabel.text =
                    GambleManager.getInstance().m_RewardNum.ToString();
            }

            // A nonzero reward blinks the cell for three seconds; a zero reward clears the bet
            // with no wait, so blinking ends in the same frame.
            if (GambleManager.getInstance().m_RewardNum != 0)
            {
                // At position indexes 6 and 18 the running sound is not replaced by the cover
                // sound.
                if (m_PosIndex != 6 && m_PosIndex != 18)
                {
                    GambleManager.getInstance().m_Board.m_SounderManager.Stop_Sound();
                    GambleManager.getInstance().m_Board.m_SounderManager.Play_A_Sound(SoundController.m_Cover);
                }
                yield return new WaitForSeconds(3.0f);
            }
            else
            {
                GambleManager.getInstance().ClearBet();
            }
            m_blink = false;
            // Forces the mark visible, whatever state the blink toggle left it in.
            m_mark.gameObject.SetActive(true);
            GambleManager.getInstance().m_LastMarkItem = this;



            // A reroll continues from this cell, and stage three later re-enables input.
            if (GambleManager.getInstance().m_ReRollPos >= 0)
            {
                StartCoroutine(BeginThreeStage());
            }
            yield return 0;
            // Input is released one frame after the stop; a backward run releases it when it stops.
            if (GambleManager.getInstance().m_ReRollPos < 0)
            {
                GambleManager.getInstance().m_ForbidOP = false;
            }

            
        }
        else
        {
            m_mark.color = Color.white;

            yield return new WaitForSeconds(GambleManager.getInstance().m_LowDownTime);
            // Slows the run step by step: with 0.1 and an added 0.05, the waits are 0.1, 0.15, 0.2
            // seconds.
            GambleManager.getInstance().m_LowDownTime += GambleManager.getInstance().m_LowDownAddTime;

            m_mark.color = Color.clear;

            GambleManager.getInstance().m_Board.m_SounderManager.Play_A_Sound(SoundController.m_Run);
            StartCoroutine(m_childNode.BeginTwoStage());
        }
        
        
        
    }

    public System.Collections.IEnumerator BeginThreeStage()
    {
        // Stage three walks backward until it reaches the cell at m_ReRollPos in the board list.
        if (GambleManager.getInstance().m_Board.m_GambleItemList[GambleManager.getInstance().m_ReRollPos] == this)
        {
            m_mark.color = Color.white;
            m_blink = true;
            GambleManager.getInstance().m_LastMarkItem = this;


            GambleManager.getInstance().m_Board.m_RewardLabel.text =
                GambleManager.getInstance().m_RewardNum.ToString();
            if (GambleManager.getInstance().m_RewardNum == 0)
            {
                GambleManager.getInstance().ClearBet();
                
            }
            else
            {
                GambleManager.getInstance().m_Board.m_SounderManager.Stop_Sound();
                GambleManager.getInstance().m_Board.m_SounderManager.Play_A_Sound(SoundController.m_Cover);
                yield return new WaitForSeconds(3.0f);
            }
            m_blink = false;
            m_mark.gameObject.SetActive(true);


            // Input stays blocked until the backward run has stopped and finished its blink.
            GambleManager.getInstance().m_ForbidOP = false;
        }
        else
        {


            m_mark.color = Color.white;

            Debug.Log(m_PosIndex + "..." + m_parentNode.m_PosIndex);

            // Each backward step waits m_ReRollTime rather than the growing stage-two delay.
            yield return new WaitForSeconds(GambleManager.getInstance().m_ReRollTime);
            GambleManager.getInstance().m_LowDownTime += GambleManager.getInstance().m_LowDownAddTime;
            m_mark.color = Color.clear;


            GambleManager.getInstance().m_Board.m_SounderManager.Play_A_Sound(SoundController.m_Run);
            StartCoroutine(m_parentNode.BeginThreeStage());
        }
        
        
    }
}
