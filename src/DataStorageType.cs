/// <summary>
///  This enumeration is used for selecting the source of data (database, player preferences, playstat)
/// </summary>
public enum DataStorageType {
    /// <summary>
    /// None is set to 0; Database through GameStat follow as 1 to 4.
    /// </summary>
    None = 0,
    Database,
    PlayerPref,
    PlayStat,
    GameStat
}
