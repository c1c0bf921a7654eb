/// <summary>
/// This enumeration lists the different item types in the game. This is persisted via Prefabs.
/// </summary>
public enum ItemType {
    /// <summary>
    /// Values are member positions and prefabs store them, so add new types after Stomp.
    /// </summary>
    Score,
    Multiplier,
    Magnet,
    Shield,
    Speed,
    Multishield,
    Leap,
    Flythrough,
    Surprise,
    Life,
    Obstacle,
    Prop,
    PowerUp,
    Trigger,
    Stomp

}
