using UnityEngine;
using Xunit;

public class LevelFlowTests : GameTest
{
    [Fact]
    public void TappingReadyStartsTheRun()
    {
        LevelScene scene = LevelScene.Build(meGameControllerBase.GameLevels.PoisonousPootna, meGameControllerBase.SubLevels.SubLevelOne);
        scene.Activate();
        Host.Frames(5);
        Assert.Equal(meGameControllerBase.GameState.ReadyToStartLevel, scene.level.presentGameState);
        float startX = scene.player.transform.position.x;
        scene.player.GetComponent<Animator>().Play("Run", 0);
        LevelScene.Tap(scene.readyButton);
        Host.Frames(50);
        Assert.Empty(Host.exceptions);
        Assert.Equal(meGameControllerBase.GameState.StartLevel, scene.level.presentGameState);
        Assert.True(scene.player.transform.position.x > startX + 3, "x " + scene.player.transform.position.x);
        Assert.Equal(0.5f, scene.player.transform.position.y, 2);
        Assert.False(scene.readyButton.activeSelf);
    }
}
