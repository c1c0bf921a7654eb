/*
 * Checks how PickupItemManager lets stars go. Release scatters new stars around a point and sends
 * them to the player. Unloading a module or removing an obstacle deactivates the stars parented to
 * it and drops them from the lists. ResetItems empties everything, so laying again reuses the same
 * copies. Each test builds a scene with Scenes.New, adds modules, lays it with Scenes.Lay and then
 * acts. loadedItems and itemParents are parallel lists, so a star's parent sits at the star's own
 * index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CleanupTests
{
    [Fact]
    public void ReleasedStarsScatterAroundTheOriginAndFlyToThePlayer()
    {
        DemoScene scene = Scenes.New();
        scene.AddModule("Module00");
        LevelModule last = scene.AddModule("Module01");
        scene.levelBuilder.modulesOnScreen = 2;
        Scenes.Lay(scene);
        PickupItemManager manager = scene.pickupItemManager;
        Vector3 origin = new Vector3(0, 5, 10);

        // The third argument bounds the scatter: with (1, 0, 2) each star lands within 1 of the
        // origin in x, within 2 in z and at the origin's height, which the loop checks.
        Transform[] released = manager.Release(origin, 5, new Vector3(1, 0, 2), scene.player);

        Assert.Equal(5, released.Length);
        foreach (Transform star in released)
        {
            Vector3 offset = star.position - origin;
            Assert.True(System.Math.Abs(offset.x) <= 1 && offset.y == 0 && System.Math.Abs(offset.z) <= 2);
            // Released stars are recorded with the last added module, Module01, as their parent,
            // and go on layer 0 rather than the layer 10 that laid stars get.
            Assert.Same(last.transform, manager.itemParents[manager.loadedItems.IndexOf(star)]);
            Assert.Equal(0, star.gameObject.layer);
            Assert.True(star.GetComponent<MoveToCharacter>().enabled);
            Assert.Same(scene.player, star.GetComponent<MoveToCharacter>().character);
        }

        // A second with the player standing still lets all five stars reach the player and be
        // collected.
        scene.Run(1f, 0);
        Assert.Equal(5, scene.gameState.stars);

        int count = manager.loadedItems.Count;
        // A count of zero or below returns null and adds nothing to loadedItems.
        Assert.Null(manager.Release(origin, 0));
        Assert.Null(manager.Release(origin, -2));
        Assert.Equal(count, manager.loadedItems.Count);
    }

    [Fact]
    public void UnloadingAModuleTakesBackItsStarsButNotAnAdvancingItem()
    {
        DemoScene scene = Scenes.New();
        LevelModule first = scene.AddModule("Module00");
        LevelModule second = scene.AddModule("Module01");
        LevelModule third = scene.AddModule("Module02");
        scene.levelBuilder.modulesOnScreen = 2;
        // An item that advances its parent, set as a milestone on the first module's left lane at
        // point 2.
        Transform chaser = DemoScene.MakeStar();
        chaser.GetComponent<PickupItem>().advanceParent = true;
        scene.pickupItemManager.milestones = new Milestone[]
        {
            new Milestone { item = chaser, module = first, lane = Lane.Left, pointIndex = 2 }
        };
        Scenes.Lay(scene);
        PickupItemManager manager = scene.pickupItemManager;
        List<Transform> firstStars = manager.loadedItems.Where((star, i) => manager.itemParents[i] == first.transform).ToList();
        List<Transform> secondStars = manager.loadedItems.Where((star, i) => manager.itemParents[i] == second.transform).ToList();
        Transform advancing = manager.advancingItems.Single().transform;
        // After laying, the advancing item's recorded parent is already the second module, so
        // unloading the first must not take it back.
        Assert.Same(second.transform, manager.itemParents[manager.loadedItems.IndexOf(advancing)]);

        // Moving the player to z 33 unloads the first module, leaving the second and third as the
        // active pair.
        scene.player.position = new Vector3(0, 1, 33);
        StandIn.Step();

        Assert.True(scene.levelBuilder.activeModules.SequenceEqual(new[] { second.transform, third.transform }));
        // The first module held 15 stars, the count a lone Module00 gets. All of them are now
        // inactive and gone from both lists, and the two lists stay the same length.
        Assert.Equal(15, firstStars.Count);
        Assert.All(firstStars, star => Assert.False(star.gameObject.activeSelf));
        Assert.DoesNotContain(manager.itemParents, parent => parent == first.transform);
        Assert.Equal(manager.loadedItems.Count, manager.itemParents.Count);
        Assert.All(manager.loadedItems, star => Assert.True(star.gameObject.activeSelf));
        Assert.All(secondStars, star => Assert.Contains(manager.loadedItems, item => item == star));

        // Within 0.3 seconds the advancing item stays active and its recorded parent moves on to
        // the third module.
        scene.Run(0.3f, 0);
        Assert.True(advancing.gameObject.activeSelf);
        Assert.Same(third.transform, manager.itemParents[manager.loadedItems.IndexOf(advancing)]);
    }

    [Fact]
    public void RemovingAnObstacleTakesBackTheStarsOnIt()
    {
        DemoScene scene = Scenes.New();
        LevelModule module = scene.AddModule("Obstacles00");
        Obstacle carrying = scene.AddObstacle(module, Lane.Center, 5, 7);
        Obstacle bare = scene.AddObstacle(scene.AddModule("Obstacles01"), Lane.Left, 2, 3);
        Scenes.Lay(scene);
        PickupItemManager manager = scene.pickupItemManager;
        List<Transform> onObstacle = manager.loadedItems.Where((star, i) => manager.itemParents[i] == carrying.transform).ToList();
        // The bare obstacle carries no stars, so removing it leaves the count unchanged.
        Assert.False(bare.hasItems);
        int count = manager.loadedItems.Count;

        scene.obstacleManager.Remove(bare.transform);
        Assert.Equal(count, manager.loadedItems.Count);

        // Removing the carrying obstacle deactivates its 4 stars and drops them from both lists,
        // and the obstacle no longer reports items.
        scene.obstacleManager.Remove(carrying.transform);
        Assert.Equal(4, onObstacle.Count);
        Assert.All(onObstacle, star => Assert.False(star.gameObject.activeSelf));
        Assert.Equal(count - 4, manager.loadedItems.Count);
        Assert.DoesNotContain(manager.itemParents, parent => parent == carrying.transform);
        Assert.False(carrying.hasItems);
    }

    [Fact]
    public void ResetItemsTakesEverythingBackAndLayingAgainReusesTheCopies()
    {
        DemoScene scene = Scenes.New();
        LevelModule module = scene.AddModule("Module00");
        Scenes.Lay(scene);
        PickupItemManager manager = scene.pickupItemManager;
        List<Transform> laid = new List<Transform>(manager.loadedItems);

        // ResetItems deactivates every laid star, empties both lists, zeroes itemsGenerated and
        // sets the lanes back to Center then Right, as in a new game.
        manager.ResetItems();

        Assert.All(laid, star => Assert.False(star.gameObject.activeSelf));
        Assert.Empty(manager.loadedItems);
        Assert.Empty(manager.itemParents);
        Assert.Equal(0, manager.itemsGenerated);
        Assert.Equal(Lane.Center, manager.currentLane);
        Assert.Equal(Lane.Right, manager.nextLane);

        // Queuing the module and calling PopulateNewModule lays it again without another frame.
        // The same 15 copies come back on the same points and in the same order.
        manager.moduleQueue.Add(module);
        manager.PopulateNewModule();
        Assert.Equal(Scenes.Span(0, 9), Scenes.Stars(manager, module, Lane.Center));
        Assert.Equal(Scenes.Span(11, 15), Scenes.Stars(manager, module, Lane.Right));
        Assert.True(laid.SequenceEqual(manager.loadedItems));
    }
}
