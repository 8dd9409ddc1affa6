/*
 * Holds a serializable BossRoot record of boss identity, health and appearance timing for editing
 * in the Inspector.
 */
using UnityEngine;

public class InfoBoss : MonoBehaviour
{
    public BossRoot currentBoss;
}
[System.Serializable]
public class BossRoot
{
    public int ID;
    public string Name;
    public float HealthPoint;
    public float MaxHealthPoint;
    public float TimeDelayAppear;
    public float TimeAppear = 8;
    public float SpeedAppear = 4;
}
