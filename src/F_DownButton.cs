using UnityEngine;

/// <summary>
/// Click handler that compares the object name against three skill names; the names must match the
/// scene objects exactly.
/// </summary>
public class F_DownButton : MonoBehaviour 
{
    // Use this for initialization
    void Start()
    {
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }


    void OnClick()
    {
        if (gameObject.name == "SpecialSkillA")
        {
            
           
        }
        if (gameObject.name == "SpecialSkillB")
        {
        }
        if (gameObject.name == "SpecialSkillC")
        {
           
        }

        
    }
}
