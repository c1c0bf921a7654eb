/*
 * Exercises picking up laid stars: the player touching one, a magnet's vacuum collecting one
 * instead, streak scoring and pickup pitch, restoring a reused star when it is reactivated, and
 * DoubleUp showing a collected star again. Most tests lay one module with LaidScene, move the
 * player onto a star through Scenes.Touch and read the game's log through Scenes.Output.
 * PickupItemManager.streak and audioPitch are static, so Scenes.New resets them for each test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CollectingTests
{
    /// <summary>
    /// The renderer of the star's index-th visual in PickupItem.items; only FullStar gives a star a
    /// second one.
    /// </summary>
    static Renderer Renderer(Transform star, int index) => star.GetComponent<PickupItem>().items[index].GetComponent<Renderer>();

    /// <summary>
    /// points is the count per lane. Raising maxPerModule to 40 keeps the cap from cutting the rows
    /// short, and fullStar swaps the bank's first prefab for FullStar.
    /// </summary>
    static DemoScene LaidScene(int points = 16, bool fullStar = false)
    {
        DemoScene scene = Scenes.New();
        scene.AddModule("Module00", points);
        scene.pickupItemManager.maxPerModule = 40;
        if (fullStar) scene.pickupItemManager.itemBank[0] = FullStar();
        Scenes.Lay(scene);
        return scene;
    }

    [Fact]
    public void ThePlayerCollectsAStarOnce()
    {
        DemoScene scene = LaidScene();
        Transform star = scene.pickupItemManager.loadedItems[0];
        PickupItem item = star.GetComponent<PickupItem>();
        // With pointsWorth 3, one touch adds 3 to the star count, and the pitch rises from 1 by
        // 0.025 to 1.025.
        item.pointsWorth = 3;
        int pickedUp = 0;
        item.PickedUp += () => pickedUp++;

        string output = Scenes.Output(() => Scenes.Touch(scene, star));

        Assert.Equal(3, scene.gameState.stars);
        Assert.Equal(1, PickupItemManager.streak);
        Assert.Equal(1.025f, PickupItemManager.audioPitch);
        Assert.Contains("sound pickupStar at " + star.position + " pitch 1.025", output);
        Assert.Equal(1, pickedUp);
        Assert.False(Renderer(star, 0).enabled);

        // The player steps away and touches the star again; the count and the PickedUp event stay
        // as they were, so a star pays only once.
        scene.player.position = new Vector3(0, 1, -10);
        StandIn.Step();
        Scenes.Touch(scene, star);
        Assert.Equal(3, scene.gameState.stars);
        Assert.Equal(1, pickedUp);

        Transform next = scene.pickupItemManager.loadedItems[1];
        // With useManagerPitch off, the sound is logged with the default pitch instead of the
        // manager's.
        next.GetComponent<PickupItem>().useManagerPitch = false;
        Assert.Contains("sound pickupStar at " + next.position + " pitch default", Scenes.Output(() => Scenes.Touch(scene, next)));
    }

    [Fact]
    public void TheMagnetsVacuumCollectsForItself()
    {
        DemoScene scene = LaidScene();
        GameObject magnet = new GameObject("Magnet") { tag = "Vacuum" };
        magnet.AddComponent<BoxCollider>();
        Vacuum vacuum = magnet.AddComponent<Vacuum>();
        Transform star = scene.pickupItemManager.loadedItems[2];

        // Placing the magnet on the star and stepping one frame lets the vacuum collect it. The
        // vacuum's count rises while the game's count, the streak and the sound log stay
        // untouched, yet the star is still marked picked up.
        magnet.transform.position = star.position;
        string output = Scenes.Output(StandIn.Step);

        Assert.Equal(1, vacuum.stars);
        Assert.Equal(0, scene.gameState.stars);
        Assert.Equal(0, PickupItemManager.streak);
        Assert.DoesNotContain("sound", output);
        Assert.True(star.GetComponent<PickupItem>().wasPickedUp);
    }

    [Fact]
    public void StreaksOfTenOrMorePayTheirLengthWhenTheyClose()
    {
        DemoScene scene = LaidScene(40);
        List<Transform> stars = scene.pickupItemManager.loadedItems;
        ushort HighestStreak() => scene.gameState.playStats.highestStreak;

        // Twelve stars in a row, then 0.6 seconds without one, closes the streak. It pays 12 to
        // the score, logs message +12, sets the highest streak to 12 and resets streak and pitch.
        string output = Scenes.Output(() =>
        {
            for (int i = 0; i < 12; i++) Scenes.Touch(scene, stars[i]);
            scene.Run(0.6f, 0);
        });
        Assert.Contains("message +12", output);
        Assert.Equal(12, scene.gameState.score);
        Assert.Equal(12, HighestStreak());
        Assert.Equal(0, PickupItemManager.streak);
        Assert.Equal(1f, PickupItemManager.audioPitch);

        // Nine stars stay under ten, so closing that streak pays nothing and logs no message.
        output = Scenes.Output(() =>
        {
            for (int i = 12; i < 21; i++) Scenes.Touch(scene, stars[i]);
            scene.Run(0.6f, 0);
        });
        Assert.DoesNotContain("message", output);
        Assert.Equal(12, scene.gameState.score);
        Assert.Equal(0, PickupItemManager.streak);

        // Eleven more pay 11, bringing the score to 12 + 11 = 23, while the highest streak stays
        // 12.
        for (int i = 21; i < 32; i++) Scenes.Touch(scene, stars[i]);
        scene.Run(0.6f, 0);
        Assert.Equal(23, scene.gameState.score);
        Assert.Equal(12, HighestStreak());
    }

    [Fact]
    public void ThePitchClimbsToTwoThenStepsDownAndResetsOnNotice()
    {
        DemoScene scene = LaidScene();
        List<Transform> stars = scene.pickupItemManager.loadedItems;
        // Starting at 1.99, one touch climbs 0.025 to 2.015; being above 2, the next touch steps
        // down 0.025 to 1.99.
        PickupItemManager.audioPitch = 1.99f;

        Scenes.Touch(scene, stars[0]);
        Assert.Equal(2.015f, PickupItemManager.audioPitch, 4);
        Scenes.Touch(scene, stars[1]);
        Assert.Equal(1.99f, PickupItemManager.audioPitch, 4);

        // The ResetStarStreak notification puts the pitch back to 1 but leaves the streak count at
        // 2.
        NotificationCenter.DefaultCenter.PostNotification("ResetStarStreak");
        Assert.Equal(1f, PickupItemManager.audioPitch);
        Assert.Equal(2, PickupItemManager.streak);
    }

    /// <summary>
    /// A star with a second renderer authored off, an AudioSource, a trail, a sparkle, a Rigidbody
    /// and a spinning animation that starts at a random time.
    /// </summary>
    static Transform FullStar()
    {
        Transform prefab = DemoScene.MakeStar();
        PickupItem item = prefab.GetComponent<PickupItem>();
        Transform glow = DemoScene.Child("Glow", prefab, Vector3.zero);
        glow.gameObject.AddComponent<Renderer>().enabled = false;
        item.items = new Transform[] { item.items[0], glow };
        item.vfx = DemoScene.Child("Sparkle", prefab, Vector3.zero).gameObject.AddComponent<ParticleSystem>();
        item.trailVfx = DemoScene.Child("Trail", prefab, Vector3.zero).gameObject.AddComponent<ParticleSystem>();
        // EmissionModule is a handle onto the particle system, so setting the rate through this
        // copy changes the trail itself. 5 is the authored rate that reuse must restore.
        ParticleSystem.EmissionModule trail = item.trailVfx.emission;
        trail.rateOverTime = 5f;
        prefab.gameObject.AddComponent<AudioSource>();
        prefab.gameObject.AddComponent<Rigidbody>();
        Animation anim = prefab.gameObject.AddComponent<Animation>();
        anim.clip = new AnimationClip { name = "spin" };
        // The same clip is registered under the three names that pickup and DoubleUp play.
        foreach (string clip in new[] { "spin", "starCoinMultiply", "starCoinMultiLoop" })
            anim.AddClip(anim.clip, clip);
        item.startAnimAtRandomTime = true;
        return prefab;
    }

    [Fact]
    public void AReusedStarIsRestoredAsAuthored()
    {
        // Seeding Random makes the spin's random start time repeatable, and nonzero here.
        UnityEngine.Random.InitState(7);
        DemoScene scene = LaidScene(16, true);
        Transform star = scene.pickupItemManager.loadedItems[0];
        PickupItem item = star.GetComponent<PickupItem>();
        Assert.NotEqual(0f, item.anim["spin"].normalizedTime);
        Scenes.Touch(scene, star);
        // Dirty the star the way pickup and flight leave it, to see what reactivation puts back.
        star.GetComponent<AudioSource>().pitch = 1.5f;
        star.GetComponent<Rigidbody>().isKinematic = false;
        item.moveToCharacter.character = scene.player;
        item.moveToCharacter.enabled = true;
        Assert.Equal(0f, item.trailVfx.emission.rateOverTimeMultiplier);

        // Deactivating makes the body kinematic without gravity, and clears and disables the move
        // toward the character.
        star.gameObject.SetActive(false);
        Rigidbody body = star.GetComponent<Rigidbody>();
        Assert.True(body.isKinematic);
        Assert.False(body.useGravity);
        Assert.Null(item.moveToCharacter.character);
        Assert.False(item.moveToCharacter.enabled);

        // Reactivating restores the authored state: first renderer on, second still off, pitch 1,
        // trail rate 5, and the spin playing again from a random time.
        star.gameObject.SetActive(true);
        Assert.True(Renderer(star, 0).enabled);
        Assert.False(Renderer(star, 1).enabled);
        Assert.Equal(1f, star.GetComponent<AudioSource>().pitch);
        Assert.Equal(5f, item.trailVfx.emission.rateOverTimeMultiplier);
        Assert.True(item.anim.IsPlaying("spin"));
        Assert.NotEqual(0f, item.anim["spin"].normalizedTime);

        // Stepping away and back lets the reused star be collected once more, bringing the count
        // to 2.
        scene.player.position = new Vector3(0, 1, -10);
        StandIn.Step();
        Scenes.Touch(scene, star);
        Assert.Equal(2, scene.gameState.stars);
    }

    [Fact]
    public void DoubleUpShowsACollectedStarAgainWithoutLettingItBeCollected()
    {
        DemoScene scene = LaidScene(16, true);
        Transform star = scene.pickupItemManager.loadedItems[0];
        PickupItem item = star.GetComponent<PickupItem>();
        Scenes.Touch(scene, star);
        item.vfx.Stop();

        // DoubleUp shows the star and plays starCoinMultiply with starCoinMultiLoop queued behind
        // it, whose state Unity names with the Queued Clone suffix. It also restarts the sparkle
        // and plays starPop, while the star stays picked up.
        string output = Scenes.Output(item.DoubleUp);
        Assert.True(Renderer(star, 0).enabled);
        Assert.True(item.wasPickedUp);
        Assert.True(item.anim.IsPlaying("starCoinMultiply"));
        Assert.NotNull(item.anim["starCoinMultiLoop - Queued Clone"]);
        Assert.True(item.vfx.isPlaying);
        Assert.Contains("sound starPop", output);

        Transform other = scene.pickupItemManager.loadedItems[1];
        PickupItem otherItem = other.GetComponent<PickupItem>();
        Scenes.Touch(scene, other);
        // With canDoubleUp off, DoubleUp logs nothing and the star stays hidden.
        otherItem.canDoubleUp = false;
        Assert.Empty(Scenes.Output(otherItem.DoubleUp));
        Assert.False(Renderer(other, 0).enabled);

        // PlayAnimInPlace moves the root onto the star.
        Transform carrier = new GameObject("Carrier").transform;
        // The carrier sits unrotated at the origin, so the star's world position equals its local
        // (1, 2, 3), which is where the carrier must end up.
        star.SetParent(carrier, true);
        star.localPosition = new Vector3(1, 2, 3);
        item.PlayAnimInPlace("starCoinMultiply");
        Assert.Equal(new Vector3(1, 2, 3), carrier.position);
        Assert.True(item.anim.IsPlaying("starCoinMultiply"));
    }
}
