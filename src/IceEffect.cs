/*
 * Records a lane number for an ice effect object.
 */
using UnityEngine;

public class IceEffect : MonoBehaviour
{
    public int Row;
}
