using System;
using System.Collections.Generic;

/// <summary>
/// The quests of one map; IDMap counts from 1.
/// </summary>
[Serializable]
public class DataQuestLevel
{
    public int IDMap;
    public List<ValueQuestLevel> ListQuestLevel;
}
[Serializable]
public class ValueQuestLevel
{
    public int Taget;
    public TypeQuestLevel Type;
}
