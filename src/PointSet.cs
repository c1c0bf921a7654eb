/*
 * Collects its child Points on first use and caches the list; Count and both getters read that
 * cache.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One lane's points, in the order of its child objects.
/// </summary>
public class PointSet : MonoBehaviour
{
    public Lane lane;

    private List<Point> points;

    public int Count
    {
        get { return Points.Count; }
    }

    private List<Point> Points
    {
        get
        {
            // The list is built once, on the first call, so Points added or reordered afterwards
            // are not seen.
            if (points == null)
            {
                points = new List<Point>();

                foreach (Transform child in transform)
                {
                    Point point = child.GetComponent<Point>();
                    // Children without a Point are skipped, so index i is the i-th child that has
                    // one, not the i-th child.
                    if (point != null) points.Add(point);
                }
            }

            return points;
        }
    }

    public Transform GetPointTransform(int index)
    {
        // An index outside 0..Count-1 throws ArgumentOutOfRangeException from the list.
        return Points[index].transform;
    }

    public Point GetPoint(int index)
    {
        return Points[index];
    }
}
