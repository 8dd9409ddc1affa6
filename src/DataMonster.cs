using System;
using UnityEngine;

/// <summary>
/// Monster template where each array is indexed per level. Monster holds the values for one chosen
/// level.
/// </summary>
[Serializable]
public class DataMonster
{
    public int ID;
    public string Name;
    /// <summary>
    /// The per-level arrays (HealthPoint, AttackDame, CoinReward and the rest) are expected to
    /// match this array in length.
    /// </summary>
    public int[] Level;
    public float[] HealthPoint;
    public float[] MaxHealthPoint;
    public float[] AttackDame;
    public float AttackSpeed;
    public float MoveSpeed;
    public float SpeedJump;
    public float TimeSkipHealing;//Thời gian bỏ qua hồi máu sau khi bị đánh
    public float PercentHealing; //(%)Hồi máu
    public float[] CoinReward;
    public int CountChild;
    public float PercentHPJump;
    public StatusMonster Status;
}
[Serializable]
public class Monster
{
    public int ID;
    public string Name;
    public int Level;
    public float HealthPoint;
    public float MaxHealthPoint;
    public float AttackDame;
    public float AttackSpeed;
    public float MoveSpeed;
    public float SpeedJump;
    public float TimeSkipHealing;//Thời gian bỏ qua hồi máu sau khi bị đánh
    public float PercentHealing; //(%)Hồi máu
    public float CoinReward;
    public int CountChild;
    public float PercentHPJump;
    public StatusMonster Status;
}
