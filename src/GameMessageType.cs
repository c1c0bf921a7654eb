using UnityEngine;

/// <summary>
/// This enumeration describes the game message style.
/// </summary>
public enum GameMessageType {
    /// <summary>
    /// Text is 0, the style an unassigned field takes.
    /// </summary>
    Text,
    Sprite,
    TextAndSprite,
    Mesh
}
