using UnityEngine;

/// <summary>
/// This enumeration describes how a message is anchored within the game.
/// </summary>
public enum GameMessageAnchor {
    /// <summary>
    /// World is 0, the anchor an unassigned field takes.
    /// </summary>
    World,
    Object,
    Screen
}
