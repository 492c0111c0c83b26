/*
 * Plain data holder for one special shop entry's ID, Name and Diamons.
 */
using UnityEngine;

public class SpecialShopData
{
    public int ID;
    /// <summary>
    /// Starts as an empty string, so it is never null by default.
    /// </summary>
    public string Name = string.Empty;
    public int Diamons;
}
