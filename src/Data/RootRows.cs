/*
 * Plain serializable row classes with only public fields and no methods; each class holds one
 * record of a game data table (maps, heroes, monsters, spin slots, daily bonuses, missions, map
 * income, language text and level quests), and other code reads the values.
 */
using System;

/// <summary>
/// One row of a data file under Resources, as SaveGetJsonDataFromLocalStorege parses it. Nullable
/// fields are the columns a row may leave out.
/// </summary>
[Serializable]
public class RootBasicMap
{
    public int? IDMap;
    public int? LevelMonster;
    public int? CountMonster;
    public int? PlaceMonster;
    public int? CountDirection;
    public double? TimeMinWave;
    public double? TimeMaxWave;
    public double? TimeNextWave;
    public int ListIDMonster;
}
[Serializable]
public class RootPlayer
{
    public int? ID;
    public string NameCharacter;
    public int Level;
    public float HealthPoint;
    public float MagicPoint;
    public float? HealthingPercent;
    public float DameOnSeconds;
    public float? TimeStunForDie;
    public float? ManaRegenOnSeconds;
    public float? ManaUsed;
    public float? CoolDownSkill;
    public float DameDurationSkillOnSeconds;
    public float? TimeDurationSkill;
    public float? TimeStunOfSkill;
    public float DameOfSkillAll;
    public float? ManaUsedAll;
    public float? TimeStunOfSkillALL;
    public float? CoolDownSkillAll;
    public float? PriceGold;
    public float PriceGoldUpgradeOnLevel;
    public int? TypeHeroPrice;
    public float? Price;
}
[Serializable]
public class RootMonster
{
    public int? ID;
    public string Name;
    public int Level;
    public float HealthPoint;
    public float AttackDame;
    public float? AttackSpeed;
    public float? MoveSpeed;
    public float? SpeedJump;
    public float? TimeSkipHealing;
    public float? PercentHealing;
    public int? TypeEnemy;
    public float CoinReward;
    public int? CountChild;
    public float? PercentHPJump;
}
[Serializable]
public class RootSpin
{
    public int ID;
    public TypeSpin TypeSpin;
    public string Name;
    public float Percentage;
    public float RewasdCount;
}
[Serializable]
public class RootDailyBonus
{
    public int ID;
    public int IDRewasd;
    public string Name;
    public float RewasdCount;
    public int TypeRewasd;
}
[Serializable]
public class RootMission
{
    /// <summary>
    /// ID, Index, Level, Reward and TargetValuer match TaskActive's fields of the same names and
    /// types.
    /// </summary>
    public int ID;
    public float TargetValuer;
    public int Reward;
    public int Index;
    public int Level;
    /// <summary>
    /// Counts from 1: the TypeTask enum value plus one.
    /// </summary>
    public int TypeTask;
}
[Serializable]
public class RootSelectMap
{
    /// <summary>
    /// The six income columns have the same names and types as the income fields of SelectMap in
    /// the save, one first and one later value for each of the plain, Normal and Hard suffixes.
    /// </summary>
    public int IDMap;
    public float InComeFirst;
    public float InComeLater;
    public float InComeFirstNormal;
    public float InComeLaterNormal;
    public float InComeFirstHard;
    public float InComeLaterHard;
}
[Serializable]
public class RootDataLanguage
{
    /// <summary>
    /// ID is a string key; each row holds that key's text in the English and the Russia columns.
    /// </summary>
    public string ID;
    public string English;
    public string Russia;
}
[Serializable]
public class RootDataQuestLevel
{
    /// <summary>
    /// Taget and Type have the same names as ValueQuestLevel's fields, but here Type is a plain
    /// int, not a TypeQuestLevel.
    /// </summary>
    public int? IDMap;
    public int Taget;
    public int Type;
}
