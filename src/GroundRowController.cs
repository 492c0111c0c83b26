/*
 * Holds one row's ten ground tiles and derives row-wide flags from them once they exist.
 */
using UnityEngine;

public class GroundRowController : MonoBehaviour
{
    public int RowNo;
    public float BaseLineY;

    public GameObject[] GroundRow = new GameObject[10];
    public bool NoAcross;
    public bool NoPlant;
    public Transform RowTrans;
    public bool HasEnemy;
    bool RunFlag;
    // Use this for initialization
    void Start()
    {
        RowTrans = this.gameObject.transform;
        // BaseLineY is taken 0.35 units below the row object's position at Start.
        BaseLineY = this.gameObject.transform.position.y - 0.35f;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs each frame until at least ten objects tagged GroundRow_ plus RowNo are found. It
        // then ORs the NoAcross and NoPlant flags of the first ten into the row once and stops.
        if (!RunFlag)
        {
            GameObject[] GroundRows = GameObject.FindGameObjectsWithTag("GroundRow_" + RowNo);
            if (GroundRows.Length < 10)
            {
                return;
            }
            for (int i = 0; i < 10; i++)
            {
                if (GroundRows[i].GetComponent<GroundClipController>().NoAcross)
                {
                    NoAcross = true;
                }
                if (GroundRows[i].GetComponent<GroundClipController>().NoPlant)
                {
                    NoPlant = true;
                }
            }
            RunFlag = true;
        }
    }

    /// <summary>
    /// Searches by tag on each call; true if any tagged tile has HasEnemy.
    /// </summary>
    bool TestEnemy()
    {
        GameObject[] GroundRows = GameObject.FindGameObjectsWithTag("GroundRow_" + RowNo);
        for (int i = 0; i < GroundRows.Length; i++)
        {
            if (GroundRows[i].GetComponent<GroundClipController>().HasEnemy)
            {
                return true;
            }
        }
        return false;
    }

}
