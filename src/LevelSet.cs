using UnityEngine;

/// <summary>
/// This enumeration describes the different level groupings in the game.
/// The order of these values is important since it is persisted via the editor
/// (set via value and not index)
/// </summary>
public enum LevelSet {
    /// <summary>
    /// No member is 0, so a default-initialized field matches no level set.
    /// </summary>
    Rooftop = 2,
    Museum = 4,
    Construction = 8
}
