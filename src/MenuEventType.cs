using UnityEngine;

/// <summary>
/// This enumeration describes the types of special events that trigger 
/// promotional windows in the MenuWindow.
/// </summary>
public enum MenuEventType {
    /// <summary>
    /// LevelUp is 0, the event an unassigned field takes.
    /// </summary>
    LevelUp,
    RateTheGame
}
