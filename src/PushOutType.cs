using UnityEngine;

/// <summary>
/// Different directions an obstacle can be pushed out from
/// </summary>
public enum PushOutType { None, Jump, Slide, PreviousLane, SpecifiedLane, Target, Up, Down, Left, Right }
