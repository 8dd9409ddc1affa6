/*
 * Holds Inspector-editable settings for a boss skill that spawns a Creep prefab;
 * Boss2CreateController exposes one such set as current.
 */
using UnityEngine;

[System.Serializable]
public class Boss2CreateSkill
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
}
public class Boss2CreateController : MonoBehaviour
{
    public Boss2CreateSkill current;
    
}
