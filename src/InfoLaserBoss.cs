/*
 * Holds serializable LaserSkill settings for a boss laser attack: a wait time, damage, head health
 * with its maximum, the laser object and several timing values with defaults, editable in the
 * Inspector.
 */
using UnityEngine;

public class InfoLaserBoss : MonoBehaviour
{
    public LaserSkill current;

}
[System.Serializable]
public class LaserSkill
{
    [Header("Thông số chung")]
    public float TimeWaitNext;
    [Header("Thông số riêng")]
    public float DameLaser;
    public float HealHead;
    public float MaxHealHead;
    [Header("Thông số cho tụ Laser")]
    public GameObject LaserGO;
    public float TimeTuStart = 1.4f;
    public float TimeTuFising = 1.8f;
    public float TimeBigLaser = 1.2f;
    public float TimeLaserEnd = 3;

}
