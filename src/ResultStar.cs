/*
 * Pop-in effect for a result star: after StartEffect, each FixedUpdate makes the sprite opaque
 * white and shrinks it from scale 10 to 1 over 0.2 seconds, stopping once more than 1 second has
 * passed.
 */
using UnityEngine;

public class ResultStar : MonoBehaviour
{
    bool _StartEffect=false;
    float _curTime = 0.0f;
    // Use this for initialization
    void Start()
    {
    }
	
    // Update is called once per frame
    void Update()
    {
    }


    void FixedUpdate()
    {
        if(_StartEffect)
        {
            _curTime += Time.deltaTime;
            // Lerp clamps its fraction, so at 0.1 s the scale is 5.5 and from 0.2 s on it stays 1.
            transform.localScale = new Vector3(Mathf.Lerp(10.0f, 1.0f, _curTime / 0.2f), Mathf.Lerp(10.0f, 1.0f, _curTime / 0.2f), 1.0f);
            gameObject.GetComponent<tk2dSprite>().color = Color.white;
            if(_curTime > 1.0f)
            {
                _StartEffect = false;
            }
        }
    }

    
    public void StartEffect()
    {
        _StartEffect = true; 
    }
}
