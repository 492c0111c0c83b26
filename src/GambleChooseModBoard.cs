/*
 * Registers itself as GambleManager.m_ChooseModBoard in Awake and starts hidden.
 */
using UnityEngine;

public class GambleChooseModBoard : MonoBehaviour
{
	void Awake ()
	{
		GambleManager.getInstance().m_ChooseModBoard = this;
		gameObject.SetActive(false);
	}
	
	void Start ()
	{
	}

	void Update ()
	{
	}
}
