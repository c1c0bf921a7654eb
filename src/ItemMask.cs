/// <summary>
/// Description of different item mask types found for item database tables.
/// </summary>
public enum ItemMask {
    /// <summary>
    /// All is 0, the mask an unassigned field takes.
    /// </summary>
    All,
    Include,
    Exclude,
    None
}
