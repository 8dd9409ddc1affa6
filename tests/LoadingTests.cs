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

    [Fact]
    public void CompletedTutorialFillsTheBarThenActivatesTheMenuAtAbout3_8Seconds()
    {
        StartOnSave(LevelTutorial.End, true);
        var bar = new GameObject("BarProbe").AddComponent<BarProbe>();
        Object.DontDestroyOnLoad(bar.gameObject);
        bar.Loading = EngineHost.Find<LoadingController>();
        Play("wait 3.7");
        Assert.Equal("[1]Loading", EngineHost.ActiveScene);
        Assert.InRange(bar.Fill, 0.1f, 0.9f);
        Assert.InRange(bar.MarkerX, -300f, 300f);
        Play("wait 0.2");
        Assert.Equal("[2]MainMenu", EngineHost.ActiveScene);
        Assert.Equal(1f, bar.Fill);
        Assert.Equal(349f, bar.MarkerX);
        Assert.Empty(EngineHost.Errors);
    }

    // An unfinished tutorial is routed at once; PlayerDie is its last step, saved as ended.
    [Theory]
    [InlineData(LevelTutorial.AppearOne, "[3]GamePlay", LevelTutorial.AppearOne, false)]
    [InlineData(LevelTutorial.BossTalking, "[2]MainMenu", LevelTutorial.BossTalking, false)]
    [InlineData(LevelTutorial.PlayerDie, "[2]MainMenu", LevelTutorial.End, true)]
    public void UnfinishedTutorialIsRoutedByItsStep(LevelTutorial step, string scene, LevelTutorial savedStep, bool savedComplete)
    {
        StartOnSave(step, false);
        Play("wait 0.1");
        Assert.Equal(scene, EngineHost.ActiveScene);
        var saved = StStorageLocal.GetCompleteTutorial();
        Assert.Equal(savedStep, saved.currentLevelTutorial);
        Assert.Equal(savedComplete, saved.isCompleteLevel);
    }
}

// Reads the loading bar each frame after the loading coroutine has run (coroutines run before LateUpdate),
// so the frame that activates the menu is seen too.
public class BarProbe : MonoBehaviour
{
    public LoadingController Loading;
    public float Fill, MarkerX;
    void LateUpdate()
    {
        if (Loading == null) return;
        Fill = Loading.imLoading.fillAmount;
        MarkerX = Loading.imLoadingTran.localPosition.x;
    }
}
