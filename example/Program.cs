/*
 * Builds a scene of six modules: a plain one, two patios, one with an obstacle and two more. It
 * adds a star milestone, an obstacle remover, two playlists, a theme, a lamp replacer, a jittering
 * firefly and tutorial objects, most of them on roots that DemoScene keeps inactive. Main then
 * activates every root at once, runs frames and prints what the game's code counted. Build has to
 * finish before Activate, so each component already has its settings when its object comes alive.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// Plays the engine's part: builds the scene, activates it and runs frames, moving the player along
/// the centre lane. What the game's code writes (sounds, messages) is printed as it comes.
/// </summary>
public static class Program
{
    public static DemoScene Build()
    {
        DemoScene scene = new DemoScene();

        // Each module is 16 points at 2 units apart, so 32 units long: Module00 starts at z 0,
        // Patio00 at 32, Patio01 at 64, Obstacles00 at 96, Module01 at 128 and Module02 at 160.
        scene.AddModule("Module00");
        scene.AddPatio("Patio00", Vector3.zero);
        // Kept because the milestone below refers to this module by reference.
        LevelModule patio = scene.AddPatio("Patio01", Vector3.zero);
        LevelModule obstacleModule = scene.AddModule("Obstacles00");
        // Takes centre points 5 to 7, a length of 3. The root sits midway between points 5 and 7,
        // at point 6 (z 96 + 12 = 108), and its box is 3 × 2 = 6 units long.
        scene.AddObstacle(obstacleModule, Lane.Center, 5, 7);
        scene.AddModule("Module01");
        scene.AddModule("Module02");

        // Places the star once, on Patio01's left lane at point 8: z 64 + 16 = 80, raised by the
        // manager's itemOffset of 1.
        scene.pickupItemManager.milestones = new Milestone[]
        {
            new Milestone { item = scene.star, module = patio, lane = Lane.Left, pointIndex = 8 }
        };

        ObstacleRemoverRaycast remover = scene.player.gameObject.AddComponent<ObstacleRemoverRaycast>();
        // Only the centre lane is set, which is the lane holding the obstacle.
        remover.lanes = new Lane[] { Lane.Center };
        remover.direction = Vector3.forward;

        PlaylistController music = scene.Root("Music").AddComponent<PlaylistController>();
        music.startPlaylistName = "Music";
        // Only this controller starts on awake; the ambient one below leaves the flag false, so
        // its Start returns at once.
        music.startPlaylistOnAwake = true;
        PlaylistController ambient = scene.Root("Ambient").AddComponent<PlaylistController>();
        ambient.startPlaylistName = "Ambient";

        ThemeManager themeManager = scene.Root("ThemeManager").AddComponent<ThemeManager>();
        themeManager.musicController = music;
        themeManager.ambientController = ambient;
        themeManager.themes = new Theme[]
        {
            new Theme
            {
                // One theme with a looping music clip and a looping ambient clip at half volume.
                themeName = "Night",
                music = new ThemeTrack[] { new ThemeTrack { audioFile = new AudioClip { name = "nightRun" }, loop = true } },
                ambient = new ThemeTrack { audioFile = new AudioClip { name = "crickets" }, loop = true, volume = 0.5f }
            }
        };

        GameObject lamp = new GameObject("Lamp");
        // The lamp is not a root, so Activate leaves it inactive.
        lamp.SetActive(false);
        scene.Root("LampPlaceholder").AddComponent<PlaceholderReplacer>().placeholder = lamp.transform;

        TranslateJitter jitter = scene.Root("Firefly").AddComponent<TranslateJitter>();
        // The firefly may shift up to 0.1 in x and y, and not at all in z.
        jitter.min = new Vector3(-0.1f, -0.1f, 0);
        jitter.max = new Vector3(0.1f, 0.1f, 0);

        // Tagged so that it can be found by tag.
        scene.Root("TutorialManager", "TutorialManager").AddComponent<TutorialManager>();
        scene.Root("TutorialDeactivator").AddComponent<TutorialDeactivator>();

        return scene;
    }

    public static void Main()
    {
        DemoScene scene = Build();
        scene.Activate();
        // At the default 12 units a second, five seconds move the player from z -2 to about 58.
        // LevelBuilder's rule loads Module01 and drops Module00 once the player passes Patio00 at
        // 32. The player stops short of Patio01 at 64, so Module02 stays unloaded and the obstacle
        // at 108 is never reached.
        scene.Run(5f);

        // itemsGenerated counts every copy that Add hands out, reused pool copies included.
        System.Console.WriteLine("stars laid: " + scene.pickupItemManager.itemsGenerated);
        System.Console.WriteLine("stars collected: " + scene.gameState.stars);
        System.Console.WriteLine("score: " + scene.gameState.score);
        System.Console.WriteLine("highest streak: " + scene.gameState.playStats.highestStreak);
    }
}
