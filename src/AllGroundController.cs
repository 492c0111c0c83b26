using UnityEngine;

public class AllGroundController : MonoBehaviour {
	public GameObject _GroundManager;
	public bool RunOnce;
	public int CurRow;
	public int CurCol;
	// Use this for initialization
	void Start () {
		_GroundManager = GameObject.Find("GroundManager");
	}
	
	// Update is called once per frame
	void Update () {


	}
	
	/// <summary>
	/// Lifting a finger over anything but this object resets the current tile to 0,0, meaning none
	/// selected.
	/// </summary>
	void OnFingerUp(FingerUpEvent e)
	{
		if(e.Selection != this.gameObject)
		{
			_GroundManager.GetComponent<GroundController>().CurRow = 0;
			_GroundManager.GetComponent<GroundController>().CurCol = 0;		
		}
	}
}
