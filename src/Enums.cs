/// <summary>
/// Game-wide enums for monster placement, direction, status and kind; boss phases; player events
/// and status; tutorial steps; shop, item, spin and price kinds; and quest and task types. None is
/// marked as flags, so each value stands for one case and values should not be combined. Every enum
/// starts at 0, so an unassigned field of any of these types holds its first member, for example
/// Fly for BasicPlaceMonster or Start for StatusPlayer.
/// </summary>
public enum BasicPlaceMonster
{
    Fly = 0,
    OnGround = 1,
    AllPlace = 2,
}

public enum BossAction
{
    ShowTaget = 0,
    DameToBoss = 1,
    PlayerDie = 2,
}

public enum ChoosedLanguage
{
    English = 0,
    Russian = 1,
}

public enum DirectionMonter
{
    TopLeft = 0,
    TopCenter = 1,
    TopRight = 2,
    Left = 3,
    Right = 4,
    BotLeft = 5,
    BotRight = 6,
}

public enum EventIDPlayer
{
    OnPlayerIdle = 0,
    OnPlayerShootUp = 1,
    OnPlayerShootDown = 2,
    OnPlayerHit = 3,
    OnPlayerUseUlty = 4,
    OnPlayerDead = 5,
    OnPlayerAppear = 6,
    OnAddEnergyforPlayer = 7,
    OnrecoverHP = 8,
    OnPlayerAiming01 = 9,
    OnPlayerAiming02 = 10,
}

/// <summary>
/// Spin stages are numbered in the order declared, from isNone (0) to isComplete (4).
/// </summary>
public enum IndexSpin
{
    isNone = 0,
    isBegin = 1,
    isRoam = 2,
    isEnd = 3,
    isComplete = 4,
}

public enum IndextBoss2
{
    none = 0,
    attack = 1,
    creep = 2,
    laser = 3,
}

/// <summary>
/// Numbers differ from IndextBoss2 (laser is 1 here, 3 there), so casting between the two enums by
/// value mismatches members.
/// </summary>
public enum IndextBoss3
{
    none = 0,
    laser = 1,
    creep = 2,
}

/// <summary>
/// Values run consecutively from None (0) to End (18), so adding one to a value gives the following
/// member until End.
/// </summary>
public enum LevelTutorial
{
    None = 0,
    ClickCampain = 1,
    clickBack = 2,
    Joystic = 3,
    TimeUseJoystic = 4,
    AppearOne = 5,
    MonsterDie = 6,
    AppearMonsters = 7,
    AppearApter = 8,
    AppearApterThen = 9,
    MonstersExplance = 10,
    UseUltymate = 11,
    PressedUlty = 12,
    Durring = 13,
    PlaySomeSecond = 14,
    BossAppear = 15,
    BossTalking = 16,
    PlayerDie = 17,
    End = 18,
}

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
/// True is 0, so a default-initialized SpineFlip reads as True.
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

/// <summary>
/// Members share numbers with TypeSpin (Gold 0, health 1, energy 2, shield 3), so a cast between
/// the two maps by position.
/// </summary>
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
