/*
 * Tests small module scripts on objects built in a fresh scene and driven by stepping frames. They
 * cover a raycast remover that takes obstacles out of chosen lanes, patio modules that hide
 * overlapping objects or shift at random, and placeholder replacers that copy a tagged object.
 * They also cover a jitter that moves an object about its start and a tutorial deactivator that
 * looks up its manager. Random is seeded wherever an outcome depends on it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ModuleScriptTests
{
    /// <summary>
    /// Builds an obstacle root at (x, 0, z) with a box-collider body half a unit up. Layer 11 is
    /// what the remover hits; the test passes 0 for one it must ignore.
    /// </summary>
    static Transform AddObstacle(DemoScene scene, float x, float z, int layer = 11)
    {
        GameObject root = scene.Root("Obstacle");
        root.AddComponent<Obstacle>();
        root.transform.position = new Vector3(x, 0, z);
        Transform body = DemoScene.Child("Body", root.transform, new Vector3(0, 0.5f, 0));
        body.gameObject.layer = layer;
        body.gameObject.AddComponent<BoxCollider>();
        return root.transform;
    }

    [Fact]
    public void TheRaycastRemoverClearsTheLanesAheadOncePerEnable()
    {
        DemoScene scene = Scenes.New();
        ObstacleRemoverRaycast remover = scene.Root("Remover").AddComponent<ObstacleRemoverRaycast>();
        remover.lanes = new Lane[] { Lane.Left, Lane.Center };
        remover.direction = Vector3.forward;
        // x values of −2.4, 0 and 2.4 put obstacles in the left, centre and right lanes; the
        // remover only looks along Left and Center.
        Transform left = AddObstacle(scene, -2.4f, 5), centre = AddObstacle(scene, 0, 8), right = AddObstacle(scene, 2.4f, 5);
        Transform nextCentre = AddObstacle(scene, 0, 9.5f), beyond = AddObstacle(scene, 0, 12), otherLayer = AddObstacle(scene, -2.4f, 7, 0);
        Transform[] all = { left, centre, right, nextCentre, beyond, otherLayer };
        List<Transform> removed = new List<Transform>();
        scene.obstacleManager.OnObstacleRemove += obstacle => removed.Add(obstacle.transform);
        bool[] Active() => all.Select(obstacle => obstacle.gameObject.activeSelf).ToArray();

        // While disabled the remover does nothing. Once enabled, it casts after more than 0.06
        // seconds but within 0.16.
        scene.Activate();
        remover.enabled = false;
        scene.Run(0.2f, 0);
        Assert.Empty(removed);

        remover.enabled = true;
        scene.Run(0.06f, 0);
        Assert.Empty(removed);
        scene.Run(0.1f, 0);
        // A pass removes only the nearest hit in each listed lane, in lane order: left at z 5 and
        // centre at z 8, not nextCentre at 9.5.
        Assert.True(removed.SequenceEqual(new[] { left, centre }));
        Assert.Equal(new[] { false, false, true, true, true, true }, Active());

        // Toggling the remover arms it again. The centre lane now yields nextCentre, and the left
        // lane yields nothing because the obstacle left there is on layer 0.
        remover.enabled = false;
        remover.enabled = true;
        scene.Run(0.2f, 0);
        Assert.Same(nextCentre, removed.Last());
        Assert.Equal(new[] { false, false, true, false, true, true }, Active());
    }

    [Fact]
    public void PatioModulesHideTheirOverlapOrShiftAfterOtherModules()
    {
        HashSet<Vector3> shifts = new HashSet<Vector3>();
        // Seeded so the 16 runs repeat; the shift is drawn again in each run.
        Random.InitState(3);
        for (int run = 0; run < 16; run++)
        {
            DemoScene scene = Scenes.New();
            LevelModule first = scene.AddPatio("Patio00", new Vector3(0, 1, 2));
            LevelModule second = scene.AddPatio("Patio01", new Vector3(0, 1, 2));
            scene.AddModule("Module00");
            LevelModule shifted = scene.AddPatio("Patio02", new Vector3(0, 1, 2));
            // Patio02 follows a plain module, so it shifts instead of hiding. Across the runs each
            // axis of (0, 1, 2) is either applied or not, giving the four shifts checked at the
            // end.
            Vector3 start = shifted.transform.localPosition;
            scene.Activate();
            StandIn.Step();
            shifts.Add(shifted.transform.localPosition - start);

            // The first two patios sit 32 apart. Where they overlap, the first keeps its first
            // hideable object and the second keeps its second.
            Assert.Equal(new Vector3(0, 0, 0), first.transform.localPosition);
            Assert.Equal(new Vector3(0, 0, 32), second.transform.localPosition);
            Assert.Equal(new[] { true, false }, first.hideableObjects.Select(o => o.activeSelf));
            Assert.Equal(new[] { false, true }, second.hideableObjects.Select(o => o.activeSelf));

            // Reactivating the first patio shows its hidden object again.
            first.gameObject.SetActive(false);
            first.gameObject.SetActive(true);
            Assert.True(first.hideableObjects[1].activeSelf);
        }

        Assert.Equal(new HashSet<Vector3> { new Vector3(0, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 2), new Vector3(0, 1, 2) }, shifts);
    }

    [Fact]
    public void PlaceholderReplacersCopyTheirPlaceholderByChance()
    {
        DemoScene scene = Scenes.New();
        Transform lamp = new GameObject("Lamp") { tag = "Lamp" }.transform;
        lamp.position = new Vector3(100, 0, 0);
        // sure copies the lamp to its own position on start, later waits for Replace, and the
        // third has no placeholder and makes nothing.
        PlaceholderReplacer sure = scene.Root("Sure").AddComponent<PlaceholderReplacer>();
        sure.placeholder = lamp;
        sure.transform.position = new Vector3(1, 2, 3);
        PlaceholderReplacer later = scene.Root("Later").AddComponent<PlaceholderReplacer>();
        later.placeholder = lamp;
        later.replaceOnStart = false;
        scene.Root("Empty").AddComponent<PlaceholderReplacer>();
        scene.Activate();
        StandIn.Step();

        GameObject copy = Assert.Single(GameObject.FindGameObjectsWithTag("Lamp"), go => go.transform != lamp);
        Assert.Equal(new Vector3(1, 2, 3), copy.transform.position);
        // Disabling sure removes its copy, leaving only the lamp.
        sure.enabled = false;
        Assert.Single(GameObject.FindGameObjectsWithTag("Lamp"));
        later.Replace();
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Lamp").Length);

        // A hundred seeded replacers with chanceRatio 3. After taking away the lamp and later's
        // copy, between 35 and 65 of them must have made a copy.
        Random.InitState(5);
        for (int i = 0; i < 100; i++)
        {
            PlaceholderReplacer replacer = scene.Root("Maybe").AddComponent<PlaceholderReplacer>();
            replacer.placeholder = lamp;
            replacer.chanceRatio = 3;
            replacer.gameObject.SetActive(true);
        }
        StandIn.Step();
        Assert.InRange(GameObject.FindGameObjectsWithTag("Lamp").Length - 2, 35, 65);
    }

    [Fact]
    public void JitterOffsetsTheStartingPositionEachInterval()
    {
        DemoScene scene = Scenes.New();
        TranslateJitter jitter = scene.Root("Firefly").AddComponent<TranslateJitter>();
        jitter.transform.localPosition = new Vector3(1, 2, 3);
        jitter.interval = 0.05f;
        jitter.min = new Vector3(-1, 0, 0);
        jitter.max = new Vector3(1, 0.5f, 0);
        scene.Activate();
        // The first two steps fall inside the first 0.05-second interval, so the position is still
        // the start.
        StandIn.Step();
        StandIn.Step();
        Assert.Equal(new Vector3(1, 2, 3), jitter.transform.localPosition);

        HashSet<Vector3> positions = new HashSet<Vector3>();
        for (int i = 0; i < 30; i++)
        {
            StandIn.Step();
            Vector3 offset = jitter.transform.localPosition - new Vector3(1, 2, 3);
            Assert.True(offset.x >= -1 && offset.x <= 1 && offset.y >= 0 && offset.y <= 0.5f && offset.z == 0);
            positions.Add(jitter.transform.localPosition);
        }
        // Offsets stay within min and max around the start. Positions repeat across steps, so 30
        // steps give only 5 to 12 distinct ones.
        Assert.InRange(positions.Count, 5, 12);
    }

    [Fact]
    public void TheTutorialDeactivatorFindsTheTaggedManager()
    {
        DemoScene scene = Scenes.New();
        // The manager carries the TutorialManager tag; after one frame the deactivator's field
        // points at it.
        TutorialManager manager = scene.Root("TutorialManager", "TutorialManager").AddComponent<TutorialManager>();
        TutorialDeactivator deactivator = scene.Root("TutorialDeactivator").AddComponent<TutorialDeactivator>();
        scene.Activate();
        StandIn.Step();

        Assert.Same(manager, deactivator.tutorialManager);
    }
}
