using System;
using System.Collections.Generic;

/// <summary>
/// The player's save, stored as JSON under GameManager.autoSave.
/// </summary>
[Serializable]
public class GameInfo
{
    public float Gold;
    public int Diamond;
    public int CountHealth;
    public int CountMana;
    public int CountShield;
    /// <summary>
    /// ID of the selected hero, counting from 1.
    /// </summary>
    public int IDChapSelect;
    public List<CharaterHave> ListChapHad;
    public ListMap ListMap;
}
[Serializable]
public class CharaterHave
{
    public int ID;
    public int Level;
}
[Serializable]
public class ListMap
{
    public List<SelectMap> ListAllMap;
}
[Serializable]
public class SelectMap
{
    public int ID;
    public bool IsPast;
    public bool IsDuringPlay;
    public int Star;
    public int StarNormal;
    public int StarHard;
    public bool IsInComeFirst;
    public bool IsInComeFirstNormal;
    public bool IsInComeFirstHard;
    public float InComeFirst;
    public float InComeLater;
    public float InComeFirstNormal;
    public float InComeLaterNormal;
    public float InComeFirstHard;
    public float InComeLaterHard;
}
/// <summary>
/// The three quest stars of one map, stored as JSON under "StarMap" plus the map ID.
/// </summary>
[Serializable]
public class StarLevel
{
    public bool LevelComplete;
    public bool HealthPlayer;
    public bool PointBattal;
}
