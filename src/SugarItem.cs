/*
 * Sugar slot whose m_HaveSugar flag always changes together with the visibility of its "icon"
 * child, which Awake finds and hides. SkillBarManager.CheckHaveSugar reads the flag.
 */
using UnityEngine;
public class SugarItem : MonoBehaviour {
    public GameObject m_SugarSpr;
    public bool m_HaveSugar;
	// Use this for initialization
    void Awake() {
        m_SugarSpr = transform.FindChild("icon").gameObject;
        m_SugarSpr.SetActive(false);
        m_HaveSugar = false;
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void AddSugar() {
        m_HaveSugar = true;

        m_SugarSpr.SetActive(true);
    }

    public void UseSugar() {
        m_HaveSugar = false;
        m_SugarSpr.SetActive(false);
    }
}
