using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in keeps one scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scenes
{
    /// <summary>
    /// A new scene; PickupItemManager's streak statics start over as in a new game.
    /// </summary>
    public static DemoScene New()
    {
        PickupItemManager.streak = 0;
        PickupItemManager.lastPickupTime = 0;
        PickupItemManager.audioPitch = 1;
        return new DemoScene();
    }

    /// <summary>
    /// Activates the scene and runs a few frames with the player standing still, so the loaded
    /// modules are populated.
    /// </summary>
    public static void Lay(DemoScene scene)
    {
        scene.Activate();
        scene.Run(0.3f, 0);
    }

    /// <summary>
    /// Moves the player onto the target and runs one frame.
    /// </summary>
    public static void Touch(DemoScene scene, Transform target)
    {
        scene.player.position = target.position;
        StandIn.Step();
    }

    public static List<int> Span(int from, int to) => Enumerable.Range(from, to - from + 1).ToList();

    /// <summary>
    /// The indices of the lane's points that have an active star on them.
    /// </summary>
    public static List<int> Stars(WorldItemManager manager, LevelModule module, Lane lane)
    {
        PointSet points = module.Points(lane);
        return Enumerable.Range(0, points.Count).Where(i => manager.loadedItems.Exists(item => item.gameObject.activeSelf
            && item.position == points.GetPointTransform(i).position + manager.itemOffset)).ToList();
    }

    /// <summary>
    /// What the game and the stand-ins write through Debug.Log while the action runs.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter original = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(original); }
        return output.ToString();
    }
}
