using UnityEngine;

/// <summary>
/// This enumeration describes the different gameplay modes in the game
/// </summary>
public enum GameplayType
{
    Normal,
    LookBack,
    LightTunnel,
    TopDown
}
