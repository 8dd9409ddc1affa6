/*
 * Two serializable shapes of the same hero record. DataCharacter keeps the level-dependent stats
 * (level, health, mana, damage per second, skill damage, upgrade price) as arrays. Character holds
 * each of those as one value. The other fields, such as skill costs, cooldowns and stun times, are
 * single values in both.
 */
using UnityEngine;
using System;

[Serializable]
public class DataCharacter
{
    public int ID;
    public string NameCharacter;
    public int[] Level;
    public float[] HealthPoint;
    public float[] MaxHealthPoint;

    public float[] MagicPoint;
    public float[] MaxMagicPoint;

    public float HealthingPercent;

    public float[] DameOnSeconds;
    public float TimeStunForDie;
    public float ManaRegenOnSeconds;

    /// <summary>
    /// Header only groups the fields that follow in the Unity Inspector; it does not change how the
    /// class is serialized.
    /// </summary>
    [Header("Ulty Expands")]
    public float ManaUsed;
    public float CoolDownSkill;
    public float TimeDurationSkill;
    public float[] DameDurationSkillOnSeconds;
    public float TimeStunOfSkill;

    [Header("Ulty all map")]
    public float[] DameOfSkillAll;
    public float ManaUsedAll;
    public float TimeStunOfSkillALL;
    public float CoolDownSkillAll;

    [Header("Price")]
    public float PriceGold;
    public float[] PriceGoldUpgradeOnLevel;

    public TypeHeroPrice TypeHeroPrice;
    public float Price;

    /// <summary>
    /// Hidden in the Inspector but, being public on a serializable class, still serialized with the
    /// rest of the record.
    /// </summary>
    [HideInInspector]
    public StatusPlayer StatusPlayer;
}
[Serializable]
public class Character
{
    public int ID;
    public string NameCharacter;
    public int Level;
    public float HealthPoint;
    public float MaxHealthPoint;

    public float MagicPoint;
    public float MaxMagicPoint;

    public float HealthingPercent;

    public float DameOnSeconds;
    public float TimeStunForDie;
    public float ManaRegenOnSeconds;

    [Header("Ulty Expands")]
    public float ManaUsed;
    public float CoolDownSkill;
    public float TimeDurationSkill;
    public float DameDurationSkillOnSeconds;
    public float TimeStunOfSkill;

    [Header("Ulty all map")]
    public float DameOfSkillAll;
    public float ManaUsedAll;
    public float TimeStunOfSkillALL;
    public float CoolDownSkillAll;

    [Header("Price")]
    public float PriceGold;
    public float PriceGoldUpgradeOnLevel;

    public TypeHeroPrice TypeHeroPrice;
    public float Price;

    /// <summary>
    /// As in DataCharacter, hidden only from the Inspector and still part of the serialized data.
    /// </summary>
    [HideInInspector]
    public StatusPlayer StatusPlayer;
}
