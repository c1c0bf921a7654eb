using UnityEngine;

/// <summary>
/// A place for one item on a lane. An obstacle that occupies it clears pointActive and stands as its
/// currentItem.
/// </summary>
public class Point : MonoBehaviour
{
    public bool pointActive = true;
    public Transform currentItem;
    public Point nextPoint;
    public Transform nextTransform;
    public Point leftPoint;
    public Point rightPoint;
}
