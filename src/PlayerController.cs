using System.Collections.Generic;
using CnControls;
using UnityEngine;

/// <summary>
/// The hero: the stick aims the laser and fires it, the two ultimates spend energy, and damage,
/// healing and energy go through here. PlayerEvent turns the posted events into animations.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;

    /// <summary>
    /// The stick that aims. Left empty, it is the one on TutorialController's btnJoystic, the stick
    /// the tutorial and the HUD switch on and off.
    /// </summary>
    public SimpleJoystick joystick;

    /// <summary>
    /// What monsters, creeps and bullets aim at.
    /// </summary>
    public Transform HeadTranform;

    [Header("Effect")]
    public GameObject EFRecoverHeal;
    public GameObject EFRecoverMana;
    public GameObject EFShield;
    public GameObject EFHit;

    /// <summary>
    /// The selected hero at his owned level; PlayerEvent shares this same object.
    /// </summary>
    [HideInInspector]
    public Character currentCharacter;

    /// <summary>
    /// Touch while the stick is held and the hero may attack, None otherwise; other scripts clear
    /// it when they take input away.
    /// </summary>
    [HideInInspector]
    public TypeJoystick currentTouch = TypeJoystick.None;

    [HideInInspector]
    public List<GameObject> LstMonsterLiving;
    [HideInInspector]
    public List<GameObject> LstMonsterNotUse;

    /// <summary>
    /// The laser spawned with the hero (GameController.currentLaserGO). Its rotation is the aim:
    /// the beam casts along its transform.right, and it is on only while the hero fires.
    /// </summary>
    [HideInInspector]
    public GameObject Laser;

    /// <summary>
    /// True while "Ulty Expands" runs: the beam then deals DameDurationSkillOnSeconds and stuns
    /// what it hits.
    /// </summary>
    [HideInInspector]
    public bool isRunUlty;
    [HideInInspector]
    public bool isBeingAttacked;

    /// <summary>
    /// Speed of the living monsters while the hero plays his skill; PlayerEvent sets them back to
    /// 1 on "end_skill".
    /// </summary>
    private const float TimeSlowMotionSkill = 0.2f;

    private bool isShooting;
    private bool isFiring;
    private float timeStartHold;
    private float timeEndUlty;
    private float timeUseUltyExpands = -99999;
    private float timeUseUltyAll = -99999;
    private float timeEndShield = -99999;
    private float timeRegen;
    private bool isShowHud;

    #region Unity events
    void Awake()
    {
        instance = this;
        LstMonsterLiving = new List<GameObject>();
        LstMonsterNotUse = new List<GameObject>();
        LoadCharacter();
    }

    void Start()
    {
        // GameController spawns the laser right after the hero, so it is there by Start.
        if (GameController.instance != null && GameController.instance.currentLaserGO != null)
        {
            Laser = GameController.instance.currentLaserGO;
        }
        if (Laser != null)
        {
            Laser.SetActive(false);
        }
        isShooting = false;
        isRunUlty = false;
    }

    void Update()
    {
        if (!isShowHud && UIPlayController.instance != null)
        {
            isShowHud = true;
            UIPlayController.instance.ShowValueHealAndManaPlayer(currentCharacter.HealthPoint, currentCharacter.MaxHealthPoint, currentCharacter.MagicPoint, currentCharacter.MaxMagicPoint);
        }

        if (isRunUlty && Time.time >= timeEndUlty)
        {
            isRunUlty = false;
        }

        UpdateJoystick();
        UpdateRegen();

        if (EFShield != null && EFShield.activeSelf && Time.time >= timeEndShield)
        {
            EFShield.SetActive(false);
        }
    }
    #endregion

    #region Stick
    /// <summary>
    /// Runs every frame, also while time is frozen, so a touch can end the tutorial's pauses.
    /// While the stick is held the laser turns to it; while it is held and the hero may attack
    /// (not during his entrance, his skill or death) currentTouch is Touch, the laser fires and
    /// the aiming pose is posted, otherwise the idle pose is posted. PlayerEvent ignores a pose
    /// that is already playing, and the idle pose during the entrance, the skill and death.
    /// </summary>
    void UpdateJoystick()
    {
        SimpleJoystick stick = GetJoystick();
        bool held = stick != null && stick.IsHeld;
        if (held)
        {
            Vector2 dir = stick.Direction;
            if (Laser != null && (dir.x != 0 || dir.y != 0))
            {
                Laser.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg));
            }
        }

        bool firing = held && currentCharacter.StatusPlayer == StatusPlayer.EnableAttack;
        if (firing)
        {
            if (!isFiring)
            {
                timeStartHold = Time.time;
            }
            currentTouch = TypeJoystick.Touch;
            PostAiming(stick.Direction);
        }
        else
        {
            if (isFiring)
            {
                currentTouch = TypeJoystick.None;
            }
            this.PostEvent(EventIDPlayer.OnPlayerIdle);
        }
        isFiring = firing;

        // The beam starts TineDelayAttackLaser after the touch; during "Ulty Expands" it fires
        // whether the stick is held or not.
        float delay = GameController.instance != null ? GameController.instance.TineDelayAttackLaser : 0;
        bool shoot = (firing && Time.time >= timeStartHold + delay) || isRunUlty;
        if (currentCharacter.StatusPlayer == StatusPlayer.Death)
        {
            shoot = false;
        }
        SetShooting(shoot);
    }

    SimpleJoystick GetJoystick()
    {
        if (joystick == null && TutorialController.instance != null && TutorialController.instance.btnJoystic != null)
        {
            joystick = TutorialController.instance.btnJoystic.GetComponent<SimpleJoystick>();
        }
        return joystick;
    }

    /// <summary>
    /// The pose follows how high the stick points, left or right alike: above 60 degrees
    /// "aiming_up", 20 to 60 "aiming2", -20 to 20 "aiming", below -20 "aiming_down".
    /// </summary>
    void PostAiming(Vector2 dir)
    {
        float angle = Mathf.Atan2(dir.y, Mathf.Abs(dir.x)) * Mathf.Rad2Deg;
        if (angle > 60)
        {
            this.PostEvent(EventIDPlayer.OnPlayerShootUp);
        }
        else if (angle > 20)
        {
            this.PostEvent(EventIDPlayer.OnPlayerAiming02);
        }
        else if (angle >= -20)
        {
            this.PostEvent(EventIDPlayer.OnPlayerAiming01);
        }
        else
        {
            this.PostEvent(EventIDPlayer.OnPlayerShootDown);
        }
    }

    void SetShooting(bool shoot)
    {
        if (shoot != isShooting)
        {
            isShooting = shoot;
            if (Laser != null)
            {
                Laser.SetActive(shoot);
            }
        }
    }
    #endregion

    #region Health and energy
    /// <summary>
    /// Every second of game time: health comes back by HealthingPercent percent of its maximum
    /// (while alive), energy by ManaRegenOnSeconds.
    /// </summary>
    void UpdateRegen()
    {
        if (currentCharacter.StatusPlayer == StatusPlayer.Death)
        {
            return;
        }
        timeRegen += Time.deltaTime;
        if (timeRegen >= 1)
        {
            timeRegen -= 1;
            if (currentCharacter.HealthPoint > 0 && currentCharacter.HealthPoint < currentCharacter.MaxHealthPoint && currentCharacter.HealthingPercent > 0)
            {
                RecoverHp(currentCharacter.MaxHealthPoint * currentCharacter.HealthingPercent / 100);
            }
            if (currentCharacter.MagicPoint < currentCharacter.MaxMagicPoint && currentCharacter.ManaRegenOnSeconds > 0)
            {
                AddEnergyforPlayer(currentCharacter.ManaRegenOnSeconds);
            }
        }
    }

    /// <summary>
    /// Lowers health and posts the hit; PlayerEvent shakes the camera, shows the hit effect, the
    /// HUD and, at 0, the death. No damage while the shield item is on, once a boss is dead
    /// (GameController.IsShield) or after death.
    /// </summary>
    public void TakeDamageforPlayer(float dame)
    {
        if (currentCharacter.StatusPlayer == StatusPlayer.Death)
        {
            return;
        }
        if (Time.time < timeEndShield || (GameController.instance != null && GameController.instance.IsShield))
        {
            return;
        }
        currentCharacter.HealthPoint -= dame;
        isBeingAttacked = true;
        this.PostEvent(EventIDPlayer.OnPlayerHit);
    }

    public void RecoverHp(float value)
    {
        currentCharacter.HealthPoint = Mathf.Min(currentCharacter.HealthPoint + value, currentCharacter.MaxHealthPoint);
        this.PostEvent(EventIDPlayer.OnrecoverHP);
    }

    public void AddEnergyforPlayer(float value)
    {
        currentCharacter.MagicPoint = Mathf.Min(currentCharacter.MagicPoint + value, currentCharacter.MaxMagicPoint);
        this.PostEvent(EventIDPlayer.OnAddEnergyforPlayer);
    }
    #endregion

    #region Damage dealt
    /// <summary>
    /// The laser calls these every frame it touches a target; the target turns the rate per second
    /// into damage from the time between calls.
    /// </summary>
    public void DameLaser(RaycastHit2D hit, IMonter monter)
    {
        monter.TimeTakeDameToMonter(Time.time, currentCharacter.DameOnSeconds);
    }

    public void DameLaser(RaycastHit2D hit, ICreep creep)
    {
        creep.TimeTakeDameToCreep(Time.time, currentCharacter.DameOnSeconds);
    }

    public void DameLaserForBoss(RaycastHit2D hit, IBoss boss)
    {
        boss.TimeTakeDameToBoss(Time.time, currentCharacter.DameOnSeconds);
    }

    public void DameUltimateExpands(RaycastHit2D hit, IMonter monter)
    {
        monter.TimeTakeDameToMonter(Time.time, currentCharacter.DameDurationSkillOnSeconds);
        MonterHitColider colider = monter as MonterHitColider;
        if (colider != null)
        {
            StunForSkill(colider.currenttMC, currentCharacter.TimeStunOfSkill);
        }
    }

    public void DameUltimateExpands(RaycastHit2D hit, ICreep creep)
    {
        creep.TimeTakeDameToCreep(Time.time, currentCharacter.DameDurationSkillOnSeconds);
        CreepHitColider colider = creep as CreepHitColider;
        if (colider != null)
        {
            StunForSkill(colider.currentt, currentCharacter.TimeStunOfSkill);
        }
    }

    public void DameUltimateExpandsForBoss(RaycastHit2D hit, IBoss boss)
    {
        boss.TimeTakeDameToBoss(Time.time, currentCharacter.DameDurationSkillOnSeconds);
    }

    /// <summary>
    /// A stun still running is not extended (the monster ignores it).
    /// </summary>
    void StunForSkill(IMonsterStun target, float timeStun)
    {
        if (target != null && timeStun > 0)
        {
            target.StunAminMonster(Time.time, timeStun);
        }
    }
    #endregion

    #region Ultimates
    /// <summary>
    /// Button of "Ulty Expands": for TimeDurationSkill the beam fires expanded.
    /// </summary>
    public void _btnUltyExpands()
    {
        if (!CanUseUlty(currentCharacter.ManaUsed, timeUseUltyExpands, currentCharacter.CoolDownSkill))
        {
            return;
        }
        timeUseUltyExpands = Time.time;
        isRunUlty = true;
        timeEndUlty = Time.time + currentCharacter.TimeDurationSkill;
        UseUlty(currentCharacter.ManaUsed);
    }

    /// <summary>
    /// Button of "Ulty all map": every living monster takes DameOfSkillAll and is stunned for
    /// TimeStunOfSkillALL.
    /// </summary>
    public void _btnUltyAllMap()
    {
        if (!CanUseUlty(currentCharacter.ManaUsedAll, timeUseUltyAll, currentCharacter.CoolDownSkillAll))
        {
            return;
        }
        timeUseUltyAll = Time.time;
        for (int i = 0; i < LstMonsterLiving.Count; i++)
        {
            MonterController monter = LstMonsterLiving[i].GetComponent<MonterController>();
            // A monster spawned this frame has no stats until its Start, and one still playing its
            // entrance cannot be hit yet.
            if (monter == null || monter.currentM == null || monter.currentM.Status == StatusMonster.Begin)
            {
                continue;
            }
            if (monter.currentM.HealthPoint > 0)
            {
                monter.currentM.HealthPoint -= currentCharacter.DameOfSkillAll;
                monter.timeLasteHitDame = Time.time;
                monter.HeathFillAmin(true, Time.time);
            }
            StunForSkill(monter, currentCharacter.TimeStunOfSkillALL);
        }
        UseUlty(currentCharacter.ManaUsedAll);
    }

    /// <summary>
    /// Refused without the energy, during the skill's cool-down, and unless the hero is free to
    /// attack (not during his entrance, another skill or death).
    /// </summary>
    bool CanUseUlty(float manaUsed, float timeLastUse, float coolDown)
    {
        if (currentCharacter.StatusPlayer != StatusPlayer.EnableAttack)
        {
            return false;
        }
        if (currentCharacter.MagicPoint < manaUsed)
        {
            return false;
        }
        if (Time.time < timeLastUse + coolDown)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// What both ultimates share: the energy, the skill animation (PlayerEvent, which also shows
    /// the energy bar), the monsters slowed until "end_skill", the UseSkill daily task and the
    /// tutorial's ultimate step.
    /// </summary>
    void UseUlty(float manaUsed)
    {
        currentCharacter.MagicPoint -= manaUsed;
        this.PostEvent(EventIDPlayer.OnPlayerUseUlty);
        for (int i = 0; i < LstMonsterLiving.Count; i++)
        {
            MonterController monter = LstMonsterLiving[i].GetComponent<MonterController>();
            if (monter != null)
            {
                monter.TimeSlowMotion = TimeSlowMotionSkill;
            }
        }

        for (int i = 0; i < GameManager.DataDaiLyTask.ListTaskActive.Count; i++)
        {
            if (GameManager.DataDaiLyTask.ListTaskActive[i].TypeTask == TypeTask.UseSkill)
            {
                GameManager.DataDaiLyTask.ListTaskActive[i].CurrentValue = GameManager.DataDaiLyTask.ListTaskActive[i].CurrentValue + 1;
            }
        }
        StStorageLocal.SetDataDailyTask(GameManager.DataDaiLyTask);

        // The tutorial waits in Durring for the first press of the ultimate.
        if (GameManager.instance.currentTut.isCompleteLevel == false && GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.Durring)
        {
            GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.PressedUlty;
            if (TutorialController.instance != null)
            {
                TutorialController.instance.IsTapUlty = true;
            }
        }
    }
    #endregion

    #region Effects
    /// <summary>
    /// Each effect is switched off and on again so it restarts.
    /// </summary>
    public void ShowEFRecoverHeal()
    {
        EFRecoverHeal.SetActive(false);
        EFRecoverHeal.SetActive(true);
    }

    public void ShowEFRecoverMana()
    {
        EFRecoverMana.SetActive(false);
        EFRecoverMana.SetActive(true);
    }

    /// <summary>
    /// The shield item: no damage for GameController.TimeNotSubjectDame seconds.
    /// </summary>
    public void ShowEFShield()
    {
        timeEndShield = Time.time + GameController.instance.TimeNotSubjectDame;
        EFShield.SetActive(false);
        EFShield.SetActive(true);
    }

    public void OnEffectHit()
    {
        EFHit.SetActive(false);
        EFHit.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Takes the selected hero (GameInfo.IDChapSelect) at the level the player owns, or level 1,
    /// as the hero screen of the main menu does.
    /// </summary>
    void LoadCharacter()
    {
        for (int i = 0; i < GameManager.ListDataCharacter.Count; i++)
        {
            if (GameManager.gameInfo.IDChapSelect == GameManager.ListDataCharacter[i].ID)
            {
                int level = 1;
                for (int j = 0; j < GameManager.gameInfo.ListChapHad.Count; j++)
                {
                    if (GameManager.gameInfo.ListChapHad[j].ID == GameManager.gameInfo.IDChapSelect)
                    {
                        level = GameManager.gameInfo.ListChapHad[j].Level;
                        break;
                    }
                }
                currentCharacter = SaveGetJsonDataFromLocalStorege.ReturnCharacterLevel(GameManager.ListDataCharacter[i], level);
                break;
            }
        }
    }
}
