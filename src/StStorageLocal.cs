using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Saved values on top of PlayerPrefs, each under its raw key, so PlayerPrefs.HasKey and
/// PlayerPrefs.DeleteAll see them too. Classes are stored as JSON, bools as 0 or 1 and times as
/// round-trip ("o") strings.
/// </summary>
public static class StStorageLocal
{
    /// <summary>
    /// What a time that was never saved reads as: long past, so its timer has already run out.
    /// </summary>
    private static readonly DateTime TimeNeverSaved = new DateTime(2005, 11, 20, 12, 1, 10);

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }
    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
    public static int GetIntPlayerPrefs(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
    public static void SetIntPlayerPrefs(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// Without a saved tutorial this is a new one: not complete, at LevelTutorial.None.
    /// </summary>
    public static Tutorial GetCompleteTutorial()
    {
        if (!HasKey("CompleteTutorial"))
        {
            return new Tutorial();
        }
        return JsonUtility.FromJson<Tutorial>(GetString("CompleteTutorial"));
    }
    public static void SetCompleteTutorial(Tutorial value)
    {
        SetString("CompleteTutorial", JsonUtility.ToJson(value));
    }
    /// <summary>
    /// Null when no tasks were saved; GameManager checks HasKey("DataTask") first.
    /// </summary>
    public static DataDaiLyTask GetDataDailyTask()
    {
        if (!HasKey("DataTask"))
        {
            return null;
        }
        return JsonUtility.FromJson<DataDaiLyTask>(GetString("DataTask"));
    }
    public static void SetDataDailyTask(DataDaiLyTask value)
    {
        SetString("DataTask", JsonUtility.ToJson(value));
    }

    /// <summary>
    /// The map being played, counting from 0.
    /// </summary>
    public static int GetValueIDMap()
    {
        return GetIntPlayerPrefs("ValueIDMap");
    }
    public static void SetValueIDMap(int value)
    {
        SetIntPlayerPrefs("ValueIDMap", value);
    }
    public static bool GetReturnListMap()
    {
        return GetIntPlayerPrefs("ReturnListMap") == 1;
    }
    public static void SetReturnListMap(bool value)
    {
        SetIntPlayerPrefs("ReturnListMap", value ? 1 : 0);
    }
    public static bool GetReturnHero()
    {
        return GetIntPlayerPrefs("ReturnHero") == 1;
    }
    public static void SetReturnHero(bool value)
    {
        SetIntPlayerPrefs("ReturnHero", value ? 1 : 0);
    }
    public static bool GetEnableWatchVideoToReborn()
    {
        return GetIntPlayerPrefs("EnableWatchVideoToReborn") == 1;
    }
    public static void SetEnableWatchVideoToReborn(bool value)
    {
        SetIntPlayerPrefs("EnableWatchVideoToReborn", value ? 1 : 0);
    }
    public static void SetPlayed(bool value)
    {
        SetIntPlayerPrefs("Played", value ? 1 : 0);
    }

    public static DateTime GetTimeSpin()
    {
        return GetTime("TimeSpin");
    }
    public static void SetTimeSpin(DateTime value)
    {
        SetTime("TimeSpin", value);
    }
    public static DateTime GetTimeWatchSpin()
    {
        return GetTime("TimeWatchSpin");
    }
    public static void SetTimeWatchSpin(DateTime value)
    {
        SetTime("TimeWatchSpin", value);
    }
    public static DateTime GetTimeDailyBonus()
    {
        return GetTime("TimeDailyBonus");
    }
    public static void SetTimeDailyBonus(DateTime value)
    {
        SetTime("TimeDailyBonus", value);
    }
    public static void SetTimeStartGame(DateTime value)
    {
        SetTime("TimeStartGame", value);
    }

    /// <summary>
    /// The index of the next daily bonus day to claim, 0 to 6.
    /// </summary>
    public static int GetValueDailyBonus()
    {
        return GetIntPlayerPrefs("ValueDailyBonus");
    }
    public static void SetValueDailyBonus(int value)
    {
        SetIntPlayerPrefs("ValueDailyBonus", value);
    }
    public static void SetValuePriceSpine(float value)
    {
        PlayerPrefs.SetFloat("ValuePriceSpine", value);
    }
    public static int GetValueSpinedCount()
    {
        return GetIntPlayerPrefs("ValueSpinedCount");
    }

    private static DateTime GetTime(string key)
    {
        if (!HasKey(key))
        {
            return TimeNeverSaved;
        }
        return DateTime.Parse(GetString(key), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
    }
    private static void SetTime(string key, DateTime value)
    {
        SetString(key, value.ToString("o", CultureInfo.InvariantCulture));
    }
}
