using UnityEngine;

/// <summary>
/// A stretch of road with one PointSet a lane. It links its points itself: next point in the same
/// lane, left and right point at the same index in the neighbouring lanes.
/// </summary>
public class LevelModule : MonoBehaviour
{
    public GameObject[] hideableObjects;
    public Vector3 allowedOffset;
    public bool obstacle;

    void Awake()
    {
        foreach (Transform child in transform)
        {
            PointSet points = child.GetComponent<PointSet>();
            if (points == null) continue;

            PointSet left = Points(points.lane - 1);
            PointSet right = Points(points.lane + 1);

            for (int i = 0; i < points.Count; i++)
            {
                Point point = points.GetPoint(i);

                if (i + 1 < points.Count)
                {
                    point.nextPoint = points.GetPoint(i + 1);
                    point.nextTransform = points.GetPointTransform(i + 1);
                }

                if (left != null && i < left.Count)
                    point.leftPoint = left.GetPoint(i);

                if (right != null && i < right.Count)
                    point.rightPoint = right.GetPoint(i);
            }
        }
    }

    /// <summary>
    /// The PointSet of that lane, or null.
    /// </summary>
    public PointSet Points(Lane lane)
    {
        foreach (Transform child in transform)
        {
            PointSet points = child.GetComponent<PointSet>();

            if (points != null && points.lane == lane)
                return points;
        }

        return null;
    }
}
