/*
 * Keeps the five lane carts in a static array shared with Cart_Controller, which clears its own
 * slot when it leaves the screen. Start lays out one spawn point per lane and loads the cart
 * prefab. PlaceCleaner fills lanes, and FixedUpdate watches the array to light the clean
 * background for empty lanes and to publish LoseCarts.
 */
using UnityEngine;

public class CartManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by lane minus one. A null entry means that lane has no cart.
    /// </summary>
    public static GameObject[] Carts = new GameObject[5];
    public static bool LoseCarts = false;
    public Vector3[] CartsPositions;
    public GameObject CartPrefab;
    public int Row = 5;
    public int CurRow;
    public float StartTime;
    public bool RunOnce = false;
    public bool Placing = false;
    // Use this for initialization
    void Start ()
    {
        gameObject.transform.position = new Vector3(-3.9f, -0.45f, 0);
        CartsPositions = new Vector3[5];
        for (int i = 0; i < 5; i++)
        {
            // Lane 0 is the top lane. The y values run 1.35, 0.45, -0.45, -1.35, -2.25, spaced 0.9
            // apart.
            CartsPositions[i] = new Vector3(-3.9f, 1.35f - i * 0.9f, 0);
        }
        CartPrefab = Resources.Load("Prefabs/Fighters/Cleaner", typeof(GameObject)) as GameObject;
    }
	
    void FixedUpdate()
    {
        if(GameData._StartWar && !RunOnce)
        {
            RunOnce = true;
            StartTime = Time.time;
        }

        // StartTime stays 0 until it is set, so this waits until a start time exists and one
        // second has passed.
        if (Time.time - StartTime > 1 && StartTime != 0)
        {
            for (int i = 1; i <= 5;i++)
            {
                if (null == Carts[i - 1])
                {
					// SetCleanBgActiveByIndex takes the 1-based lane number, which is why i starts
					// at 1.
					CleanManager.getInstance().SetCleanBgActiveByIndex(i, true);
                }
            }
        }

        if (Row == 0 && StartTime == 0)
        {
            StartTime = Time.time;
        }
        bool anyCartLost = false;
        for (int i = 0; i < 5; i++)
        {
            if (null == Carts[i])
            {
                anyCartLost = true;
                break;
            }
        }
        LoseCarts = anyCartLost;
    }

    void PlaceCleaner()
    {
        // Row counts down from 5, so successive calls fill lanes 5, 4 and so on down to 1, and
        // stop at 0. Row drops even when the lane is already filled.
        int row = Row;
        if (row == 0)
        {
            return;
        }

        Row --;
        
        if(null == Carts[row - 1])
        {
            GameObject newCleaner = (GameObject)GameObject.Instantiate(CartPrefab, CartsPositions[row - 1], Quaternion.identity); 
            Carts[row - 1] = newCleaner;
            newCleaner.GetComponent<Cart_Controller>().Row = row;
            // Lane 1 gets order 0 and lane 5 gets 400, so lower lanes draw on top.
            int _sortingOrder = (row - 1) * 100;
            tk2dSprite[] _sprites = newCleaner.GetComponentsInChildren<tk2dSprite>();
            foreach (tk2dSprite _sprite in _sprites)
            {
                _sprite.SortingOrder = _sortingOrder;
            }
        }
    }

    public void PlaceCleaner(int row)
    {
        GameObject newCleaner = (GameObject)GameObject.Instantiate(CartPrefab, CartsPositions[row - 1], Quaternion.identity);
        newCleaner.GetComponent<Cart_Controller>().Row = row;
        // Unlike the other overload, this one always spawns and replaces the slot reference. It
        // also adds the lane's Z offset from EnemyZController to the sorting order.
        int _sortingOrder = (row - 1) * 100 + EnemyZController.GetRowZPos(row - 1);
        tk2dSprite[] _sprites = newCleaner.GetComponentsInChildren<tk2dSprite>();
        foreach (tk2dSprite _sprite in _sprites)
        {
            _sprite.SortingOrder = _sortingOrder;
        }
        Carts[row - 1] = newCleaner;
    }
}
