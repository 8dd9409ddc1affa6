/*
 * Loads game configuration tables from JSON text assets in Unity Resources subfolders and turns
 * them into runtime models. Each Load method reads one text asset from a fixed folder and
 * deserializes it with MiniJSON. It then copies every row into a row object, leaving nullable
 * fields null when the row has no value. The Convert methods reshape those row lists: quest rows
 * are grouped by map, map rows become waves, and player or monster rows become per-level arrays.
 * ReturnCharacterLevel and ReturnMonsterLevel then index those arrays by a 1-based level. The
 * intended call order is Load, then Convert, then the Return...Level method, and no state is
 * shared between calls.
 */
using MiniJSON;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds no fields, and every member apart from the empty constructor is static, so calls never
/// depend on an instance or on earlier calls.
/// </summary>
public class SaveGetJsonDataFromLocalStorege
{
    public SaveGetJsonDataFromLocalStorege() { }
    #region Load Json
    /// <summary>
    /// Builds one RootBasicMap per row of Map/&lt;fileName&gt;. A row with no TimeNextWave is kept
    /// with that field null, and ConvertoBasicMap reads that null as "same wave as the row before".
    /// </summary>
    public static List<RootBasicMap> LoadMapJson(string fileName)
    {
        // Resources.Load returns null when no asset exists at that path, and the cast gives null
        // when the asset is not text. Either way, the read of .text on the next lines throws
        // NullReferenceException.
        TextAsset textAsset = Resources.Load("Map/" + fileName) as TextAsset;
        List<RootBasicMap> temp = new List<RootBasicMap>();
        string dataText = textAsset.text;
        // The file holds a bare JSON array, and wrapping it under a key makes a top-level object
        // whose value is read back as a list. For example, [{"IDMap":1},{"IDMap":null}] becomes
        // {"GetAllCustomersResult": [{"IDMap":1},{"IDMap":null}]}. If the file is not an array,
        // obj is null and the foreach throws.
        string newStr = "{\"GetAllCustomersResult\": " + dataText + "}";
        var dict = Json.Deserialize(newStr) as IDictionary;
        var obj = dict["GetAllCustomersResult"] as IList;
        // Each array element must be a JSON object, because an element of any other kind fails the
        // cast to IDictionary and throws.
        foreach (IDictionary row in obj)
        {
            RootBasicMap RBM = new RootBasicMap();
            if (row["IDMap"] == null)
            {
                RBM.IDMap = null;
            }
            else
            {
                // The value passes through ToString and then Parse, so whatever numeric type the
                // parser produced is accepted. Text such as 2.5 in an integer column makes
                // int.Parse throw FormatException.
                RBM.IDMap = int.Parse(row["IDMap"].ToString());
            }
            if (row["LevelMonster"] == null)
            {
                RBM.LevelMonster = null;
            }
            else
            {
                RBM.LevelMonster = int.Parse(row["LevelMonster"].ToString());
            }
            if (row["CountMonster"] == null)
            {
                RBM.CountMonster = null;
            }
            else
            {
                RBM.CountMonster = int.Parse(row["CountMonster"].ToString());
            }
            if (row["PlaceMonster"] == null)
            {
                RBM.PlaceMonster = null;
            }
            else
            {
                RBM.PlaceMonster = int.Parse(row["PlaceMonster"].ToString());
            }
            if (row["CountDirection"] == null)
            {
                RBM.CountDirection = null;
            }
            else
            {
                RBM.CountDirection = int.Parse(row["CountDirection"].ToString());
            }
            if (row["TimeMinWave"] == null)
            {
                RBM.TimeMinWave = null;
            }
            else
            {
                // Wave timings are parsed as double here and narrowed to float later in
                // ConvertoBasicMap.
                RBM.TimeMinWave = double.Parse(row["TimeMinWave"].ToString());
            }
            if (row["TimeMaxWave"] == null)
            {
                RBM.TimeMaxWave = null;
            }
            else
            {
                RBM.TimeMaxWave = double.Parse(row["TimeMaxWave"].ToString());
            }

            if (row["TimeNextWave"] == null)
            {
                RBM.TimeNextWave = null;
            }
            else
            {
                RBM.TimeNextWave = double.Parse(row["TimeNextWave"].ToString());
            }
            // This field has no null check, so a null value throws on ToString. Each row carries
            // exactly one monster ID, and waves gather several IDs by spanning several rows.
            RBM.ListIDMonster = int.Parse(row["ListIDMonster"].ToString());
            temp.Add(RBM);
        }

        return temp;
    }
    /// <summary>
    /// Builds one RootPlayer per row of Player/&lt;fileName&gt;, where each row is one level.
    /// Level, HealthPoint, MagicPoint, DameOnSeconds, DameDurationSkillOnSeconds, DameOfSkillAll
    /// and PriceGoldUpgradeOnLevel have no null check, so every row must supply them. The nullable
    /// fields are read only from the first row by ConverToDataCharacter.
    /// </summary>
    public static List<RootPlayer> LoadPlayerJson(string fileName)
    {
        TextAsset textAsset = Resources.Load("Player/" + fileName) as TextAsset;
        List<RootPlayer> temp = new List<RootPlayer>();
        string dataText = textAsset.text;
        string newStr = "{\"GetAllCustomersResult\": " + dataText + "}";
        var dict = Json.Deserialize(newStr) as IDictionary;
        var obj = dict["GetAllCustomersResult"] as IList;
        foreach (IDictionary row in obj)
        {
            RootPlayer dataPlayer = new RootPlayer();
            if (row["ID"] == null)
            {
                dataPlayer.ID = null;
            }
            else
            {
                dataPlayer.ID = int.Parse(row["ID"].ToString());
            }
            if (row["NameCharacter"] == null)
            {
                dataPlayer.NameCharacter = null;
            }
            else
            {
                // The name is taken through ToString, so a numeric value in this column is kept as
                // its text.
                dataPlayer.NameCharacter = row["NameCharacter"].ToString();
            }
            dataPlayer.Level = int.Parse(row["Level"].ToString());
            dataPlayer.HealthPoint = float.Parse(row["HealthPoint"].ToString());
            dataPlayer.MagicPoint = float.Parse(row["MagicPoint"].ToString());
            if (row["HealthingPercent"] == null)
            {
                dataPlayer.HealthingPercent = null;
            }
            else
            {
                dataPlayer.HealthingPercent = float.Parse(row["HealthingPercent"].ToString());
            }
            dataPlayer.DameOnSeconds = float.Parse(row["DameOnSeconds"].ToString());
            if (row["TimeStunForDie"] == null)
            {
                dataPlayer.TimeStunForDie = null;
            }
            else
            {
                dataPlayer.TimeStunForDie = float.Parse(row["TimeStunForDie"].ToString());
            }
            if (row["ManaRegenOnSeconds"] == null)
            {
                dataPlayer.ManaRegenOnSeconds = null;
            }
            else
            {
                dataPlayer.ManaRegenOnSeconds = float.Parse(row["ManaRegenOnSeconds"].ToString());
            }
            if (row["ManaUsed"] == null)
            {
                dataPlayer.ManaUsed = null;
            }
            else
            {
                dataPlayer.ManaUsed = float.Parse(row["ManaUsed"].ToString());
            }
            if (row["CoolDownSkill"] == null)
            {
                dataPlayer.CoolDownSkill = null;
            }
            else
            {
                dataPlayer.CoolDownSkill = float.Parse(row["CoolDownSkill"].ToString());
            }
            dataPlayer.DameDurationSkillOnSeconds = float.Parse(row["DameDurationSkillOnSeconds"].ToString());
            if (row["TimeDurationSkill"] == null)
            {
                dataPlayer.TimeDurationSkill = null;
            }
            else
            {
                dataPlayer.TimeDurationSkill = float.Parse(row["TimeDurationSkill"].ToString());
            }
            if (row["TimeStunOfSkill"] == null)
            {
                dataPlayer.TimeStunOfSkill = null;
            }
            else
            {
                dataPlayer.TimeStunOfSkill = float.Parse(row["TimeStunOfSkill"].ToString());
            }
            dataPlayer.DameOfSkillAll = float.Parse(row["DameOfSkillAll"].ToString());
            if (row["ManaUsedAll"] == null)
            {
                dataPlayer.ManaUsedAll = null;
            }
            else
            {
                dataPlayer.ManaUsedAll = float.Parse(row["ManaUsedAll"].ToString());
            }
            if (row["TimeStunOfSkillALL"] == null)
            {
                dataPlayer.TimeStunOfSkillALL = null;
            }
            else
            {
                dataPlayer.TimeStunOfSkillALL = float.Parse(row["TimeStunOfSkillALL"].ToString());
            }
            if (row["CoolDownSkillAll"] == null)
            {
                dataPlayer.CoolDownSkillAll = null;
            }
            else
            {
                dataPlayer.CoolDownSkillAll = float.Parse(row["CoolDownSkillAll"].ToString());
            }
            if (row["PriceGold"] == null)
            {
                dataPlayer.PriceGold = null;
            }
            else
            {
                dataPlayer.PriceGold = float.Parse(row["PriceGold"].ToString());
            }
            dataPlayer.PriceGoldUpgradeOnLevel = float.Parse(row["PriceGoldUpgradeOnLevel"].ToString());
            if (row["TypeHeroPrice"] == null)
            {
                dataPlayer.TypeHeroPrice = null;
            }
            else
            {
                dataPlayer.TypeHeroPrice = int.Parse(row["TypeHeroPrice"].ToString());
            }
            if (row["Price"] == null)
            {
                dataPlayer.Price = null;
            }
            else
            {
                dataPlayer.Price = float.Parse(row["Price"].ToString());
            }

            temp.Add(dataPlayer);
        }

        return temp;
    }
    /// <summary>
    /// Builds one RootMonster per row of Monster/&lt;fileName&gt;, with one row per level. Level,
    /// HealthPoint, AttackDame and CoinReward are required on every row because they feed the
    /// per-level arrays. The nullable fields matter only on the first row, which is the only row
    /// ConverToDataMonster reads them from.
    /// </summary>
    public static List<RootMonster> LoadMonsterJson(string fileName)
    {
        TextAsset textAsset = Resources.Load("Monster/" + fileName) as TextAsset;
        List<RootMonster> temp = new List<RootMonster>();
        string dataText = textAsset.text;
        string newStr = "{\"GetAllCustomersResult\": " + dataText + "}";
        var dict = Json.Deserialize(newStr) as IDictionary;
        var obj = dict["GetAllCustomersResult"] as IList;
        foreach (IDictionary row in obj)
        {
            RootMonster dataMonster = new RootMonster();
            if (row["ID"] == null)
            {
                dataMonster.ID = null;
            }
            else
            {
                dataMonster.ID = int.Parse(row["ID"].ToString());
            }
            if (row["Name"] == null)
            {
                dataMonster.Name = null;
            }
            else
            {
                dataMonster.Name = row["Name"].ToString();
            }
            dataMonster.Level = int.Parse(row["Level"].ToString());
            dataMonster.HealthPoint = float.Parse(row["HealthPoint"].ToString());
            dataMonster.AttackDame = float.Parse(row["AttackDame"].ToString());
            if (row["AttackSpeed"] == null)
            {
                dataMonster.AttackSpeed = null;
            }
            else
            {
                dataMonster.AttackSpeed = float.Parse(row["AttackSpeed"].ToString());
            }
            if (row["MoveSpeed"] == null)
            {
                dataMonster.MoveSpeed = null;
            }
            else
            {
                dataMonster.MoveSpeed = float.Parse(row["MoveSpeed"].ToString());
            }
            if (row["SpeedJump"] == null)
            {
                dataMonster.SpeedJump = null;
            }
            else
            {
                dataMonster.SpeedJump = float.Parse(row["SpeedJump"].ToString());
            }
            if (row["TimeSkipHealing"] == null)
            {
                dataMonster.TimeSkipHealing = null;
            }
            else
            {
                dataMonster.TimeSkipHealing = float.Parse(row["TimeSkipHealing"].ToString());
            }
            if (row["PercentHealing"] == null)
            {
                dataMonster.PercentHealing = null;
            }
            else
            {
                dataMonster.PercentHealing = float.Parse(row["PercentHealing"].ToString());
            }
            if (row["TypeEnemy"] == null)
            {
                dataMonster.TypeEnemy = null;
            }
            else
            {
                dataMonster.TypeEnemy = int.Parse(row["TypeEnemy"].ToString());
            }
            dataMonster.CoinReward = float.Parse(row["CoinReward"].ToString());
            if (row["CountChild"] == null)
            {
                dataMonster.CountChild = null;
            }
            else
            {
                dataMonster.CountChild = int.Parse(row["CountChild"].ToString());
            }
            if (row["PercentHPJump"] == null)
            {
                dataMonster.PercentHPJump = null;
            }
            else
            {
                dataMonster.PercentHPJump = float.Parse(row["PercentHPJump"].ToString());
            }

            temp.Add(dataMonster);
        }

        return temp;
    }
    /// <summary>
    /// Every field in a spin row is required, because none is null-checked and a null value throws
    /// on ToString.
    /// </summary>
    public static List<RootSpin> LoadListDataSpin(string fileName)
    {
        TextAsset textAsset = Resources.Load("Spin/" + fileName) as TextAsset;
        List<RootSpin> temp = new List<RootSpin>();
        string dataText = textAsset.text;
        string newStr = "{\"GetAllCustomersResult\": " + dataText + "}";
        var dict = Json.Deserialize(newStr) as IDictionary;
        var obj = dict["GetAllCustomersResult"] as IList;
        foreach (IDictionary row in obj)
        {
            RootSpin dataSpin = new RootSpin();
            dataSpin.ID = int.Parse(row["ID"].ToString());
            // The integer is cast straight to TypeSpin with no range check, so a number outside
            // the enum's named members is stored as it is.
            dataSpin.TypeSpin = (TypeSpin)int.Parse(row["TypeSpin"].ToString());
            dataSpin.Name = row["Name"].ToString();
            dataSpin.Percentage = float.Parse(row["Percentage"].ToString());
            dataSpin.RewasdCount = float.Parse(row["RewasdCount"].ToString());
            temp.Add(dataSpin);
        }
        return temp;
    }

    /// <summary>
    /// Reads DailyBonus/&lt;fileName&gt;, where every column is required on every row.
    /// </summary>
    public static List<RootDailyBonus> LoadListDataDailyBonus(string fileName)
    {
        TextAsset textAsset = Resources.Load("DailyBonus/" + fileName) as TextAsset;
        List<RootDailyBonus> temp = new List<RootDailyBonus>();
        string dataText = textAsset.text;
        string newStr = "{\"GetAllCustomersResult\": " + dataText + "}";
        var dict = Json.Deserialize(newStr) as IDictionary;
        var obj = dict["GetAllCustomersResult"] as IList;
        foreach (IDictionary row in obj)
        {
            RootDailyBonus dataDaily = new RootDailyBonus();
            dataDaily.ID = int.Parse(row["ID"].ToString());
            dataDaily.IDRewasd = int.Parse(row["IDRewasd"].ToString());
            dataDaily.Name = row["Name"].ToString();
            dataDaily.RewasdCount = float.Parse(row["RewasdCount"].ToString());
            dataDaily.TypeRewasd = int.Parse(row["TypeRewasd"].ToString());
            temp.Add(dataDaily);
        }
        return temp;
    }

    /// <summary>
    /// Reads Mission/&lt;fileName&gt;. Each row needs all six columns, and TargetValuer is the only
    /// fractional one.
    /// </summary>
    public static List<RootMission> LoadListDataMission(string fileName)
    {
        TextAsset textAsset = Resources.Load("Mission/" + fileName) as TextAsset;
        List<RootMission> temp = new List<RootMission>();
        string dataText = textAsset.text;
        string newStr = "{\"GetAllCustomersResult\": " + dataText + "}";
        var dict = Json.Deserialize(newStr) as IDictionary;
        var obj = dict["GetAllCustomersResult"] as IList;
        foreach (IDictionary row in obj)
        {
            RootMission dataMission = new RootMission();
            dataMission.ID = int.Parse(row["ID"].ToString());
            dataMission.TargetValuer = float.Parse(row["TargetValuer"].ToString());
            dataMission.Reward = int.Parse(row["Reward"].ToString());
            dataMission.Index = int.Parse(row["Index"].ToString());
            dataMission.Level = int.Parse(row["Level"].ToString());
            dataMission.TypeTask = int.Parse(row["TypeTask"].ToString());
            temp.Add(dataMission);
        }
        return temp;
    }

    /// <summary>
    /// Reads from the RewardMap folder. Each row needs an IDMap and all six income values, one
    /// first/later pair for each of the three column sets.
    /// </summary>
    public static List<RootSelectMap> LoadDataSelectMap(string fileName)
    {
        TextAsset textAsset = Resources.Load("RewardMap/" + fileName) as TextAsset;
        List<RootSelectMap> temp = new List<RootSelectMap>();
        string dataText = textAsset.text;
        string newStr = "{\"GetAllCustomersResult\": " + dataText + "}";
        var dict = Json.Deserialize(newStr) as IDictionary;
        var obj = dict["GetAllCustomersResult"] as IList;
        foreach (IDictionary row in obj)
        {
            RootSelectMap rootsSelect = new RootSelectMap();
            rootsSelect.IDMap = int.Parse(row["IDMap"].ToString());
            rootsSelect.InComeFirst = float.Parse(row["InComeFirst"].ToString());
            rootsSelect.InComeLater = float.Parse(row["InComeLater"].ToString());
            rootsSelect.InComeFirstNormal = float.Parse(row["InComeFirstNormal"].ToString());
            rootsSelect.InComeLaterNormal = float.Parse(row["InComeLaterNormal"].ToString());
            rootsSelect.InComeFirstHard = float.Parse(row["InComeFirstHard"].ToString());
            rootsSelect.InComeLaterHard = float.Parse(row["InComeLaterHard"].ToString());
            temp.Add(rootsSelect);

        }
        return temp;
    }

    /// <summary>
    /// The ID is kept as a string, so keys may be any text. Each row pairs one ID with its English
    /// and Russia strings.
    /// </summary>
    public static List<RootDataLanguage> LoadListDataLanguage(string fileName)
    {
        TextAsset textAsset = Resources.Load("Language/" + fileName) as TextAsset;
        List<RootDataLanguage> temp = new List<RootDataLanguage>();
        string dataText = textAsset.text;
        string newStr = "{\"GetAllCustomersResult\": " + dataText + "}";
        var dict = Json.Deserialize(newStr) as IDictionary;
        var obj = dict["GetAllCustomersResult"] as IList;
        foreach (IDictionary row in obj)
        {
            RootDataLanguage dataLanguage = new RootDataLanguage();
            dataLanguage.ID = row["ID"].ToString();
            dataLanguage.English = row["English"].ToString();
            dataLanguage.Russia = row["Russia"].ToString();
            temp.Add(dataLanguage);
        }
        return temp;
    }

    /// <summary>
    /// IDMap is nullable here because a row without it continues the group opened by the last row
    /// that had one; ConverToQuestLevel does that grouping. Taget and Type are required on every
    /// row.
    /// </summary>
    public static List<RootDataQuestLevel> LoadDataQuestLevel(string fileName)
    {
        TextAsset textAsset = Resources.Load("QuestLevel/" + fileName) as TextAsset;
        List<RootDataQuestLevel> temp = new List<RootDataQuestLevel>();
        string dataText = textAsset.text;
        string newStr = "{\"GetAllCustomersResult\": " + dataText + "}";
        var dict = Json.Deserialize(newStr) as IDictionary;
        var obj = dict["GetAllCustomersResult"] as IList;
        foreach (IDictionary row in obj)
        {
            RootDataQuestLevel RDQ = new RootDataQuestLevel();
            if (row["IDMap"] == null)
            {
                RDQ.IDMap = null;
            }
            else
            {
                RDQ.IDMap = int.Parse(row["IDMap"].ToString());
            }
            RDQ.Taget = int.Parse(row["Taget"].ToString());
            RDQ.Type = int.Parse(row["Type"].ToString());
            temp.Add(RDQ);
        }
        return temp;
    }
    #endregion
    #region Convert Json to Data
    /// <summary>
    /// Groups quest rows in file order. For example, rows (IDMap 1, a), (null, b), (IDMap 2, c)
    /// give two entries: map 1 with [a, b] and map 2 with [c]. A repeated IDMap value opens a
    /// second group rather than merging with the first, and an empty input returns an empty list.
    /// </summary>
    public static List<DataQuestLevel> ConverToQuestLevel(List<RootDataQuestLevel> temp)
    {
        List<DataQuestLevel> returnData = new List<DataQuestLevel>();
        int iCur = 0;
        for (int i = 0; i < temp.Count; i++)
        {
            if (temp[i].IDMap!=null)
            {
                DataQuestLevel DQL = new DataQuestLevel();
                DQL.IDMap = temp[i].IDMap.Value;
                DQL.ListQuestLevel = new List<ValueQuestLevel>();
                ValueQuestLevel vql = new ValueQuestLevel();
                vql.Taget = temp[i].Taget;
                // Type is cast to TypeQuestLevel with no range check.
                vql.Type = (TypeQuestLevel)temp[i].Type;
                DQL.ListQuestLevel.Add(vql);
                // Records the list slot of this new group so that following rows without IDMap can
                // attach to it, whatever the IDMap values.
                iCur = returnData.Count;
                returnData.Add(DQL);
            }
            else
            {
                ValueQuestLevel vql = new ValueQuestLevel();
                vql.Taget = temp[i].Taget;
                vql.Type = (TypeQuestLevel)temp[i].Type;
                // Continuation rows attach to the group opened by the last row that had an IDMap.
                // A file whose first row has no IDMap throws, because returnData is still empty.
                returnData[iCur].ListQuestLevel.Add(vql);
            }
            
        }

        return returnData;
    }

    /// <summary>
    /// Turns the rows of one map into waves. A row with TimeNextWave opens a wave, and a row
    /// without it adds its monster ID to the current wave. For example, rows [T, null, null, T,
    /// null] give two waves holding 3 and 2 monster IDs. The last wave is then flagged as finished.
    /// </summary>
    public static BasicMap ConvertoBasicMap(List<RootBasicMap> temp)
    {
        BasicMap basic = new BasicMap();
        // The map ID comes from the first row only. An empty list throws
        // ArgumentOutOfRangeException here, and a first row with a null IDMap throws
        // InvalidOperationException.
        basic.IdMap = temp[0].IDMap.Value;
        basic.ListWave = new List<BasicWave>();
        // Starting at -1 means the first wave-opening row moves it to 0. If the first row has no
        // TimeNextWave, the continuation branch indexes -1 and throws.
        int iCur = -1;
        for (int i = 0; i < temp.Count; i++)
        {
            if (temp[i].TimeNextWave != null)
            {
                BasicWave bw = new BasicWave();
                // A wave-opening row must have every wave field, since .Value on a null nullable
                // throws InvalidOperationException.
                bw.LevelMonster = temp[i].LevelMonster.Value;
                bw.CountMonster = temp[i].CountMonster.Value;
                bw.PlaceMonster = (BasicPlaceMonster)temp[i].PlaceMonster.Value;
                bw.CountDirection = temp[i].CountDirection.Value;
                bw.TimeMinWave = (float)temp[i].TimeMinWave.Value;
                bw.TimeMaxWave = (float)temp[i].TimeMaxWave.Value;
                bw.TimeNextWave = (float)temp[i].TimeNextWave.Value;
                bw.ListIDMonster = new List<int>();
                // The opening row's own monster ID is the first entry of the wave's list.
                bw.ListIDMonster.Add(temp[i].ListIDMonster);
                basic.ListWave.Add(bw);
                iCur++;
            }
            else
            {
                // The ID is appended to the most recently opened wave, which is always the last
                // one in ListWave.
                basic.ListWave[iCur].ListIDMonster.Add(temp[i].ListIDMonster);
            }
        }
        basic = returrnFinishBasic(basic);
        return basic;
    }
    /// <summary>
    /// Flags the last wave as finished by changing the passed object in place and returning the
    /// same reference. It needs at least one wave, which ConvertoBasicMap guarantees whenever it
    /// gets this far.
    /// </summary>
    private static BasicMap returrnFinishBasic(BasicMap temp) {
        temp.ListWave[temp.ListWave.Count - 1].IsFinish = true;
        return temp;
    }
    /// <summary>
    /// Folds per-level player rows into one DataCharacter. Values that do not change with level
    /// come from the first row, while the level-dependent stats become arrays with one slot per
    /// row, in row order.
    /// </summary>
    public static DataCharacter ConverToDataCharacter(List<RootPlayer> temp)
    {
        DataCharacter returnData = new DataCharacter();
        // Every nullable field of the first row must be present, because .Value on a null throws
        // InvalidOperationException. An empty list throws on temp[0].
        returnData.ID = temp[0].ID.Value;
        returnData.NameCharacter = temp[0].NameCharacter;
        returnData.HealthingPercent = temp[0].HealthingPercent.Value;
        returnData.TimeStunForDie = temp[0].TimeStunForDie.Value;
        returnData.ManaRegenOnSeconds = temp[0].ManaRegenOnSeconds.Value;
        returnData.ManaUsed = temp[0].ManaUsed.Value;
        returnData.CoolDownSkill = temp[0].CoolDownSkill.Value;
        returnData.TimeDurationSkill = temp[0].TimeDurationSkill.Value;
        returnData.TimeStunOfSkill = temp[0].TimeStunOfSkill.Value;
        returnData.ManaUsedAll = temp[0].ManaUsedAll.Value;
        returnData.TimeStunOfSkillALL = temp[0].TimeStunOfSkillALL.Value;
        returnData.CoolDownSkillAll = temp[0].CoolDownSkillAll.Value;
        returnData.PriceGold = temp[0].PriceGold.Value;
        // The integer is cast to TypeHeroPrice with no range check.
        returnData.TypeHeroPrice = (TypeHeroPrice)temp[0].TypeHeroPrice.Value;
        returnData.Price = temp[0].Price.Value;
        returnData.StatusPlayer = StatusPlayer.Start;
        // Each array has one slot per row, and slot i holds row i. ReturnCharacterLevel relies on
        // row order matching level order.
        returnData.Level = new int[temp.Count];
        returnData.HealthPoint = new float[temp.Count];
        returnData.MaxHealthPoint = new float[temp.Count];
        returnData.MagicPoint = new float[temp.Count];
        returnData.MaxMagicPoint = new float[temp.Count];
        returnData.DameOnSeconds = new float[temp.Count];
        returnData.DameDurationSkillOnSeconds = new float[temp.Count];
        returnData.DameOfSkillAll = new float[temp.Count];
        returnData.PriceGoldUpgradeOnLevel = new float[temp.Count];
        for (int i = 0; i < temp.Count; i++)
        {
            returnData.Level[i] = temp[i].Level;
            returnData.HealthPoint[i] = temp[i].HealthPoint;
            // The maximum starts equal to the row's HealthPoint, so current and maximum are the
            // same until something changes the current value; the same holds for MagicPoint on the
            // following lines.
            returnData.MaxHealthPoint[i] = temp[i].HealthPoint;
            returnData.MagicPoint[i] = temp[i].MagicPoint;
            returnData.MaxMagicPoint[i] = temp[i].MagicPoint;
            returnData.DameOnSeconds[i] = temp[i].DameOnSeconds;
            returnData.DameDurationSkillOnSeconds[i] = temp[i].DameDurationSkillOnSeconds;
            returnData.DameOfSkillAll[i] = temp[i].DameOfSkillAll;
            returnData.PriceGoldUpgradeOnLevel[i] = temp[i].PriceGoldUpgradeOnLevel;
        }
        return returnData;
    }
    /// <summary>
    /// Builds a Character for one level by copying the shared values and picking slot level-1 from
    /// each per-level array. The lookup is by position, not by the stored Level value. For example,
    /// with 3 rows, level 3 reads index 2, while level 0 or level 4 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static Character ReturnCharacterLevel(DataCharacter temp, int level)
    {
        return new Character
        {
            ID = temp.ID,
            NameCharacter = temp.NameCharacter,
            HealthingPercent = temp.HealthingPercent,
            TimeStunForDie = temp.TimeStunForDie,
            ManaRegenOnSeconds = temp.ManaRegenOnSeconds,
            ManaUsed = temp.ManaUsed,
            CoolDownSkill = temp.CoolDownSkill,
            TimeDurationSkill = temp.TimeDurationSkill,
            TimeStunOfSkill = temp.TimeStunOfSkill,
            ManaUsedAll = temp.ManaUsedAll,
            TimeStunOfSkillALL = temp.TimeStunOfSkillALL,
            CoolDownSkillAll = temp.CoolDownSkillAll,
            PriceGold = temp.PriceGold,
            TypeHeroPrice = temp.TypeHeroPrice,
            Price = temp.Price,
            StatusPlayer = temp.StatusPlayer,

            Level = temp.Level[level - 1],
            HealthPoint = temp.HealthPoint[level - 1],
            MaxHealthPoint = temp.MaxHealthPoint[level - 1],
            MagicPoint = temp.MagicPoint[level - 1],
            MaxMagicPoint = temp.MaxMagicPoint[level - 1],
            DameOnSeconds = temp.DameOnSeconds[level - 1],
            DameDurationSkillOnSeconds = temp.DameDurationSkillOnSeconds[level - 1],
            DameOfSkillAll = temp.DameOfSkillAll[level - 1],
            PriceGoldUpgradeOnLevel = temp.PriceGoldUpgradeOnLevel[level - 1]

        };
    }

    /// <summary>
    /// Folds per-level monster rows into one DataMonster. Fixed values come from the first row, and
    /// Level, HealthPoint, AttackDame and CoinReward become arrays indexed by row position. The
    /// first row's nullable fields must all be present, because .Value on a null throws.
    /// </summary>
    public static DataMonster ConverToDataMonster(List<RootMonster> temp)
    {
        DataMonster returnData = new DataMonster();
        returnData.ID = temp[0].ID.Value;
        returnData.Name = temp[0].Name;
        returnData.AttackSpeed = temp[0].AttackSpeed.Value;
        returnData.MoveSpeed = temp[0].MoveSpeed.Value;
        returnData.SpeedJump = temp[0].SpeedJump.Value;
        returnData.TimeSkipHealing = temp[0].TimeSkipHealing.Value;
        returnData.PercentHealing = temp[0].PercentHealing.Value;
        returnData.CountChild = temp[0].CountChild.Value;
        returnData.PercentHPJump = temp[0].PercentHPJump.Value;
        returnData.Level = new int[temp.Count];
        returnData.HealthPoint = new float[temp.Count];
        returnData.MaxHealthPoint = new float[temp.Count];
        returnData.AttackDame = new float[temp.Count];
        returnData.CoinReward = new float[temp.Count];
        for (int i = 0; i < temp.Count; i++)
        {
            returnData.Level[i] = temp[i].Level;
            returnData.HealthPoint[i] = temp[i].HealthPoint;
            // The maximum health starts as a copy of the same row value as HealthPoint.
            returnData.MaxHealthPoint[i] = temp[i].HealthPoint;
            returnData.AttackDame[i] = temp[i].AttackDame;
            returnData.CoinReward[i] = temp[i].CoinReward;
        }
        return returnData;
    }
    /// <summary>
    /// Returns a Monster for a 1-based level, reading slot level-1 of each per-level array and
    /// copying the shared values unchanged. A level outside 1 to the row count throws
    /// IndexOutOfRangeException. The new monster always starts in StatusMonster.Idle.
    /// </summary>
    public static Monster ReturnMonsterLevel(DataMonster temp, int level)
    {
        return new Monster
        {
            ID = temp.ID,
            Name = temp.Name,
            Level = temp.Level[level - 1],
            HealthPoint = temp.HealthPoint[level - 1],
            MaxHealthPoint = temp.MaxHealthPoint[level - 1],
            AttackDame = temp.AttackDame[level - 1],
            AttackSpeed = temp.AttackSpeed,
            MoveSpeed = temp.MoveSpeed,
            SpeedJump = temp.SpeedJump,
            TimeSkipHealing = temp.TimeSkipHealing,
            PercentHealing = temp.PercentHealing,
            CoinReward = temp.CoinReward[level - 1],
            CountChild = temp.CountChild,
            PercentHPJump = temp.PercentHPJump,
            Status = StatusMonster.Idle
        };
    }
    #endregion
}
