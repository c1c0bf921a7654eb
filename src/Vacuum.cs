using UnityEngine;

/// <summary>
/// The magnet's collider (tag "Vacuum"): counts the stars it collects.
/// </summary>
public class Vacuum : MonoBehaviour
{
    public int stars;

    public void AddStar(int count)
    {
        stars += count;
    }
}
