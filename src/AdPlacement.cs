/// <summary>
/// Order of enum members is important (this is persisted to database)
/// </summary>
public enum AdPlacement {
    /// <summary>
    /// None is 0, the value an unset placement field takes.
    /// </summary>
    None,
    Home,
    Replay,
}
