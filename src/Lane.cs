using UnityEngine;

/// <summary>
/// Description of different valid lane assignments
/// </summary>
public enum Lane { Left = -1, Center = 0, Right = 1 }
