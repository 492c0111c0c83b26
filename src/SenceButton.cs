/*
 * A scene-select button on the map. Clicking it opens one of three map scenes depending on its
 * GameObject name. The third scene first spawns a ConstructBoard prefab with its title and tip
 * keys. SetLock tints the icon and turns the collider off, so a locked button gets no clicks.
 */
using UnityEngine;

public class SenceButton : MonoBehaviour
{
    public tk2dSprite _Icon;

    public GameObject _Lock;


    void Awake()
    {

    }

    void Start()
    {

    }
    void Update()
    {

    }

    void OnClick()
    {
        switch (transform.name)
        {
            case "IntoSenceOne":

                MapManager.getInstance().OpenMapSence(MAP_SENCE_TYPE.MAP_SENCE_TYPE_ONE);
                    
                break;
            case "IntoSenceTwo":

                MapManager.getInstance().OpenMapSence(MAP_SENCE_TYPE.MAP_SENCE_TYPE_TWO);

                break;
            case "IntoSenceThree":

                // A new ConstructBoard is loaded from Resources and instantiated on every click of
                // this button.
                GameObject constructBoard = Instantiate(Resources.Load("Prefabs/UI/ConstructBoard")) as GameObject;
                constructBoard.GetComponent<ConstructBoard>().m_TittleKey = "Construct_02_name";
                constructBoard.GetComponent<ConstructBoard>().m_TipsKey = "Construct_02_intro";
                
                MapManager.getInstance().OpenMapSence(MAP_SENCE_TYPE.MAP_SENCE_TYPE_THREE);

                break;
        }

        // The click sound plays for any name, including names that match no case.
        SoundController soundManager = GameObject.Find("/SoundManager").GetComponent<SoundController>();
        soundManager.Play_A_Sound(SoundController.m_Click);
    }

    public void SetLock(bool locked)
    {
        if(locked)
        {
            _Icon.color = UiStyle.MapLevelLockColor;

            // Turning off the BoxCollider stops clicks reaching OnClick. The _Lock overlay below
            // is shown or hidden to match.
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            _Icon.color = Color.white;

            gameObject.GetComponent<BoxCollider>().enabled = true;
        }

        _Lock.SetActive(locked);

    }


}
