/// <summary>
/// Values are explicit because Unity stores enum fields as their integer value; renumbering or
/// reordering remaps values already set in scenes and prefabs.
/// </summary>
public enum LocationCreateBoss
{
    Left = 0,
    Right = 1,
    All = 2,
}

public enum PlaceMonsster
{
    First = 0,
    Second = 1,
}

/// <summary>
/// True is 0 and False is 1, the reverse of bool, so never convert this enum to or from a bool
/// through its integer value.
/// </summary>
public enum SpineFlip
{
    True = 0,
    False = 1,
}

public enum StatusMonster
{
    Begin = 0,
    Idle = 1,
    Run = 2,
    Attack = 3,
    Roar = 4,
    Stun = 5,
    Death = 6,
    In = 7,
    Out = 8,
    EXP = 9,
}

public enum StatusPlayer
{
    Start = 0,
    EnableAttack = 1,
    Disable = 2,
    Death = 3,
}

public enum TypeHeroPrice
{
    Gold = 0,
    VideoAds = 1,
}

public enum TypeItems
{
    Gold = 0,
    ItemHealth = 1,
    ItemEnergy = 2,
    ItemShield = 3,
}

public enum TypeJoystick
{
    None = 0,
    Touch = 1,
}

public enum TypeMonster
{
    Normal = 0,
    Fast = 1,
    Mother = 2,
    Kamikaze = 3,
    Sooting = 4,
}

public enum TypeQuestLevel
{
    LevelComplete = 0,
    HealthQuest = 1,
    PointQuest = 2,
}

public enum TypeShop
{
    Character = 0,
    Gun = 1,
    Item = 2,
    MoneyReal = 3,
}

public enum TypeSpin
{
    Gold = 0,
    Health = 1,
    Energy = 2,
    Shield = 3,
}

public enum TypeStun
{
    None = 0,
    OutOfBlood = 1,
    Skill = 2,
}

public enum TypeTask
{
    KillMonster = 0,
    KillBoss = 1,
    UseShield = 2,
    UseHealth = 3,
    UseEnergy = 4,
    UseSkill = 5,
}
