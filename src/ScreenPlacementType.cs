/// <summary>
/// The different screen placement types for UI alignment. It can be in pixels or percentage of the width and/or
/// height of the screen.
/// </summary>
public enum ScreenPlacementType {
    /// <summary>
    /// Pixel is 0, so an unassigned placement is measured in pixels.
    /// </summary>
    Pixel,
    Percent
}
