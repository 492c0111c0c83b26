using UnityEngine;

/// <summary>
/// Bobs above the most recently unlocked level.
/// </summary>
public class MapArrow : MonoBehaviour
{
    public Vector3 offset = new Vector3(0.1f, 0.0f, 0.0f);
    //animation range
    public float animationAmplitude = 0.02f;
    //animation speed
    public float animationSpeed = 3.0f;
    public Transform pos;
    private Transform lastUnlockedTransform;
    private bool _begin = false;
    //Init
    private Vector3 _SrcPos;

    void Awake()
    {
        // Keeps the starting position, which each retarget restores before the bob moves on.
        _SrcPos = transform.position;
        SetTargetPos(pos);        
    }

    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
        if ( _begin )
        {
            //a value between -1 and 1 times our animation amplitude
            float yOffset = Mathf.Sin(Time.time *animationSpeed) * animationAmplitude;
            
            // Follows the target every frame, so the arrow moves along if the target moves.
            transform.position = lastUnlockedTransform.position + new Vector3(0, yOffset, 0);

        }
        
    }

    public void SetTargetPos(Transform target)
    {
        transform.position = _SrcPos;
        lastUnlockedTransform = target;
        _begin = true;
    }

}
