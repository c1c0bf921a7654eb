// Stand-in for the Master Audio plug-in: named playlists and fire-and-forget sounds. There is no
// audio device here, so a sound is written through Debug.Log.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        internal static readonly Dictionary<string, Playlist> playlists = new Dictionary<string, Playlist>();

        public class Playlist
        {
            public List<MusicSetting> MusicSettings = new List<MusicSetting>();
        }

        public static Playlist GrabPlaylist(string playlistName)
        {
            if (!playlists.TryGetValue(playlistName, out Playlist playlist))
                playlists[playlistName] = playlist = new Playlist();
            return playlist;
        }

        public static void PlaySound3DAtTransformAndForget(string sType, Transform sourceTrans, float volumePercentage = 1, float? pitch = null)
        {
            Debug.Log("sound " + sType + " at " + sourceTrans.position + " pitch " + (pitch?.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) ?? "default"));
        }
    }

    public class MusicSetting
    {
        public AudioClip clip;
        public bool isLoop;
        public float customStartTime;
        public float volume = 1;
        public string songName;
        public int songIndex;
    }

    public class PlaylistController : MonoBehaviour
    {
        public string startPlaylistName;
        public bool startPlaylistOnAwake;

        void Start()
        {
            if (!startPlaylistOnAwake) return;
            // Only writes each song's name; the plug-in's controller starts playing the named
            // playlist.
            foreach (MusicSetting song in MasterAudio.GrabPlaylist(startPlaylistName).MusicSettings)
                Debug.Log("playlist " + startPlaylistName + " plays " + song.songName);
        }
    }
}
