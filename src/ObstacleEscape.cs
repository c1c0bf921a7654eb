/// <summary>
/// Description of different allowed escape directions from an obstacle
/// </summary>
public enum ObstacleEscape {
    /// <summary>
    /// Values are distinct bits, so Above | Left gives 5 for two escapes.
    /// </summary>
    Above = 1,
    Below = 2,
    Left = 4,
    Right = 8
}
