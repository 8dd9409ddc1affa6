/*
 * A persistent singleton that, on Awake, fixes frame rate and resolution, then prepares and loads
 * the player's save into static fields other code reads. CreateDataFirst must run before LoadData.
 * It either seeds a new save under the Autosave key or grows an old save's map list to CountMap,
 * and LoadData then reads that string back. LoadData fills gameInfo (with reward values merged in
 * from RewardMap), the character records, the tutorial state, the daily tasks and the quest
 * levels. SaveData writes gameInfo and the daily tasks back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    #region Define Variable
    /// <summary>
    /// Set by _MakeSingleton to the first GameManager to wake; any later copy is destroyed.
    /// </summary>
    public static GameManager instance;
    /// <summary>
    /// The loaded save, read from the Autosave JSON by LoadData and written back by SaveData.
    /// </summary>
    public static GameInfo gameInfo;
    /// <summary>
    /// Today's daily tasks; loadDataDailyTask replaces them once their stored start date is before
    /// today.
    /// </summary>
    public static DataDaiLyTask DataDaiLyTask;
    public static List<DataQuestLevel> lstDataQuestLevel;
    /// <summary>
    /// Storage key under which the whole GameInfo is kept as JSON.
    /// </summary>
    public static string autoSave = "Autosave";
    public static int MaxLevelPlayer = 16;
    public static List<DataCharacter> ListDataCharacter;
    /// <summary>
    /// Number of maps the save should hold. A new save gets this many entries, and an older save
    /// with fewer is grown to it. With 0, a new save still gets map 0.
    /// </summary>
    public int CountMap = 0;
    /// <summary>
    /// How many character records LoadData reads, as Player1 to PlayerN.
    /// </summary>
    public int CountChar = 0;
    public int BossAppearinLevel = 10;
    [HideInInspector]
    public Tutorial currentTut = new Tutorial();
    #endregion
    void Awake()
    {
        Application.targetFrameRate = 60;
        // Keeps the screen's aspect ratio but fixes the height at 720: a 1920x1080 screen gives t
        // = 1.777…, so 1280x720 full screen.
        float t = (float)Screen.width / (float)Screen.height;
        Screen.SetResolution((int)(720 * t), 720, true);
        // The camera is held at 16:9 whatever the screen's shape.
        Camera.main.aspect = 16.0f / 9.0f;
        // Order matters: LoadData reads the Autosave string that CreateDataFirst may have just
        // written.
        _MakeSingleton();
        CreateDataFirst();
        LoadData();

        StStorageLocal.SetPlayed(false);
    }

    #region Function
    private void _MakeSingleton()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            // Keeps this object and its data alive across scene loads.
            DontDestroyOnLoad(gameObject);
        }
    }
    /// <summary>
    /// With no save, builds a fresh GameInfo: starting diamonds and gold, character 1 at level 1,
    /// and CountMap maps, of which only map 0 is in play. With a save, only grows its map list. On
    /// the first run it leaves gameInfo unset; LoadData sets it.
    /// </summary>
    private void CreateDataFirst()
    {
        if (!StStorageLocal.HasKey(GameManager.autoSave))
        {
            GameInfo temp = new GameInfo();
            temp.ListChapHad = new List<CharaterHave>();
            CharaterHave charaHave = new CharaterHave();
            charaHave.ID = 1;
            charaHave.Level = 1;
            temp.ListChapHad.Add(charaHave);
            temp.Diamond = 1000;
            temp.Gold = 2150;
            temp.CountHealth = 0;
            temp.CountMana = 0;
            temp.CountShield = 0;
            temp.IDChapSelect = 1;
            temp.ListMap = new ListMap();
            temp.ListMap.ListAllMap = new List<SelectMap>();
            SelectMap chap1 = new SelectMap();
            chap1.ID = 0;
            chap1.IsPast = false;
            chap1.IsDuringPlay = true;
            chap1.Star = 0;
            chap1.StarNormal = 0;
            chap1.StarHard = 0;
            chap1.IsInComeFirst = false;
            chap1.IsInComeFirstNormal = false;
            chap1.IsInComeFirstHard = false;
            temp.ListMap.ListAllMap.Add(chap1);
            // Maps 1 to CountMap - 1 start neither past nor in play.
            for (int i = 1; i < CountMap; i++)
            {
                SelectMap map = new SelectMap();
                map.ID = i;
                map.IsPast = false;
                map.IsDuringPlay = false;
                map.Star = 0;
                map.StarNormal = 0;
                map.StarHard = 0;
                map.IsInComeFirst = false;
                map.IsInComeFirstNormal = false;
                map.IsInComeFirstHard = false;
                temp.ListMap.ListAllMap.Add(map);
            }
            StStorageLocal.SetString(autoSave, JsonUtility.ToJson(temp));
            // The tutorial starts at LevelTutorial.None and not complete.
            StStorageLocal.SetCompleteTutorial(new Tutorial() { currentLevelTutorial = LevelTutorial.None, isCompleteLevel = false});
            // The same fixed past date is stored for both spin times, so both lie well before the
            // first launch.
            DateTime pastTime = new DateTime(2005, 11, 20, 12, 1, 10);
            StStorageLocal.SetTimeSpin(pastTime);
            StStorageLocal.SetTimeWatchSpin(pastTime);
            // Records the moment of the first launch.
            StStorageLocal.SetTimeStartGame(System.DateTime.Now);
            
        }
        else
        {
            gameInfo = new GameInfo();
            // Read here only to compare its map count with CountMap; LoadData reads the save again
            // afterwards.
            gameInfo = JsonUtility.FromJson<GameInfo>(StStorageLocal.GetString(autoSave));
            
            // This runs only when the save has fewer maps than CountMap. Every map already passed
            // that has no StarMap entry yet (a save from before the quest stars) gets one with the
            // level complete, and one star, before the new maps are added.
            if (CountMap > gameInfo.ListMap.ListAllMap.Count)
            {
                // Example: a save with 5 maps, maps 0 to 2 past, and CountMap 8. Maps 0 to 2 get
                // StarMap0 to StarMap2 (if absent) and Star 1. Then maps 5, 6 and 7 are appended.
                for (int i = 0; i < gameInfo.ListMap.ListAllMap.Count; i++)
                {
                    if (!gameInfo.ListMap.ListAllMap[i].IsPast || StStorageLocal.HasKey("StarMap" + i))
                        continue;
                    StarLevel temp = new StarLevel();
                    temp.LevelComplete = true;
                    temp.HealthPlayer = false;
                    temp.PointBattal = false;
                    StStorageLocal.SetString("StarMap" + i, JsonUtility.ToJson(temp));
                    if (gameInfo.ListMap.ListAllMap[i].IsPast)
                        gameInfo.ListMap.ListAllMap[i].Star = 1;
                }
                for (int i = gameInfo.ListMap.ListAllMap.Count; i < CountMap; i++)
                {
                    SelectMap map = new SelectMap();
                    map.ID = i;
                    map.IsPast = false;
                    map.IsDuringPlay = false;
                    map.Star = 0;
                    map.StarNormal = 0;
                    map.StarHard = 0;
                    map.IsInComeFirst = false;
                    map.IsInComeFirstNormal = false;
                    map.IsInComeFirstHard = false;
                    gameInfo.ListMap.ListAllMap.Add(map);
                }
            }
            // Writes the possibly grown list back so that LoadData reads it again. Only the map
            // data: the daily tasks are not loaded yet, and the stored ones stay as they are.
            StStorageLocal.SetString(autoSave, JsonUtility.ToJson(gameInfo));
        }
    }
    
    /// <summary>
    /// Rebuilds all static data from storage. Reward values from RewardMap are matched to maps by
    /// index, so that list needs at least as many entries as the save has maps.
    /// </summary>
    public void LoadData()
    {
        gameInfo = new GameInfo();
        gameInfo = JsonUtility.FromJson<GameInfo>(StStorageLocal.GetString(autoSave));
        List<RootSelectMap> rootTemp = new List<RootSelectMap>();
        rootTemp = SaveGetJsonDataFromLocalStorege.LoadDataSelectMap("RewardMap");
        for (int i = 0; i < gameInfo.ListMap.ListAllMap.Count; i++)
        {
            // The six InCome fields are taken from RewardMap, not from the save, so changes to
            // that data reach existing saves on the next load.
            gameInfo.ListMap.ListAllMap[i].InComeFirst = rootTemp[i].InComeFirst;
            gameInfo.ListMap.ListAllMap[i].InComeLater = rootTemp[i].InComeLater;
            gameInfo.ListMap.ListAllMap[i].InComeFirstNormal = rootTemp[i].InComeFirstNormal;
            gameInfo.ListMap.ListAllMap[i].InComeLaterNormal = rootTemp[i].InComeLaterNormal;
            gameInfo.ListMap.ListAllMap[i].InComeFirstHard = rootTemp[i].InComeFirstHard;
            gameInfo.ListMap.ListAllMap[i].InComeLaterHard = rootTemp[i].InComeLaterHard;


        }
        ListDataCharacter = new List<DataCharacter>();
        for (int i = 0; i < CountChar; i++)
        {

            // Keys are 1-based: i = 0 loads Player1.
            ListDataCharacter.Add(SaveGetJsonDataFromLocalStorege.ConverToDataCharacter(SaveGetJsonDataFromLocalStorege.LoadPlayerJson("Player" + (i + 1))));
        }
        currentTut = new Tutorial();
        currentTut = StStorageLocal.GetCompleteTutorial();
        // The result is either the stored tasks or a newly rolled set.
        DataDaiLyTask = loadDataDailyTask();
        lstDataQuestLevel = new List<DataQuestLevel>();
        lstDataQuestLevel = SaveGetJsonDataFromLocalStorege.ConverToQuestLevel(SaveGetJsonDataFromLocalStorege.LoadDataQuestLevel("Quest"));
    }
    /// <summary>
    /// Returns the stored tasks if they were started today. With no stored tasks, or a start date
    /// before today, it rolls a new set, saves it and returns it. A roll takes five missions from
    /// the DataTask list: two different ones of Level 0, two different ones of Level 1, and one of
    /// Level 2. The pool must hold at least two missions at each of levels 0 and 1 and one at level
    /// 2, or the index lookup throws.
    /// </summary>
    private DataDaiLyTask loadDataDailyTask()
    {
        DataDaiLyTask = new DataDaiLyTask();
        if (!StStorageLocal.HasKey("DataTask"))
        {
            DataDaiLyTask temp = new DataDaiLyTask();
            // Stored under the invariant culture, and read back the same way below.
            temp.TimeStartCheck = System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
            temp.CountTaskComplete = 0;
            temp.isReviceBonus1 = false;
            temp.isReviceBonus2 = false;
            temp.isReviceBonus3 = false;
            temp.ListTaskActive = new List<TaskActive>();
            List<RootMission> rootMissionT = new List<RootMission>();
            List<RootMission> rootmission = SaveGetJsonDataFromLocalStorege.LoadListDataMission("DataTask");
            List<RootMission> RootMissionTemp = rootmission.Where(s => s.Level == 0).ToList();
            // Integer Random.Range excludes its upper bound, so the index is inside the list.
            // Removing the first pick keeps the second one different.
            int indextemp = UnityEngine.Random.Range(0, RootMissionTemp.Count);
            rootMissionT.Add(RootMissionTemp[indextemp]);
            RootMissionTemp.RemoveAt(indextemp);
            indextemp = UnityEngine.Random.Range(0, RootMissionTemp.Count);
            rootMissionT.Add(RootMissionTemp[indextemp]);

            RootMissionTemp = rootmission.Where(s => s.Level == 1).ToList();
            indextemp = UnityEngine.Random.Range(0, RootMissionTemp.Count);
            rootMissionT.Add(RootMissionTemp[indextemp]);
            RootMissionTemp.RemoveAt(indextemp);
            indextemp = UnityEngine.Random.Range(0, RootMissionTemp.Count);
            rootMissionT.Add(RootMissionTemp[indextemp]);
            RootMissionTemp = rootmission.Where(s => s.Level == 2).ToList();
            indextemp = UnityEngine.Random.Range(0, RootMissionTemp.Count);
            rootMissionT.Add(RootMissionTemp[indextemp]);

            for (int i = 0; i < rootMissionT.Count; i++)
            {
                TaskActive tempTask = new TaskActive();
                tempTask.ID = rootMissionT[i].ID;
                tempTask.Index = rootMissionT[i].Index;
                tempTask.Level = rootMissionT[i].Level;
                tempTask.Reward = rootMissionT[i].Reward;
                tempTask.TargetValuer = rootMissionT[i].TargetValuer;
                // The mission data counts task types from 1 while the enum starts at 0, so a
                // stored 1 becomes the enum's first value.
                tempTask.TypeTask = (TypeTask)(rootMissionT[i].TypeTask - 1);
                temp.ListTaskActive.Add(tempTask);
            }
            StStorageLocal.SetDataDailyTask(temp);
            return temp;
        }
        else
        {

            DataDaiLyTask = StStorageLocal.GetDataDailyTask();
            // TimeStartCheck is written and read under the invariant culture, so a change of the
            // device's locale between launches reads the same date.
            DateTime timestart = Convert.ToDateTime(DataDaiLyTask.TimeStartCheck, System.Globalization.CultureInfo.InvariantCulture);
            DateTime timeNow = System.DateTime.Now;
            
            // Compares calendar days only. Tasks started at 23:59 are replaced just after
            // midnight, while any later time on the same day keeps them.
            if (timestart.Date < timeNow.Date)
            {
            DataDaiLyTask = new DataDaiLyTask();
                DataDaiLyTask temp = new DataDaiLyTask();
                temp.TimeStartCheck = System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
                temp.CountTaskComplete = 0;
                temp.isReviceBonus1 = false;
                temp.isReviceBonus2 = false;
                temp.isReviceBonus3 = false;
                temp.ListTaskActive = new List<TaskActive>();
                List<RootMission> rootMissionT = new List<RootMission>();
                List<RootMission> rootmission = SaveGetJsonDataFromLocalStorege.LoadListDataMission("DataTask");
                List<RootMission> RootMissionTemp = rootmission.Where(s => s.Level == 0).ToList();
                int indextemp = UnityEngine.Random.Range(0, RootMissionTemp.Count);
                rootMissionT.Add(RootMissionTemp[indextemp]);
                RootMissionTemp.RemoveAt(indextemp);
                indextemp = UnityEngine.Random.Range(0, RootMissionTemp.Count);
                rootMissionT.Add(RootMissionTemp[indextemp]);

                RootMissionTemp = rootmission.Where(s => s.Level == 1).ToList();
                indextemp = UnityEngine.Random.Range(0, RootMissionTemp.Count);
                rootMissionT.Add(RootMissionTemp[indextemp]);
                RootMissionTemp.RemoveAt(indextemp);
                indextemp = UnityEngine.Random.Range(0, RootMissionTemp.Count);
                rootMissionT.Add(RootMissionTemp[indextemp]);
                RootMissionTemp = rootmission.Where(s => s.Level == 2).ToList();
                indextemp = UnityEngine.Random.Range(0, RootMissionTemp.Count);
                rootMissionT.Add(RootMissionTemp[indextemp]);

                for (int i = 0; i < rootMissionT.Count; i++)
                {
                    TaskActive tempTask = new TaskActive();
                    tempTask.ID = rootMissionT[i].ID;
                    tempTask.Index = rootMissionT[i].Index;
                    tempTask.Level = rootMissionT[i].Level;
                    tempTask.Reward = rootMissionT[i].Reward;
                    tempTask.TargetValuer = rootMissionT[i].TargetValuer;
                    tempTask.TypeTask = (TypeTask)(rootMissionT[i].TypeTask - 1);
                    temp.ListTaskActive.Add(tempTask);
                }
                StStorageLocal.SetDataDailyTask(temp);
                return temp;
            }
            // Same day: the stored tasks are kept with their progress.
            return DataDaiLyTask;
        }
    }

    /// <summary>
    /// Static, so any code can save without going through the instance. It writes both the save and
    /// the daily tasks.
    /// </summary>
    public static void SaveData()
    {
        StStorageLocal.SetString(autoSave, JsonUtility.ToJson(gameInfo));
        StStorageLocal.SetDataDailyTask(DataDaiLyTask);
    }

    #endregion
}
