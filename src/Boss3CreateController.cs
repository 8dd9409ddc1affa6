using UnityEngine;

/// <summary>
/// Settings of Boss 3's creep wave, edited in the Inspector because the class is serializable.
/// </summary>
[System.Serializable]
public class Boss3CreateSkill
{
    [Header("Thông số chung")]
    public float TimeWaitNext;
    [Header("Thông số riêng")]
    public float HealHead;
    public float MaxHealHead;
    [Header("Thông số cho tụ")]
    public GameObject Creep;
    public int CountCreep;
    public float TimeTuStart = 1.4f;
    /// <summary>
    /// Seconds between two creeps of a wave. Boss3Controller reads it from its own copy of the
    /// skill.
    /// </summary>
    public float TimeBetweenCreeps = 0.5f;
}
public class Boss3CreateController : MonoBehaviour
{
    public Boss3CreateSkill current;

}
