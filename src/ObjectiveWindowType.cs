using UnityEngine;

/// <summary>
/// This enumeration describes the way the UIObjectiveWindow should be set up according
/// to where it is being called. The EndWindow should present itself as a modal window,
/// the menu window should present itself roll into the scene, the pause window should present
/// itself as a modal window anchored near its source.
/// </summary>
public enum ObjectiveWindowType {
    /// <summary>
    /// None is 0, the value an unassigned field takes; the summary describes the other three.
    /// </summary>
    None,
    EndWindow, 
    PauseWindow,
    MenuWindow
}
