using System;
using UnityEngine;

public class MapStar : MonoBehaviour {//星星和星星背景

    private GameObject star; 
    private GameObject starbg;

    /// <summary>
    /// A star plus its background, and the star starts hidden.
    /// </summary>
    void Awake()
    {
        star = transform.FindChild("Star").gameObject;
        starbg= transform.FindChild("Starbg").gameObject;
        star.SetActive(false);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowStar(Boolean show)
    {
        star.SetActive(show);
    }

    public void ShowStarBg(Boolean show)
    {
        starbg.SetActive(show);
    }
}
