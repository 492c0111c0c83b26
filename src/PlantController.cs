/*
 * Places the five plant row objects at fixed anchors on start, 0.9 units apart going down from y
 * 1.1, so row i sits at y 1.1 - 0.9*i (index 4 at -2.5); PlantBase takes a placed plant's y from
 * these rows. RowManager needs at least five entries.
 */
using UnityEngine;

public class PlantController : MonoBehaviour {
	
	public GameObject[] RowManager;
	private Vector3[] PlantAnchorPos;

	public enum PLANT_STATE
	{
		CREATE_INTO_SCENE = 0,
		PLACE = 1,
		IDLE = 2,
		PRODUCT = 3,
		DAMAGE = 4,
		DIE = 5,
		DESTROY = 6,
	}
	public PLANT_STATE Plant_State;
	// Use this for initialization
	void Start () {
		PlantAnchorPos = new Vector3[5];
		for(int i=0;i<5;i++)
		{
			PlantAnchorPos[i] = new Vector3(-2.85f,1.1f,-0.2f) + Vector3.down*0.9f*i;
		}
		
		for(int i=0;i<5;i++)
		{
			RowManager[i].transform.position = PlantAnchorPos[i];
		}
		
	}
	
	// Update is called once per frame
	void Update () {

	}
}
