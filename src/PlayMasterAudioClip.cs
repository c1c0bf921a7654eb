/*
 * Holds music track settings set in the Inspector: each MusicItem gives a clip index, start time,
 * looping, crossfade and playlist.
 */
using UnityEngine;
using System;
using DarkTonic.MasterAudio;

[Serializable]
public class MusicItem
{
    public int clipIndex;
    public float startTime;
    public bool looping;
    public float crossFadeTime;
    public string playlistName = string.Empty;
}

public class PlayMasterAudioClip : MonoBehaviour
{
    public MusicItem[] tracks;
}
