/*
 * Holds Inspector-editable settings for a boss laser skill, such as its damage, head health, laser
 * prefab and timing values; Boss2LaserController exposes one set as current.
 */
using UnityEngine;

[System.Serializable]
public class Boss2LaserSkill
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
    public float TimeLaserEnd = 3f;

}
public class Boss2LaserController : MonoBehaviour
{
    public Boss2LaserSkill current;
    
}
