using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class DailyTaskDrawTests : GameTest
{
    static DataDaiLyTask StoredTasks() => JsonUtility.FromJson<DataDaiLyTask>(PlayerPrefs.GetString("DataTask"));

    static void StoreTasks(DataDaiLyTask tasks) => PlayerPrefs.SetString("DataTask", JsonUtility.ToJson(tasks));

    // Two tasks of level 0, two of level 1, one of level 2, no task twice.
    static void AssertDrawn(DataDaiLyTask tasks)
    {
        Assert.Equal(new[] { 0, 0, 1, 1, 2 }, tasks.ListTaskActive.Select(t => t.Level));
        Assert.Equal(5, tasks.ListTaskActive.Select(t => t.ID).Distinct().Count());
    }

    [Fact]
    public void FirstStartDrawsFiveTasksAndStoresThem()
    {
        Start();
        Play("wait 0.1");
        var tasks = StoredTasks();
        AssertDrawn(tasks);
        Assert.Equal(DateTime.Now.Date, Convert.ToDateTime(tasks.TimeStartCheck).Date);
        // Row 1 of DataTask: KillMonster (TypeTask 1), 20 kills, 200 gold; row 13: UseSkill (6).
        Assert.All(tasks.ListTaskActive.Where(t => t.ID == 1), t => Assert.Equal((TypeTask.KillMonster, 20f, 200), (t.TypeTask, t.TargetValuer, t.Reward)));
        Assert.All(tasks.ListTaskActive.Where(t => t.ID == 13), t => Assert.Equal(TypeTask.UseSkill, t.TypeTask));
        Assert.Equal(JsonUtility.ToJson(tasks), JsonUtility.ToJson(GameManager.DataDaiLyTask));
    }

    // Progress made today is kept on a restart; the first start on a later calendar day draws afresh.
    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void TasksAreKeptTheSameDayAndDrawnAgainOnALaterDay(int daysAgo, bool kept)
    {
        Start();
        var tasks = StoredTasks();
        tasks.TimeStartCheck = DateTime.Now.AddDays(-daysAgo).ToString();
        tasks.CountTaskComplete = 3;
        tasks.isReviceBonus1 = true;
        tasks.ListTaskActive[0].CurrentValue = 7;
        StoreTasks(tasks);
        Restart();
        Play("wait 0.1");

        var now = StoredTasks();
        Assert.Equal(kept, now.CountTaskComplete == 3 && now.isReviceBonus1 && now.ListTaskActive[0].CurrentValue == 7);
        Assert.Equal(DateTime.Now.Date, Convert.ToDateTime(now.TimeStartCheck).Date);
        AssertDrawn(now);
        Assert.Equal(JsonUtility.ToJson(now), JsonUtility.ToJson(GameManager.DataDaiLyTask));
        Assert.Empty(EngineHost.Errors);
    }

    // Both draws (no tasks stored yet, and a later day) never give the same task twice within a level.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void NoTaskIsDrawnTwiceWithinALevel(bool laterDay)
    {
        Start();
        for (int seed = 0; seed < 25; seed++)
        {
            if (laterDay)
            {
                var tasks = StoredTasks();
                tasks.TimeStartCheck = DateTime.Now.AddDays(-1).ToString();
                StoreTasks(tasks);
            }
            else PlayerPrefs.DeleteKey("DataTask");
            UnityEngine.Random.InitState(seed);
            Restart();
            AssertDrawn(StoredTasks());
        }
    }
}
