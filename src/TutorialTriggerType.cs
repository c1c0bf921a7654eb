/// <summary>
/// Lists tutorial trigger kinds; None is zero, so it is the default.
/// </summary>
public enum TutorialTriggerType
{
    None,
    Activate,
    Deactivate,
    EnableComponent,
    DisableComponent,
    AnimationStart,
    AnimationEnd,
	TriggerEnter,
	TriggerExit,
    ColliderEnter,
    UserInput,
    Notification
}
