/// <summary>
/// Enumeration of all events that can be fired off.
/// All events with a "Set" prefix involve setting a permanent value for one of the properties.
///		New value can be specified as either float or int type in the GameEvent class.
/// All events with an "Add" prefix involve adding to an existing list of properties. A GameObject reference
///		must be specified as a prefab in the GameEvent class to append to its list.
/// All events with a "Remove" prefix involve removing from an existing list of properties. A GameObject reference
///		must be specified as a prefab in the GameEvent class to append to its list.
/// All events with an "Increase" prefix involve increasing from an existing property with a permanent value.
///		The rate at which the value is increased is specified as either float or int type in the GameEvent class.
/// </summary>
public enum GameEventType {
    /// <summary>
    /// No member has an explicit value, so IncreaseObstacleToRoadRatio is 0 and
    /// SetModuleOffsetFrequency is 34. Inserting a member shifts every value after it.
    /// </summary>
    IncreaseObstacleToRoadRatio,
    IncreaseCharacterSpeed,
    IncreaseModuleObstacleCount,
    IncreaseLaneObstacleCount,
    IncreaseTotalModules,
    AddModule,
    AddObstacle,
    AddObstacleModule,
    AddPickupItem,
    AddProp,
    AddPowerUp,
    AddPropLayout,
    RemoveModule,
    RemoveObstacle,
    RemoveObstacleModule,
    RemovePickupItem,
    RemoveProp,
    RemovePowerUp,
    RemovePropLayout,
    SetObstacleToRoadRatio,
    SetCharacterSpeed,
    SetModuleObstacleCount,
    SetLaneObstacleCount,
    SetTotalModules,
    SetScatterStars,
    SetScatterDensity,
    SetCollectorAllowedRotation,
    SetFlyerAllowedRotation,
    SetParticleEmissionRate,
    /// <summary>
    /// ToggleCharacterState has none of the Set, Add, Remove or Increase prefixes the summary
    /// describes.
    /// </summary>
    ToggleCharacterState,
    SetModulesOnScreen,
    SetRareItemManagerActive,
    /// <summary>
    /// DeactivateTutorial is another member outside the prefix rules above.
    /// </summary>
    DeactivateTutorial,
    SetPowerUpMinDistance,
    SetModuleOffsetFrequency
}
