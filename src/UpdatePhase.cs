using UnityEngine;

/// <summary>
/// This enumeration describes the different update drivers invoked from the Game class.
/// In general, updates occur first, then draws, for all objects in the scene.
/// The Game does initial updates before the intro starts (to ensure initial scheduling of modules
/// are setup), does further updates before any scene transition is initiated, and then
/// sets it back to normal after the scene transition is completed.
/// </summary>
public enum UpdatePhase {
    /// <summary>
    /// None is 0, the phase an unassigned field takes; FirstPass, PreIntro and PostIntro are 1, 2
    /// and 3.
    /// </summary>
    None,
    FirstPass,
    PreIntro,
    PostIntro
}
