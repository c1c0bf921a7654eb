/// <summary>
/// This enumeration lists the different path types in the game. Each path
/// type denotes what can be found on it.
/// </summary>
public enum PathType {
    /// <summary>
    /// Generic is 0, the path type an unassigned field takes.
    /// </summary>
    Generic,
    Player,
    PlayerLeft,
    PlayerRight,
    Obstacle,
    Prop,
    Match,
    AISpawn,
    AI,
    SpecialItem,
    WorldItem
}
