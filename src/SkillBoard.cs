using UnityEngine;

/// <summary>
/// On start the draggable skill icon is made draggable and clickable while its MoveSkillIcon
/// component is switched off.
/// </summary>
public class SkillBoard : MonoBehaviour {

	// Use this for initialization
    public GameObject moveicon;
	void Start () {
        moveicon.GetComponent<MoveSkillIcon>().SetComponentEnabled(false);
        moveicon.GetComponent<tk2dUIDragItem>().enabled = true;
        moveicon.GetComponent<BoxCollider>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
