/*
 * Loads global and level configuration and player data in Awake, before the Start methods run,
 * then in Start instantiates the background prefab, a fixed one for the small pack or the one
 * named by the current level.
 */
using UnityEngine;

public class InitGame : MonoBehaviour 
{
	public GameObject BGPrefab;
	public GameObject BGObj;
	public string BGPrefabName = string.Empty;
	private void Awake()
	{
		BuildGlobalConfigurations.getInstance().GetGlobelConfigurations();
		BuildLevelConfigurations.getInstance().GetLevelXmlData();
		PlayerData.getInstance().LoadData();
	}

	// Use this for initialization
	void Start () {

		if(UiProperties.IsSmallPack)
		{
			BGPrefabName = "BG02";
		}
		else
		{
			BGPrefabName = BuildLevelConfigurations.CurrentLevelData.LevelInformation.Background;
		}
		BGPrefab = Resources.Load("Prefabs/Backgrounds/" + BGPrefabName, typeof(GameObject)) as GameObject;
		BGObj = (GameObject)GameObject.Instantiate(BGPrefab,new Vector3(1.704496f,-0.008765f,6),Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
