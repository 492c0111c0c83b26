/*
 * Lays out five row objects as PlantController does, 0.9 units apart from y 1.1, and dispatches on
 * Plant_State every frame. Every state handler is empty; only DESTROY acts, by destroying the
 * object. The state starts at CREATE_INTO_SCENE, so Init runs each frame until the state changes.
 */
using UnityEngine;

public class PlantOneController : MonoBehaviour {
	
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
		
		// Nothing in this class changes Plant_State, so it must be set from outside.
		switch(Plant_State)
		{
			case PLANT_STATE.CREATE_INTO_SCENE:
				Init();
				break;
			case PLANT_STATE.PLACE:
				Place();
				break;
			case PLANT_STATE.IDLE:
				Idle();
				break;
			case PLANT_STATE.DAMAGE:
				Damage();
				break;
			case PLANT_STATE.PRODUCT:
				Product();
				break;
			case PLANT_STATE.DIE:
				Die();
				break;
			case PLANT_STATE.DESTROY:
				Destroy(gameObject);
				break;
			default:
				break;
		}
	}
	
	private void Init()
	{
		
	}
	
	private void Place()
	{
	}
	
	private void Idle()
	{
	}
	
	private void Product()
	{
	}
	
	private void Damage()
	{
	}
	
	private void Die()
	{
	}
}
