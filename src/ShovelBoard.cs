using UnityEngine;

public class ShovelBoard : MonoBehaviour {
	
	// Use this for initialization
	public GameObject moveicon;
	void Start () {
		
		// The drag callbacks are hooked with components off, then dragging is switched back on for
		// the shovel.
		moveicon.GetComponent<MoveShovelIcon>().SetComponentEnabled(false);
		moveicon.GetComponent<tk2dUIDragItem>().enabled = true;
		moveicon.GetComponent<BoxCollider>().enabled=true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
