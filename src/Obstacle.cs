using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// With laneSpecificItemPoints, each entry of itemPoints is a group named after a lane whose
/// children are that lane's points.
/// </summary>
public class Obstacle : MonoBehaviour
{
    public bool subPiecesActive;
    public List<Transform> itemPoints;
    public bool laneSpecificItemPoints;
    public Vector3 dimensions;
    public bool hasItems;
}
