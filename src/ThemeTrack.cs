using UnityEngine;

/// <summary>
/// A theme's music or ambient clip: the clip itself, or the name of the asset bundle that holds it.
/// </summary>
[System.Serializable]
public class ThemeTrack
{
    public AudioClip audioFile;
    public string clipName;
    public bool loop;
    public float startTime;
    public float volume = 1;
}
