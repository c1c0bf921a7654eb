/// <summary>
/// This enumeration describes the states of the level select nodes.
/// </summary>
public enum LevelMapPointStatus {
    /// <summary>
    /// Inactive is 0, the state an unassigned node field takes.
    /// </summary>
    Inactive,
    Active,
    Complete
}
