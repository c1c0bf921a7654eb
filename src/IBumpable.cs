using UnityEngine;

/// <summary>
/// This interface declares methods for "bump" behaviors which may be implemented 
/// by obstacles (such as stompers).
/// </summary>
public interface IBumpable {
    /// <summary>
    /// An implementer must define all four directions, even where one does nothing.
    /// </summary>
    void BumpFront();
    void BumpBack();
    void BumpLeft();
    void BumpRight();
}
