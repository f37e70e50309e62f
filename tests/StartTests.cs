/*
 * Checks that starting the game reaches the menu with one platform, a player, a Rings instance and
 * a single sphere.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void StartReachesTheMenuWithTheFirstPlatformBuilt()
    {
        string output = Game.Start();

        Assert.Contains("[state Initial | mode Classic | level 1 | score 0 | snake 1 | in 0 | platform 1/9 | fever off | boss - | open menu", output);
        Assert.NotNull(GamePlay.Instance.platform);
        Assert.NotNull(GamePlay.Instance.player);
        Assert.IsType<Rings>(GamePlay.Instance.rings);
        Assert.Single(GamePlay.Instance.allSpheres);
    }
}
