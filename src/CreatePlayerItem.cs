/*
 * On click, moves the shared halo under this item's parent and places it 0.47 units below the
 * item.
 */
using UnityEngine;

public class CreatePlayerItem : MonoBehaviour {
    public GameObject m_Halo;
	// Use this for initialization
    void Awake() {
    }

	void Start () {
	}

	void Update () {
	}

    void OnClick() {
        m_Halo.transform.parent = this.transform.parent;
        m_Halo.transform.localPosition = transform.localPosition + new Vector3(0,-0.47f,0);
    }
}
