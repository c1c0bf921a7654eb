/*
 * Checks where PickupItemManager lays stars when a scene is laid: rows of ten along a lane with
 * one-point gaps, lanes alternating through the centre, stars moved onto an obstacle's item
 * points, the per-module cap, scatter mode and milestones. Each test reads the result through
 * Scenes.Stars, which lists the point indices in one lane that carry an active star, and through
 * the parallel loadedItems and itemParents lists.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StarLayingTests
{
    [Fact]
    public void APlainModuleGetsACentreRowThenTheRightLaneAfterAGap()
    {
        DemoScene scene = Scenes.New();
        LevelModule module = scene.AddModule("Module00");
        Scenes.Lay(scene);
        PickupItemManager manager = scene.pickupItemManager;

        // Module00 has points 0 to 15 in each lane. Ten stars go on centre points 0 to 9, point 10
        // is the gap, then right points 11 to 15 get stars: 15 in all.
        Assert.Equal(Scenes.Span(0, 9), Scenes.Stars(manager, module, Lane.Center));
        Assert.Equal(Scenes.Span(11, 15), Scenes.Stars(manager, module, Lane.Right));
        Assert.Equal(15, manager.loadedItems.Count);
        // Laid stars are on layer 10, their parent is the module, and each point records the star
        // standing on it.
        Assert.All(manager.loadedItems, star => Assert.Equal(10, star.gameObject.layer));
        Assert.All(manager.itemParents, parent => Assert.Same(module.transform, parent));
        Assert.Same(manager.loadedItems[0], module.Points(Lane.Center).GetPoint(0).currentItem);
        Assert.Same(manager.loadedItems[14], module.Points(Lane.Right).GetPoint(15).currentItem);
    }

    [Fact]
    public void LanesAlternateThroughTheCentre()
    {
        DemoScene scene = Scenes.New();
        // With 40 points and a cap of 40, rows run centre 0–9, right 11–20, centre 22–31 and left
        // 33–39, each after a one-point gap: 10 + 10 + 10 + 7 = 37 stars.
        LevelModule module = scene.AddModule("Long", 40);
        scene.pickupItemManager.maxPerModule = 40;
        Scenes.Lay(scene);
        PickupItemManager manager = scene.pickupItemManager;

        List<int> centre = Scenes.Span(0, 9);
        centre.AddRange(Scenes.Span(22, 31));
        Assert.Equal(centre, Scenes.Stars(manager, module, Lane.Center));
        Assert.Equal(Scenes.Span(11, 20), Scenes.Stars(manager, module, Lane.Right));
        Assert.Equal(Scenes.Span(33, 39), Scenes.Stars(manager, module, Lane.Left));
        Assert.Equal(37, manager.loadedItems.Count);
    }

    [Fact]
    public void AnObstacleCarriesStarsOnItsItemPointsAndTheRowMovesToTheNextLane()
    {
        DemoScene scene = Scenes.New();
        LevelModule module = scene.AddModule("Obstacles00");
        // The obstacle covers centre points 5 to 7. The row lays 5 stars on points 0 to 4 and 4 on
        // the obstacle's item points, parented to the obstacle, then right points 11 to 15: 5 + 4
        // + 5 = 14.
        Obstacle obstacle = scene.AddObstacle(module, Lane.Center, 5, 7);
        Scenes.Lay(scene);
        PickupItemManager manager = scene.pickupItemManager;

        Assert.Equal(Scenes.Span(0, 4), Scenes.Stars(manager, module, Lane.Center));
        Assert.Equal(Scenes.Span(11, 15), Scenes.Stars(manager, module, Lane.Right));
        Assert.Equal(14, manager.loadedItems.Count);
        Assert.Equal(4, manager.itemParents.FindAll(parent => parent == obstacle.transform).Count);
        // A star on an obstacle sits at its item point plus the same itemOffset used for lane
        // points.
        Assert.Equal(obstacle.itemPoints[0].position + manager.itemOffset, manager.loadedItems[5].position);
        Assert.True(obstacle.hasItems);

        // Lane-specific groups: only the one named after the current lane is used.
        scene = Scenes.New();
        module = scene.AddModule("Obstacles00");
        obstacle = scene.AddObstacle(module, Lane.Center, 5, 7);
        // Only the 2 points of CenterItems get stars; the 3 in LeftItems are skipped.
        obstacle.laneSpecificItemPoints = true;
        Transform left = DemoScene.Child("LeftItems", obstacle.transform, Vector3.zero);
        Transform centre = DemoScene.Child("CenterItems", obstacle.transform, Vector3.zero);
        for (int i = 0; i < 3; i++) DemoScene.Child("P" + i, left, new Vector3(0, 2, i));
        for (int i = 0; i < 2; i++) DemoScene.Child("P" + i, centre, new Vector3(0, 3, i));
        obstacle.itemPoints = new List<Transform> { left, centre };
        Scenes.Lay(scene);

        List<Transform> onObstacle = scene.pickupItemManager.itemParents.FindAll(parent => parent == obstacle.transform);
        Assert.Equal(2, onObstacle.Count);
        // The centre group's points sit 3 above the obstacle, and the expected height adds 1 for
        // the item offset.
        Assert.Equal(obstacle.transform.position.y + 3 + 1, scene.pickupItemManager.loadedItems[5].position.y);

        // A row that ends its module at the limit: the obstacle module starts one gap into the
        // next lane.
        scene = Scenes.New();
        // Short's 10 points take the whole centre row, so Obstacles00 opens with point 0 as the
        // gap and fills right points 1 to 15, clear of the centre-lane obstacle.
        scene.AddModule("Short", 10);
        module = scene.AddModule("Obstacles00");
        scene.AddObstacle(module, Lane.Center, 5, 7);
        Scenes.Lay(scene);

        Assert.Equal(Scenes.Span(1, 15), Scenes.Stars(scene.pickupItemManager, module, Lane.Right));
    }

    [Fact]
    public void TheCapDividesByCompletionsUnlessTheStarsObjectiveIsOpen()
    {
        DemoScene scene = Scenes.New();
        LevelModule module = scene.AddModule("Module00");
        // With the first objective complete and 2 completions, the cap comes out at 6, so the
        // centre row stops at point 5.
        scene.gameState.levelObjectives[0].complete = true;
        scene.gameState.levelCompletedCounts = new int[] { 2 };
        Scenes.Lay(scene);

        Assert.Equal(6, scene.pickupItemManager.maxPerModule);
        Assert.Equal(Scenes.Span(0, 5), Scenes.Stars(scene.pickupItemManager, module, Lane.Center));
        Assert.Equal(6, scene.pickupItemManager.loadedItems.Count);

        // No stars objective at all: capped the same way, never below 1.
        scene = Scenes.New();
        scene.AddModule("Module00");
        // With no objectives, 5 completions and a cap of 4, 4 divided by 5 is under 1, so the cap
        // is raised to the floor of 1 and a single star is laid.
        scene.gameState.levelObjectives.Clear();
        scene.gameState.levelCompletedCounts = new int[] { 5 };
        scene.pickupItemManager.maxPerModule = 4;
        Scenes.Lay(scene);

        Assert.Equal(1, scene.pickupItemManager.maxPerModule);
        Assert.Single(scene.pickupItemManager.loadedItems);
    }

    [Fact]
    public void ScatterFillsEveryActivePointButTheLastOfEachLaneWithoutACap()
    {
        DemoScene scene = Scenes.New();
        scene.AddModule("Module00");
        LevelModule obstacleModule = scene.AddModule("Obstacles00");
        scene.AddObstacle(obstacleModule, Lane.Center, 5, 7);
        // Scatter at density 100 fills points without the per-module cap.
        scene.pickupItemManager.scatterItems = true;
        scene.pickupItemManager.scatterDensity = 100;
        Scenes.Lay(scene);

        PickupItemManager manager = scene.pickupItemManager;
        // Module00 has 16 points in 3 lanes, less the last of each: 48 − 3 = 45. The obstacle
        // module also loses centre points 5 to 7 under the obstacle: 45 − 3 = 42.
        Assert.Equal(45, manager.itemParents.FindAll(parent => parent != obstacleModule.transform).Count);
        Assert.Equal(42, manager.itemParents.FindAll(parent => parent == obstacleModule.transform).Count);
        Assert.DoesNotContain(15, Scenes.Stars(manager, obstacleModule, Lane.Left));
        Assert.DoesNotContain(6, Scenes.Stars(manager, obstacleModule, Lane.Center));
    }

    [Fact]
    public void MilestonesStandOnTheirPoint()
    {
        // Placed with populate off; with force, the obstacle on the point is removed.
        DemoScene scene = Scenes.New();
        LevelModule module = scene.AddModule("Obstacles00");
        Obstacle obstacle = scene.AddObstacle(module, Lane.Center, 5, 7);
        List<Obstacle> removed = new List<Obstacle>();
        scene.obstacleManager.OnObstacleRemove += removed.Add;
        // populate is off, so the milestone is the only star laid. forcePlacement on centre point
        // 6 removes the obstacle covering points 5 to 7 and raises OnObstacleRemove once.
        scene.pickupItemManager.populate = false;
        scene.pickupItemManager.milestones = new Milestone[]
        {
            new Milestone { item = scene.star, module = module, lane = Lane.Center, pointIndex = 6, forcePlacement = true }
        };
        Scenes.Lay(scene);

        Transform milestone = Assert.Single(scene.pickupItemManager.loadedItems);
        // The milestone is laid as a copy of the prefab, not the prefab itself.
        Assert.NotSame(scene.star, milestone);
        Assert.Equal(module.Points(Lane.Center).GetPointTransform(6).position + scene.pickupItemManager.itemOffset, milestone.position);
        Assert.False(obstacle.gameObject.activeSelf);
        Assert.Equal(new List<Obstacle> { obstacle }, removed);

        // An isInstance milestone is the scene object itself, placed with an empty bank.
        scene = Scenes.New();
        module = scene.AddModule("Module00");
        Transform statue = scene.Root("Statue").transform;
        // With isInstance, the statue itself is moved onto left point 3 and recorded, so an empty
        // bank does not stop it.
        scene.pickupItemManager.itemBank.Clear();
        scene.pickupItemManager.milestones = new Milestone[]
        {
            new Milestone { item = statue, isInstance = true, module = module, lane = Lane.Left, pointIndex = 3 }
        };
        Scenes.Lay(scene);

        Assert.Same(statue, Assert.Single(scene.pickupItemManager.loadedItems));
        Assert.Equal(module.Points(Lane.Left).GetPointTransform(3).position + scene.pickupItemManager.itemOffset, statue.position);
    }
}
