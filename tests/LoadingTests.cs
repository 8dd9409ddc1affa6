using UnityEngine;
using Xunit;

public class LoadingTests : GameTest
{
    [Fact]
    public void FreshSaveGoesToTheTutorialLevel()
    {
        Start();
        Play("wait 1");
        Assert.Equal("[3]GamePlay", EngineHost.ActiveScene);
    }
}
