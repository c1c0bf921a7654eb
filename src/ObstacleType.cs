/// <summary>
/// This enumeration lists the different obstacle types in the game. This is persisted via Prefabs.
/// </summary>
public enum ObstacleType {
    /// <summary>
    /// Prefabs store these as positions, so add new types after Stomper.
    /// </summary>
    None,
    Collector,
    Guard,
    Bouncer,
    Swinger,
    Leaper,
    BounceCharger,
    Flyer,
    Bomber,
    Shooter,
    Stomper
}
