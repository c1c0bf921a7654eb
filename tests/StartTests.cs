/*
 * Builds the example scene with Program.Build, runs it, and checks that pickups sit under the
 * first active module and stars were collected.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void TheExampleSceneLaysStarsInLoadedModulesAndThePlayerCollectsSome()
    {
        Scenes.New();
        DemoScene scene = Program.Build();
        scene.Activate();
        scene.Run(3f);

        Assert.Contains(scene.pickupItemManager.itemParents, parent => parent == scene.levelBuilder.activeModules[0]);
        Assert.True(scene.gameState.stars > 0);
    }
}
