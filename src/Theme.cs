using UnityEngine;

/// <summary>
/// One theme's music, sky, weather and props, which ThemeManager pushes into the other managers.
/// </summary>
[System.Serializable]
public class Theme
{
    public string themeName;
    public ThemeTrack[] music = new ThemeTrack[0];
    public ThemeTrack ambient = new ThemeTrack();
    public int skyIndex;
    public float fogDensity;
    public bool lightningEnabled;
    public Vector2 frequencyMinMax;
    public Transform[] strikeObjects = new Transform[0];
    public bool tunnelAllowed;
    public bool windAllowed;
    public int fallingStarCount;
    public int fallingStingerCount;
    public Transform[] allowedProps = new Transform[0];
    public int propEveryNthModuleMin;
    public int propEveryNthModuleMax;
}
