using System;
using System.IO;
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
