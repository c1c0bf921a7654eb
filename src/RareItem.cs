/*
 * An item with odds of appearing, a cap on appearances, a spacing and a preferred lane.
 */
using UnityEngine;

[System.Serializable]
public class RareItem
{
    public Transform item;
    /// <summary>
    /// -1 for no limit.
    /// </summary>
    public int maximumAppearances;
    public int oddsOfAppearing;
    public int minimumDistanceAppart;
    public Lane preferedLane;
    public bool spawnOnPreferedLaneOnly;
}
