/*
 * Tests that ThemeManager carries the chosen Theme into the scene's other managers. The Build
 * helper creates a fresh scene, preloads the music playlist, wires every manager the theme
 * touches, activates the scene and steps it twice before any test reads it. Each test then
 * inspects playlists, sky and fog, light rays, lightning, rare items, particle emission, game
 * event triggers and props. Playlists are reached through MasterAudio.GrabPlaylist, and bundle
 * lookups go through StandIn.CacheFolder and UpdateManager.assetBundleVersions, so tests set those
 * values before calling Build.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class ThemeTests
{
    /// <summary>
    /// A ThemeManager with every manager it sets, the music playlist holding oldSongs, activated and run for two frames.
    /// </summary>
    static ThemeManager Build(int themeIndex, Theme[] themes, int oldSongs = 0)
    {
        // The old songs go in before the manager exists, so tests can see which existing entries
        // the theme overwrites and which survive.
        DemoScene scene = Scenes.New();
        for (int i = 0; i < oldSongs; i++)
            MasterAudio.GrabPlaylist("Music").MusicSettings.Add(new MusicSetting { songName = "old" + i, clip = new AudioClip() });
        ThemeManager manager = scene.Root("ThemeManager").AddComponent<ThemeManager>();
        manager.themes = themes;
        manager.themeIndex = themeIndex;
        GameObject managers = scene.Root("Managers");
        manager.musicController = managers.AddComponent<PlaylistController>();
        manager.musicController.startPlaylistName = "Music";
        manager.ambientController = managers.AddComponent<PlaylistController>();
        manager.ambientController.startPlaylistName = "Ambient";
        manager.skyAndFogManager = managers.AddComponent<SkyAndFogManager>();
        // Two entries make skyIndex 1 a valid choice, and the second has a grey fog colour.
        manager.skyAndFogManager.skyAndFog = new SkyAndFog[] { new SkyAndFog(), new SkyAndFog { fogColor = new Color(0.5f, 0.5f, 0.5f, 1) } };
        manager.lightRayManager = managers.AddComponent<LightRayManager>();
        manager.lightningManager = managers.AddComponent<LightningAnimator>();
        // Lightning starts disabled so the stormy test can see the theme turn it on.
        manager.lightningManager.enabled = false;
        manager.rareItemManager = managers.AddComponent<RareItemManager>();
        manager.gameManager = managers.AddComponent<GameManager>();
        manager.propManager = managers.AddComponent<PropManager>();
        // Bench and the range 1 to 2 form a baseline that the prop checks expect a theme to extend
        // or keep.
        manager.propManager.itemBank.Add(new GameObject("Bench").transform);
        manager.propManager.everyNthModuleMin = 1;
        manager.propManager.everyNthModuleMax = 2;
        manager.fallingStars = DemoScene.Child("FallingStars", managers.transform, Vector3.zero).gameObject.AddComponent<ParticleSystem>();
        manager.fallingStingers = DemoScene.Child("FallingStingers", managers.transform, Vector3.zero).gameObject.AddComponent<ParticleSystem>();
        scene.Activate();
        StandIn.Step();
        StandIn.Step();
        return manager;
    }

    /// <summary>
    /// Looping, a start time of 2 and volume 0.5 are the values the playlist tuples below expect
    /// back.
    /// </summary>
    static ThemeTrack Track(string clip) => new ThemeTrack { audioFile = new AudioClip { name = clip }, loop = true, startTime = 2, volume = 0.5f };

    [Fact]
    public void TheChosenThemeSetsMusicAmbientSkyAndFog()
    {
        Theme night = new Theme { skyIndex = 1, fogDensity = 0.3f, music = new ThemeTrack[] { Track("nightRun") }, ambient = Track("crickets") };
        ThemeManager manager = null;
        // Scenes.Output captures text written while building, which the ambient log line check
        // reads.
        string output = Scenes.Output(() => manager = Build(1, new[] { new Theme(), night }));

        MusicSetting song = MasterAudio.GrabPlaylist("Music").MusicSettings[0];
        Assert.Equal(("nightRun", true, 2f, 0.5f, 0, "nightRun"), (song.clip.name, song.isLoop, song.customStartTime, song.volume, song.songIndex, song.songName));
        MusicSetting ambient = Assert.Single(MasterAudio.GrabPlaylist("Ambient").MusicSettings);
        Assert.Equal(("crickets", true, 2f, 0.5f, 0, "crickets"), (ambient.clip.name, ambient.isLoop, ambient.customStartTime, ambient.volume, ambient.songIndex, ambient.songName));
        Assert.True(manager.ambientController.startPlaylistOnAwake);
        Assert.Contains("playlist Ambient plays crickets", output);
        Assert.Equal(1, manager.skyAndFogManager.selectedIndex);
        Assert.Equal(0.3f, manager.skyAndFogManager.fogDensity);
        Color tint = manager.lightRayManager.tint;
        // Compared with FloatComparer's tolerance, so float rounding in the tint does not fail the
        // test.
        Assert.Equal(new[] { 0.7f, 0.7f, 0.7f, 0.55f }, new[] { tint.r, tint.g, tint.b, tint.a }, new FloatComparer());
    }

    [Fact]
    public void ANegativeIndexPicksAnyTheme()
    {
        HashSet<int> picked = new HashSet<int>();
        // Forty builds with index -1 must produce both sky indices; if each pick were uniform,
        // missing one would have a probability of 2^-39.
        for (int i = 0; i < 40; i++)
            picked.Add(Build(-1, new[] { new Theme { skyIndex = 0 }, new Theme { skyIndex = 1 } }).skyAndFogManager.selectedIndex);

        Assert.Equal(new HashSet<int> { 0, 1 }, picked);
    }

    [Fact]
    public void TracksWithoutAClipComeFromCachedBundlesOnly()
    {
        // A fresh folder for each run keeps files from earlier runs out of the cache lookup.
        StandIn.CacheFolder = Path.Combine(Path.GetTempPath(), "theme-test-" + Guid.NewGuid());
        Directory.CreateDirectory(StandIn.CacheFolder);
        string url = UpdateManager.GetAssetBundleUrl("bundled", GameParameters.Instance.musicVersion);
        // The cache file is named from the escaped bundle URL plus "." and version 3, matching the
        // version registered for "bundled" below, and its text "fromBundle" is expected back as
        // the clip and song name.
        File.WriteAllText(Path.Combine(StandIn.CacheFolder, Uri.EscapeDataString(url) + ".3"), "fromBundle");
        UpdateManager.assetBundleVersions["bundled"] = 3;
        // "uncached" has a version but no file, and "unknown" has neither; both are expected to
        // end up with no clip.
        UpdateManager.assetBundleVersions["uncached"] = 2;
        Theme theme = new Theme
        {
            music = new ThemeTrack[] { Track("first"), new ThemeTrack { clipName = "bundled" }, new ThemeTrack { clipName = "uncached" }, new ThemeTrack { clipName = "unknown" } }
        };

        // Six old songs against four theme tracks show which slots are replaced and which are
        // kept.
        Build(0, new[] { theme }, 6);

        List<MusicSetting> songs = MasterAudio.GrabPlaylist("Music").MusicSettings;
        // The count stays 6: slots 0 to 3 are taken by the theme's tracks, and old4 and old5
        // remain with their clips. Slot 2 has no clip yet keeps the name "old2".
        Assert.Equal(6, songs.Count);
        Assert.Equal(("first", "first"), (songs[0].clip.name, songs[0].songName));
        Assert.Equal(("fromBundle", "fromBundle", 1), (songs[1].clip.name, songs[1].songName, songs[1].songIndex));
        Assert.Null(songs[2].clip);
        Assert.Equal("old2", songs[2].songName);
        Assert.Null(songs[3].clip);
        Assert.Equal(("old4", "old5"), (songs[4].songName, songs[5].songName));
        Assert.NotNull(songs[5].clip);
        Directory.Delete(StandIn.CacheFolder, true);
    }

    [Fact]
    public void WeatherRareItemsAndPropsFollowTheThemesSwitches()
    {
        Transform lamp = new GameObject("Lamp").transform;
        Theme stormy = new Theme
        {
            lightningEnabled = true, frequencyMinMax = new Vector2(2, 5), tunnelAllowed = true, windAllowed = true,
            fallingStarCount = 30, fallingStingerCount = 4, allowedProps = new Transform[] { lamp },
            propEveryNthModuleMin = 3, propEveryNthModuleMax = 6
        };
        stormy.strikeObjects = new Transform[] { lamp };
        ThemeManager manager = Build(0, new[] { stormy });

        Assert.True(manager.lightningManager.enabled && manager.lightningManager.lightningActive);
        Assert.Equal((2f, 5f), (manager.lightningManager.frequencyMinMax.x, manager.lightningManager.frequencyMinMax.y));
        // Assert.Same requires the manager to hold the theme's own array, not a copy.
        Assert.Same(stormy.strikeObjects, manager.lightningManager.strikeObjects);

        RareItem tunnel = manager.rareItemManager.rareItems[0], wind = manager.rareItemManager.rareItems[1];
        Assert.Equal(("tunnelTrigger", 2, Lane.Center, false), (tunnel.item.name, tunnel.maximumAppearances, tunnel.preferedLane, tunnel.spawnOnPreferedLaneOnly));
        // Odds and spacing are checked against ranges rather than exact values, for both the
        // tunnel and the wind.
        Assert.InRange(tunnel.oddsOfAppearing, 70, 89);
        Assert.InRange(tunnel.minimumDistanceAppart, 800, 1199);
        Assert.Equal(("wind", -1, Lane.Center, true), (wind.item.name, wind.maximumAppearances, wind.preferedLane, wind.spawnOnPreferedLaneOnly));
        Assert.InRange(wind.oddsOfAppearing, 1, 49);
        Assert.InRange(wind.minimumDistanceAppart, 300, 999);

        Assert.Equal(30f, manager.fallingStars.emission.rateOverTime.constant);
        Assert.Equal(4f, manager.fallingStingers.emission.rateOverTime.constant);
        // Stars trigger at module index 2 and add the pickup "starCoinBounce"; stingers trigger at
        // index 1 and add the obstacle "damageStar". Each value string repeats its triggerValue.
        GameEventTrigger stars = manager.gameManager.gameEventTriggers[0], stingers = manager.gameManager.gameEventTriggers[1];
        Assert.Equal((GameTriggerType.ModuleIndex, 2, "2"), (stars.trigger, stars.triggerValue, stars.value));
        Assert.Equal((GameEventType.AddPickupItem, "starCoinBounce"), (Assert.Single(stars.gameEvents).type, stars.gameEvents[0].inputValue));
        Assert.Equal((GameTriggerType.ModuleIndex, 1, "1"), (stingers.trigger, stingers.triggerValue, stingers.value));
        Assert.Equal((GameEventType.AddObstacle, "damageStar"), (Assert.Single(stingers.gameEvents).type, stingers.gameEvents[0].inputValue));

        // The theme's Lamp is appended after the preset Bench, and the theme's 3 to 6 replaces the
        // preset range.
        Assert.Equal(new[] { "Bench", "Lamp" }, manager.propManager.itemBank.ConvertAll(prop => prop.name));
        Assert.Equal((3, 6), (manager.propManager.everyNthModuleMin, manager.propManager.everyNthModuleMax));

        // A default Theme switches nothing on: no lightning, rare items, emission or triggers, and
        // the prop bank and range stay at their preset values.
        manager = Build(0, new[] { new Theme() });

        Assert.False(manager.lightningManager.enabled || manager.lightningManager.lightningActive);
        Assert.Empty(manager.rareItemManager.rareItems);
        Assert.False(manager.fallingStars.emission.enabled || manager.fallingStingers.emission.enabled);
        Assert.Empty(manager.gameManager.gameEventTriggers);
        Assert.Single(manager.propManager.itemBank);
        Assert.Equal((1, 2), (manager.propManager.everyNthModuleMin, manager.propManager.everyNthModuleMax));
    }

    /// <summary>
    /// Equal within 1e-5; the constant hash code keeps values that compare equal from hashing
    /// differently.
    /// </summary>
    class FloatComparer : IEqualityComparer<float>
    {
        public bool Equals(float a, float b) => Math.Abs(a - b) < 1e-5f;
        public int GetHashCode(float f) => 0;
    }
}
