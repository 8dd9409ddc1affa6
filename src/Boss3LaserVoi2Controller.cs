using UnityEngine;

/// <summary>
/// Settings of the laser of Boss 3's turret 2 (child 2 of BossGO).
/// </summary>
[System.Serializable]
public class Boss3LaserSkillVoi2
{
    [Header("Thông số chung")]
    public float TimeWaitNext;
    [Header("Thông số riêng")]
    public float DameLaser;
    /// <summary>
    /// Head health of this part during the charge; Boss3Controller copies the skill before each
    /// turn, so hits lower the copy and this value stays for the next pick.
    /// </summary>
    public float HealHead;
    public float MaxHealHead;
    /// <summary>
    /// Phase durations in seconds: charge, focus, big beam and fade.
    /// </summary>
    [Header("Thông số cho tụ Laser")]
    public float TimeTuStart = 1.4f;
    public float TimeTuFising = 1.8f;
    public float TimeBigLaser = 1.2f;
    public float TimeLaserEnd = 3f;
}
public class Boss3LaserVoi2Controller : MonoBehaviour
{
    public Boss3LaserSkillVoi2 current;

}
