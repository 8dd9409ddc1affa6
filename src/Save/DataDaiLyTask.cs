using System;
using System.Collections.Generic;

/// <summary>
/// The day's five tasks and the three bonus claims, stored as JSON under "DataTask".
/// </summary>
[Serializable]
public class DataDaiLyTask
{
    public string TimeStartCheck;
    public int CountTaskComplete;
    public bool isReviceBonus1;
    public bool isReviceBonus2;
    public bool isReviceBonus3;
    public List<TaskActive> ListTaskActive;
}
[Serializable]
public class TaskActive
{
    public int ID;
    public int Index;
    public int Level;
    public int Reward;
    public float TargetValuer;
    public int CurrentValue;
    public TypeTask TypeTask;
    public bool Accomplished;
    public bool Received;
}
