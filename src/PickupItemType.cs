using UnityEngine;

/// <summary>
/// Description of different pickup item types
/// </summary>
public enum PickupItemType { Default, Falling }
