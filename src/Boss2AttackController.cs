/*
 * Serializable settings for a boss attack skill, attached through a component so they can be
 * edited in the Inspector; no logic runs here.
 */
using UnityEngine;

public class Boss2AttackController : MonoBehaviour
{
    public Boss2AttackSkill current;

}
[System.Serializable]
public class Boss2AttackSkill
{
    [Header("Thông số chung")]
    public float TimeWaitNext;
    [Header("Thông số riêng")]
    public float Dame;
    public float HealHead;
    public float MaxHealHead;
    [Header("Thông số cho tụ")]
    public GameObject EFAttack;
    public float TimeTuStart = 1.4f;

}
