/// <summary>
/// This enumeration describes all the possible runtime triggers that can be used in
/// the UIObject and UITween. 
///     OnTweenStarted is invoked when the UITween has started a tweening operation
///     OnTweenEnded is invoked when the UITween has finished a tweening operation
///     OnValueChanged is invoked when the UITween has changed its value as a result of
///         a tweening operation.
/// </summary>
public enum TweenTrigger {
    /// <summary>
    /// None is 0, the trigger an unassigned field takes.
    /// </summary>
    None,
    OnTweenStarted,
    OnTweenEnded,
    /// <summary>
    /// This member is the one the summary calls OnValueChanged.
    /// </summary>
    OnValueChange,
}
