using UnityEngine;

/// <summary>
/// Registers itself and hides at once, so it must start active in the scene to run Awake.
/// </summary>
public class CreatePlayerBoard : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        CreatePlayerManager.getInstance().m_board = this;
        this.gameObject.SetActive(false);
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
