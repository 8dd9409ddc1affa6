/*
 * Serializable map data: an ID and a list of waves, each holding monster level and count, spawn
 * place, direction count, timings and the monster IDs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class BasicMap
{
    public int IdMap;
    public List<BasicWave> ListWave;
}
[Serializable]
public class BasicWave
{
    public bool IsFinish;
    public int LevelMonster;
    public int CountMonster;
    public BasicPlaceMonster PlaceMonster;
    public int CountDirection;
    public float TimeMinWave;
    public float TimeMaxWave;
    public float TimeNextWave;
    public List<int> ListIDMonster;
}
