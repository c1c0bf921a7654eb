/// <summary>
/// Where a message sits on screen; Middle is the only value.
/// </summary>
public enum ScreenPosition { Middle }
