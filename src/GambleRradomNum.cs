/*
 * Animates the big-or-small draw on a text label. RandomNum starts a coroutine that writes a
 * random number every m_RandomNumTime seconds and starts itself again while
 * GambleManager.isHaveResult is false. _Result then shows five more random values at growing
 * delays before the server's m_RandomResult, and it calls CalculateRandomResult.
 */
using UnityEngine;
using System.Collections;

public class GambleRradomNum : MonoBehaviour
{
    public tk2dTextMesh m_NumLabel;
    // Use this for initialization
    void Awake()
    {

    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void RandomNum()
    {
        StartCoroutine(_RandomNum());
    }
    IEnumerator _RandomNum()
    {
        // Random.Range with int arguments excludes the maximum, so the label shows 1 to 13.
        m_NumLabel.text = Random.Range(1, 14).ToString();
        yield return new WaitForSeconds(GambleManager.getInstance().m_RandomNumTime);
        if (!GambleManager.getInstance().isHaveResult)
        {
            StartCoroutine(_RandomNum());
        }
        else
        {
            StartCoroutine(_Result());
        }

    }
    IEnumerator _Result()
    {
        m_NumLabel.text = Random.Range(1, 14).ToString();
        // Delays of 0.12, 0.2, 0.3, 0.42 and 0.7 seconds slow the spin down, about 1.74 seconds in
        // total before the real number appears.
        yield return new WaitForSeconds(0.12f);
        m_NumLabel.text = Random.Range(1, 14).ToString();
        yield return new WaitForSeconds(0.2f);
        m_NumLabel.text = Random.Range(1, 14).ToString();
        yield return new WaitForSeconds(0.3f);
        m_NumLabel.text = Random.Range(1, 14).ToString();
        yield return new WaitForSeconds(0.42f);
        m_NumLabel.text = Random.Range(1, 14).ToString();
        yield return new WaitForSeconds(0.7f);
        m_NumLabel.text = GambleManager.getInstance().m_RandomResult.ToString();
        // The guess is scored only here, so the reward changes only after the animation ends.
        GambleManager.getInstance().CalculateRandomResult();
    }
}
