using UnityEngine;

/// <summary>
/// An item placed once, on a given point of a given module. An isInstance milestone is the scene
/// object itself, moved there.
/// </summary>
[System.Serializable]
public class Milestone
{
    public Transform item;
    public bool isInstance;
    public LevelModule module;
    public Lane lane;
    public int pointIndex;
    public bool forcePlacement;
}
