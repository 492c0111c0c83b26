/*
 * Runs a three-stage crazy effect on this object together with a spawned CrazyEffects object,
 * which keeps a back reference in Father. Crazy spawns the effect. The effect's DoCrazy then calls
 * DoCrazy here, which starts the crazy animation and schedules FinishCrazy after CrazyTime
 * seconds. The effect's FinishCrazy then calls AfterCrazy and destroys itself, and AfterCrazy
 * returns this object to IDLE.
 */
using UnityEngine;

public class CrazyController : MonoBehaviour
{
    public bool PlayCrazyAnim = true;
    public GameObject CrazyObj;
    public GameObject CrazyPrefab;
    public bool FlagFinishCrazy = false;

    // Use this for initialization
    void Start ()
    {
        CrazyPrefab =  Resources.Load("Prefabs/Productors/CrazyEffects", typeof(GameObject)) as GameObject;
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Crazy()
    {
        // If the prefab did not load, nothing happens and the status stays unchanged.
        if (null != CrazyPrefab)
        {
            gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.CRAZY;
            CrazyObj = (GameObject)GameObject.Instantiate(CrazyPrefab, gameObject.transform.position, Quaternion.identity);
            if (CrazyObj != null)
            {
                CrazyObj.animation.Play("CrazyEffects_1");
            }
            CrazyObj.GetComponent<CrazyEffectController>().Father = gameObject;
        }
    }

    public void DoCrazy()
    {
        if (CrazyObj != null)
        {
            CrazyObj.animation.Play("CrazyEffects_2");
        }
          

        if(PlayCrazyAnim)
        {
            gameObject.animation.Play(gameObject.GetComponent<SpriteInfo>().PrefabName + "_crazy");
        }
        
        // CrazyTime is read in seconds from SpriteInfo at the moment the crazy stage starts.
        Invoke("FinishCrazy", gameObject.GetComponent<SpriteInfo>().CrazyTime);
    }

    public void FinishCrazy()
    {
        gameObject.animation.Play(gameObject.GetComponent<SpriteInfo>().PrefabName + "_idle");
        if (CrazyObj != null)
        {
            CrazyObj.animation.Play("CrazyEffects_3");
        }
    }

    public void AfterCrazy()
    {
        CrazyObj = null;
        gameObject.GetComponent<SpriteInfo>().Artor_Status = ARTOR_STATUS.IDLE;
        FlagFinishCrazy = true;
        if (GameData._Trainning)
        {
            // Finishing a crazy run also ends training mode.
            GameData._Trainning = false;
        }
    }
}
