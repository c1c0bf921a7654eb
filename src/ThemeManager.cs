/*
 * Configures a run from one Theme chosen in Awake, pushing its settings into the other managers
 * and audio playlists. Awake starts the SetMusic coroutine to fill the MasterAudio music playlist,
 * then fills the ambient playlist, sets sky, fog, light-ray tint and lightning, appends tunnel and
 * wind RareItems, sets falling star and stinger emission with matching GameManager event triggers,
 * and adds the theme's props. Every step reads the shared theme field, so it must be picked first.
 * Most managers are skipped when null, but themes, musicController and ambientController are used
 * unguarded, and gameManager is too wherever a falling count is positive.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class ThemeManager : MonoBehaviour
{
    public Theme[] themes;
    /// <summary>
    /// A negative value picks a random theme in Awake; zero or more selects that entry and must be
    /// within the themes array.
    /// </summary>
    public int themeIndex = -1;
    public CharacterMotor playerMotor;
    public ObstacleManager obstacleManager;
    public PickupItemManager pickupItemManager;
    public PropManager propManager;
    public PowerUpManager powerUpManager;
    public RareItemManager rareItemManager;
    public GameManager gameManager;
    public PlaylistController musicController;
    public PlaylistController ambientController;
    public LightningAnimator lightningManager;
    public SkyAndFogManager skyAndFogManager;
    public LightRayManager lightRayManager;
    public ParticleSystem fallingStars;
    public ParticleSystem fallingStingers;

    ParticleSystem.EmissionModule fallingStarsEmmiter;
    ParticleSystem.EmissionModule fallingStingersEmmiter;

    /// <summary>
    /// Set once in Awake; SetMusic writes clips it loads back into this theme's music entries.
    /// </summary>
    Theme theme;

    void Awake()
    {
        if (themeIndex < 0)
        {
            // Integer Random.Range excludes the upper bound, so this yields 0 to Length-1; themes
            // must not be empty.
            theme = themes[Random.Range(0, themes.Length)];
        }
        else
        {
            theme = themes[themeIndex];
        }

        // The coroutine runs synchronously up to its first yield, which only happens when a cached
        // bundle is loaded, so the music playlist may still be partly filled when Awake continues.
        StartCoroutine(SetMusic());

        //set ambient
        if (theme.ambient.audioFile != null)
        {
            MasterAudio.Playlist ambient = MasterAudio.GrabPlaylist(ambientController.startPlaylistName);
            // Only the first setting of the ambient playlist is used; one is created if the
            // playlist is empty, and any further entries are left as they were.
            if (ambient.MusicSettings.Count == 0)
            {
                ambient.MusicSettings.Add(new MusicSetting());
            }
            ambient.MusicSettings[0].clip = theme.ambient.audioFile;
            ambient.MusicSettings[0].isLoop = theme.ambient.loop;
            ambient.MusicSettings[0].customStartTime = theme.ambient.startTime;
            ambient.MusicSettings[0].volume = theme.ambient.volume;
            ambient.MusicSettings[0].songName = theme.ambient.audioFile.name;
            ambient.MusicSettings[0].songIndex = 0;
            ambientController.startPlaylistOnAwake = true;
        }


        //set sky and fog
        if (skyAndFogManager != null)
        {
            skyAndFogManager.selectedIndex = theme.skyIndex;
            skyAndFogManager.fogDensity = theme.fogDensity; 
            if (lightRayManager != null)
            {
                // Color addition is per component: a fog colour of (0.5, 0.5, 0.5, 1) gives a tint
                // of (0.7, 0.7, 0.7, 0.55). theme.skyIndex must be a valid index into skyAndFog.
                lightRayManager.tint = skyAndFogManager.skyAndFog[theme.skyIndex].fogColor + new Color(0.2f, 0.2f, 0.2f, -0.45f);
            }
        }

        //set lightning
        if (theme.lightningEnabled && lightningManager != null)
        {
            lightningManager.enabled = true;
            lightningManager.lightningActive = true;
            lightningManager.frequencyMinMax = theme.frequencyMinMax;
            lightningManager.strikeObjects = theme.strikeObjects;
        }


        //tunnel isnt included in the season prefabs so add it
        if (theme.tunnelAllowed && rareItemManager != null)
        {
            RareItem tunnelTrigger = new RareItem();
            // The prefab is loaded from Resources and registered as a rare item allowed at most 2
            // appearances.
            tunnelTrigger.item = Resources.Load<Transform>("Items/tunnelTrigger");
            tunnelTrigger.maximumAppearances = 2;
            // Integer ranges exclude the maximum, so odds fall in 70 to 89 and spacing in 800 to
            // 1199, rolled once per Awake.
            tunnelTrigger.oddsOfAppearing = Random.Range(70, 90);
            tunnelTrigger.minimumDistanceAppart = Random.Range(800, 1200);
            tunnelTrigger.preferedLane = Lane.Center;
            tunnelTrigger.spawnOnPreferedLaneOnly = false;

            rareItemManager.rareItems.Add(tunnelTrigger);
        }
        if (theme.windAllowed && rareItemManager != null)
        {
            RareItem windTrigger = new RareItem();
            windTrigger.item = Resources.Load<Transform>("Obstacles/wind");
            windTrigger.maximumAppearances = -1;
            // Odds fall in 1 to 49 and spacing in 300 to 999; unlike the tunnel, wind is kept to
            // the centre lane.
            windTrigger.oddsOfAppearing = Random.Range(1, 50);
            windTrigger.minimumDistanceAppart = Random.Range(300, 1000);
            windTrigger.preferedLane = Lane.Center;
            windTrigger.spawnOnPreferedLaneOnly = true;

            rareItemManager.rareItems.Add(windTrigger);
        }


        //setup falling stars
        if (fallingStars != null)
        {
            // EmissionModule is a handle into the particle system, so setting properties on this
            // stored copy changes the live system.
            fallingStarsEmmiter = fallingStars.emission;
            if (theme.fallingStarCount > 0)
            {
                // For example, a fallingStarCount of 5 emits 5 particles per second.
                fallingStarsEmmiter.rateOverTime = theme.fallingStarCount;
                // Registers a GameManager trigger of type ModuleIndex with value 2, held as both
                // int and string, whose one event adds the "starCoinBounce" pickup item; it is
                // only registered while stars are emitting.
                GameEventTrigger starTrigger = new GameEventTrigger();
                starTrigger.trigger = GameTriggerType.ModuleIndex;
                starTrigger.triggerValue = 2;
                starTrigger.value = "2";
                starTrigger.gameEvents = new GameEvent[1];
                starTrigger.gameEvents[0] = new GameEvent();
                starTrigger.gameEvents[0].type = GameEventType.AddPickupItem;
                starTrigger.gameEvents[0].inputValue = "starCoinBounce";
                gameManager.gameEventTriggers.Add(starTrigger);
            }
            else
            {
                // A count of zero or less turns emission off and registers no trigger.
                fallingStarsEmmiter.enabled = false;
            }
        }

        //setup falling stingers
        if (fallingStingers != null)
        {
            fallingStingersEmmiter = fallingStingers.emission;
            if (theme.fallingStingerCount > 0)
            {
                fallingStingersEmmiter.rateOverTime = theme.fallingStingerCount;
                // Same pattern as the star trigger, but with value 1 and an AddObstacle event for
                // "damageStar".
                GameEventTrigger stingerTrigger = new GameEventTrigger();
                stingerTrigger.trigger = GameTriggerType.ModuleIndex;
                stingerTrigger.triggerValue = 1;
                stingerTrigger.value = "1";
                stingerTrigger.gameEvents = new GameEvent[1];
                stingerTrigger.gameEvents[0] = new GameEvent();
                stingerTrigger.gameEvents[0].type = GameEventType.AddObstacle;
                stingerTrigger.gameEvents[0].inputValue = "damageStar";
                gameManager.gameEventTriggers.Add(stingerTrigger);
            }
            else
            {
                fallingStingersEmmiter.enabled = false;
            }
        }

        // allowedProps must not be null; an empty array leaves the prop bank and spacing
        // unchanged.
        if (propManager != null && theme.allowedProps.Length > 0)
        {
            // Appends to the bank rather than replacing it, so props already there stay available.
            propManager.itemBank.AddRange(theme.allowedProps);
            propManager.everyNthModuleMin = theme.propEveryNthModuleMin;
            propManager.everyNthModuleMax = theme.propEveryNthModuleMax;
        }
    }

    /// <summary>
    /// Makes the music playlist's settings line up index for index with theme.music, first loading
    /// any missing clip from a cached asset bundle.
    /// </summary>
    IEnumerator SetMusic()
    {
        MasterAudio.Playlist musicPlaylist = MasterAudio.GrabPlaylist(musicController.startPlaylistName);
        // Example: 3 theme tracks and 1 existing setting adds 2; with more settings than tracks,
        // count is negative, nothing is added and the surplus entries keep their old values.
        int count = theme.music.Length - musicPlaylist.MusicSettings.Count;
        for (int i = 0; i < count; i++)
        {
            musicPlaylist.MusicSettings.Add(new MusicSetting());
        }


        for (int i = 0; i < theme.music.Length; i++)
        {
            if (theme.music[i].audioFile == null)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.Log(theme.themeName + " [" + i + "] audio file is null.");
                }
                //load cached music asset bundle
                string clipUrl = UpdateManager.GetAssetBundleUrl(theme.music[i].clipName, GameParameters.Instance.musicVersion);
                int clipVersion = UpdateManager.GetAssetBundleVersion(theme.music[i].clipName);

                if (Debug.isDebugBuild)
                {
                    Debug.Log("clipUrl: " + clipUrl + " clipVersion: " + clipVersion + " cached: " + Caching.IsVersionCached(clipUrl, clipVersion));
                }

                // A clip is only loaded when its bundle version is non-zero and already in Unity's
                // cache, so an uncached bundle is never downloaded here.
                if (clipVersion != 0 && Caching.IsVersionCached(clipUrl, clipVersion))
                {
                    // The using block disposes the WWW once the clip has been taken out.
                    using (WWW www = WWW.LoadFromCacheOrDownload(clipUrl, clipVersion))
                    {
                        // Wait for download to complete
                        yield return www;

                        if (string.IsNullOrEmpty(www.error))
                        {
                            // Load and retrieve the AssetBundle
                            AssetBundle bundle = www.assetBundle;
                            // The first asset in the bundle is taken as the clip.
                            theme.music[i].audioFile = (AudioClip)bundle.LoadAllAssets()[0];
                            // Unload(false) releases the bundle but keeps the already loaded clip.
                            bundle.Unload(false);
                        }
                        else if (Debug.isDebugBuild)
                        {
                            Debug.Log(www.error);
                        }
                    }
                }
            }

            // Runs even when loading failed, leaving this setting with a null clip.
            musicPlaylist.MusicSettings[i].clip = theme.music[i].audioFile;
            musicPlaylist.MusicSettings[i].isLoop = theme.music[i].loop;
            musicPlaylist.MusicSettings[i].customStartTime = theme.music[i].startTime;
            musicPlaylist.MusicSettings[i].volume = theme.music[i].volume;
            musicPlaylist.MusicSettings[i].songIndex = i;
            // songName is only written for a loaded clip; otherwise any earlier name stays.
            if (theme.music[i].audioFile != null)
            {
                musicPlaylist.MusicSettings[i].songName = theme.music[i].audioFile.name;
            }
        }

    }
}
