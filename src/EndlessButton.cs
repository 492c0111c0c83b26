/*
 * Each click instantiates a new ConstructBoard prefab from Resources and passes it the title and
 * intro text keys, both through its fields and through Init.
 */
using UnityEngine;
public class EndlessButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick() {

        GameObject constructBoard = (GameObject)Instantiate(Resources.Load("Prefabs/UI/ConstructBoard"));
        constructBoard.GetComponent<ConstructBoard>().m_TittleKey = "Construct_01_name";
        constructBoard.GetComponent<ConstructBoard>().m_TipsKey = "Construct_01_intro";
        constructBoard.GetComponent<ConstructBoard>().Init("Construct_01_name", "Construct_01_intro");
    }
}
