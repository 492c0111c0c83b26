using UnityEngine;

/// <summary>
/// Plays the three star particle systems together.
/// </summary>
public class WinParticleConterl : MonoBehaviour {
    public ParticleSystem m_star1;
    public ParticleSystem m_star2;
    public ParticleSystem m_star3;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Play()
    {
        m_star1.Play();
        m_star2.Play();
        m_star3.Play();
    }
}
