using UnityEngine;

/// <summary>
/// This enumeration describes when a trigger is activated. For Timer triggers, go by seconds. For Distance triggers,
/// 		go by modules' distance instead. For Module triggers, check against the modules in the path. For PlayerModule
/// 		triggers, check against the modules the player has passed. Timer triggers are the only "wall-clock" mechanism,
/// 		for others they are always checked when the module/player itself proces along the path.
/// </summary>
public enum GameTriggerType {
    /// <summary>
    /// Timer is 0, so an unassigned trigger type counts seconds.
    /// </summary>
    Timer,
    Distance,
    /// <summary>
    /// ModuleIndex and PlayerModuleIndex are the Module and PlayerModule triggers in the summary.
    /// </summary>
    ModuleIndex,
    PlayerModuleIndex
}
