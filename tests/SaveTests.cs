using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    static GameInfo StoredSave() => JsonUtility.FromJson<GameInfo>(PlayerPrefs.GetString("Autosave"));

    [Fact]
    public void FirstRunWritesTheStartingSaveAndLoadsTheData()
    {
        Start();
        Play("wait 0.1");
        var save = StoredSave();
        Assert.Equal((2150f, 1000), (save.Gold, save.Diamond));
        var hero = Assert.Single(save.ListChapHad);
        Assert.Equal((1, 1), (hero.ID, hero.Level));
        Assert.Equal(Enumerable.Range(0, 31), save.ListMap.ListAllMap.Select(m => m.ID));
        Assert.Equal(new[] { 0 }, save.ListMap.ListAllMap.Where(m => m.IsDuringPlay).Select(m => m.ID));
        Assert.DoesNotContain(save.ListMap.ListAllMap, m => m.IsPast || m.Star > 0);
        var tutorial = StStorageLocal.GetCompleteTutorial();
        Assert.Equal((LevelTutorial.None, false), (tutorial.currentLevelTutorial, tutorial.isCompleteLevel));
        Assert.Equal((2005, 2005), (StStorageLocal.GetTimeSpin().Year, StStorageLocal.GetTimeWatchSpin().Year));

        // LoadData: incomes by map position from RewardMap, heroes from Player1..5, three quests a map.
        var maps = GameManager.gameInfo.ListMap.ListAllMap;
        Assert.Equal((300f, 174f, 1750f), (maps[0].InComeFirst, maps[1].InComeLaterHard, maps[30].InComeFirst));
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, GameManager.ListDataCharacter.Select(c => c.ID));
        Assert.Equal(500f, GameManager.ListDataCharacter[0].HealthPoint[0]);
        Assert.True(GameManager.lstDataQuestLevel.Count >= 31);
        Assert.All(GameManager.lstDataQuestLevel, q => Assert.Equal(3, q.ListQuestLevel.Count));
        Assert.Equal(new[] { TypeQuestLevel.LevelComplete, TypeQuestLevel.HealthQuest, TypeQuestLevel.PointQuest },
            GameManager.lstDataQuestLevel[0].ListQuestLevel.Select(q => q.Type));
        Assert.Empty(EngineHost.Errors);
    }

    // The daily tasks' progress is kept too, and their day is read the same when the device's
    // locale changed between the launches (Thai dates count years in another era).
    [Fact]
    public void RestartReadsTheSameSaveBack()
    {
        var culture = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Start();
            GameManager.gameInfo.Gold = 777;
            GameManager.DataDaiLyTask.ListTaskActive[0].CurrentValue = 1;
            GameManager.SaveData();
            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            Restart();
            Play("wait 0.1");
        }
        finally { CultureInfo.CurrentCulture = culture; }
        Assert.Equal(777f, GameManager.gameInfo.Gold);
        Assert.Equal(1, GameManager.DataDaiLyTask.ListTaskActive[0].CurrentValue);
        Assert.Equal(31, GameManager.gameInfo.ListMap.ListAllMap.Count);
        Assert.False(PlayerPrefs.HasKey("StarMap0"));   // not grown: no star entries written
        Assert.Empty(EngineHost.Errors);
    }

    // A save from a build with fewer maps: a passed map without a StarMap entry (from before the
    // quest stars) gets one, level complete, and one star; a map won with its stars keeps them and
    // an unplayed one gets none; the missing maps are added after them, and their incomes are loaded.
    [Fact]
    public void SaveWithFewerMapsGrowsToCountMap()
    {
        Start();
        var maps = GameManager.gameInfo.ListMap.ListAllMap;
        maps.RemoveRange(29, 2);
        maps[0].IsPast = maps[1].IsPast = true;
        maps[1].Star = 3;
        PlayerPrefs.SetString("StarMap1", JsonUtility.ToJson(new StarLevel { LevelComplete = true, HealthPlayer = true, PointBattal = true }));
        GameManager.SaveData();
        Restart();

        var grown = StoredSave().ListMap.ListAllMap;
        Assert.Equal(Enumerable.Range(0, 31), grown.Select(m => m.ID));
        Assert.Equal(new[] { 1, 3, 0 }, grown.Take(3).Select(m => m.Star));
        Assert.DoesNotContain(grown.Skip(29), m => m.IsPast || m.IsDuringPlay);
        Assert.True(JsonUtility.FromJson<StarLevel>(PlayerPrefs.GetString("StarMap0")).LevelComplete);
        Assert.True(JsonUtility.FromJson<StarLevel>(PlayerPrefs.GetString("StarMap1")).PointBattal);
        Assert.False(PlayerPrefs.HasKey("StarMap2") || PlayerPrefs.HasKey("StarMap28"));
        Assert.Equal(1750f, GameManager.gameInfo.ListMap.ListAllMap[30].InComeFirst);
        Assert.Empty(EngineHost.Errors);
    }
}
