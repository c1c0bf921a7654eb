/// <summary>
/// Lists tutorial gesture kinds; None is zero, the default value.
/// </summary>
public enum TutorialType
{
    None,
    SwipeUp,
    SwipeDown,
    SwipeLeft,
    SwipeRight,
    Tap,
    DoubleTap,
    QuickTap,
    Pinch,
    Spread,
    ButtonTap
}
