/*
 * Tracks a unit's hit points and shows a timed health bar. SetHealth sets both current and maximum
 * and finds a child named BloodBar or BloodBar2, hiding it. Each damage call lowers health unless
 * CrazyFlag is set, marks Dead at zero or below, shows the bar filled to current over maximum and
 * hides it five seconds later.
 */
using UnityEngine;

public class Health : MonoBehaviour {

	#region Field
	public bool CrazyFlag;
	public bool HealthChange;
	public bool Dead;
	public GameObject BloodBar;
	private int _Health = 100;
	public int HP = 100;
	public int hp = 100;
	/// <summary>
	/// Writes go to both _Health and hp and set HealthChange.
	/// </summary>
	public int HealthPoint {
		get {
			return this._Health;
		}
		set {
			this._Health = value;
			this.hp = value;
			this.HealthChange = true;
		}
	}
	#endregion






	#region UnityCallback
	#endregion






	#region PrivateMethod
	#endregion







	#region PublicMethod
	public void SetHealth(int hp)
	{
		HealthPoint = hp;
		HP = hp;
		
		foreach (Transform trans in this.gameObject.transform) 
		{
			if(trans.gameObject.name == "BloodBar" || trans.gameObject.name == "BloodBar2")
			{
				BloodBar = trans.gameObject;
				BloodBar.SetActive(false);
			}
		}

	}
	public void DoDamage(int damage)
	{
		if(!CrazyFlag)
		{
			HealthPoint -= damage;
		}

		if (HealthPoint <= 0)
		{
			Dead = true;
		}

		ShowBloodBar();
		Invoke("HideBloodBar",5);
	}

	public void DoDamage01(int damage)
	{
		if(!CrazyFlag)
		{
			HealthPoint -= damage;
		}
		
		if (HealthPoint <= 0)
		{
			Dead = true;
		}
		
		ShowBloodBar();
		Invoke("HideBloodBar",5);
	}

	public void ShowBloodBar()
	{
		if(null != BloodBar && GameData._ShowBloodBar)
		{
			float curHp = HealthPoint;
			float totalHp = HP;
			// Both values are taken as floats so 30 of 120 gives 0.25 rather than integer 0.
			BloodBar.GetComponent<tk2dUIProgressBar>().Value = curHp / totalHp;
			BloodBar.SetActive(true);
		}
	}
	public void HideBloodBar()
	{
		if(null != BloodBar)
		{
			BloodBar.SetActive(false);
		}
	}
	

	#endregion






	#region EventHandler
	#endregion
}
