/*
 * Runs a three-headed boss fight in which each Spine skeleton owns one skill: Dra1 fires a laser,
 * Dra2 spawns creeps and Dra3 deals a direct hit. DelayAppear shows a warning, then ShowAppear
 * slides the boss and the camera target into place; after that, Update rolls a new skill every
 * TimeNextTurn seconds from the Lv1, Lv2 or Lv3 pools, chosen by the boss's health ratio. Each
 * skill moves through roam, begin_attack, tu (a timed charge) and attack, advanced by Spine events
 * in HandleEvent, HandleEvent2 and HandleEvent3 and by the charge timers in Update. If a head's
 * HealHead reaches zero during its charge, CheckHealthHead stuns it instead of letting it attack.
 * When HealthPoint reaches zero, all heads die and daily kill-boss tasks are counted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

public class Boss2Controller : BossController
{
    [Header("Boss2")]
    public SkeletonAnimation Dra1;
    /// <summary>
    /// Creep-spawning head. Its events go to HandleEvent2, and EFDragon copies most of its
    /// animation changes.
    /// </summary>
    public SkeletonAnimation Dra2;
    /// <summary>
    /// Direct-hit head. Its events go to HandleEvent3.
    /// </summary>
    public SkeletonAnimation Dra3;

    /// <summary>
    /// Effect skeleton played alongside Dra2 in OnIdle2, OnBegin2, OnStun2, OnDie2, OnAttack2 and
    /// OnRoam2, but not in OnBeginAttack2 or OnTu2.
    /// </summary>
    public SkeletonAnimation EFDragon;

    [Header("Controller Boss")]
    public GameObject BoxHitLaser;
    public GameObject BoxHitCreate;
    public GameObject BoxHitAttack;
    /// <summary>
    /// Dra1's animation flags, one per animation. Each On* method plays its clip only when its own
    /// flag is false, then sets that flag and clears the rest. This keeps repeated per-frame calls
    /// from restarting a clip. OnDie sets every flag true, so no later On* call can replace the
    /// death animation.
    /// </summary>
    private bool isIdle;
    private bool isBegin;
    private bool isDeath;
    private bool isGetHit;
    private bool isAttack;
    private bool isRoam;
    private bool isBeginAttack;
    private bool isTu;
    /// <summary>
    /// Dra2's flags, used the same way as Dra1's.
    /// </summary>
    private bool isIdle2;
    private bool isBegin2;
    private bool isDeath2;
    private bool isGetHit2;
    private bool isAttack2;
    private bool isRoam2;
    private bool isBeginAttack2;
    private bool isTu2;
    /// <summary>
    /// Dra3's flags, used the same way as Dra1's.
    /// </summary>
    private bool isIdle3;
    private bool isBegin3;
    private bool isDeath3;
    private bool isGetHit3;
    private bool isAttack3;
    private bool isRoam3;
    private bool isBeginAttack3;
    private bool isTu3;
    /// <summary>
    /// Starts very large so Update's fight checks stay off until ShowAppear stores the arrival
    /// time. They then begin two seconds after arrival.
    /// </summary>
    private float timeEndAppear = 99999;
    private float TimeStartAppear;
    /// <summary>
    /// True from the end of DelayAppear's wait until the camera target arrives. While it is true,
    /// Update runs ShowAppear instead of the fight logic.
    /// </summary>
    private bool isShowAppear;
    private bool isEndAppear;

    [Header("Side Boss2")]
    public IndextBoss2 currentBoss2;
    [HideInInspector]
    public List<GameObject> LissCrepp;

    [HideInInspector]
    public bool isRunlazer;
    [HideInInspector]
    public bool isRunCreate;
    [HideInInspector]
    public bool isRunAttack;

    /// <summary>
    /// Time of the most recent skill roll. Another roll is allowed only after TimeNextTurn seconds
    /// have passed.
    /// </summary>
    private float TimeCurrentTurn;
    /// <summary>
    /// Set at each head's end_begin_attack event. Update compares it with the skill's TimeTuStart
    /// to decide when the charge ends.
    /// </summary>
    private float TimeStartTuLaser;
    private float TimeStartTuCreate;
    private float TimeStartTuAttack;
    [HideInInspector]
    public bool isLaserAction;
    [HideInInspector]
    public bool isCreateAction;
    [HideInInspector]
    public bool isAttaclAction;

    [HideInInspector]
    public Boss2LaserSkill currentLaser;
    [HideInInspector]
    public Boss2CreateSkill currentCreate;
    [HideInInspector]
    public Boss2AttackSkill currentAttack;
    //Skill
    public List<Transform> LstTranCrep;
    /// <summary>
    /// Only index 0 is used, passed to each creep as its LocationCheck.
    /// </summary>
    public List<GameObject> LstBoxLocation;
    /// <summary>
    /// Child 0 is the charge effect shown during tu. The laser instance is parented under this
    /// object.
    /// </summary>
    public GameObject TranEFLaser;
    /// <summary>
    /// Child 0 is the charge effect, and child 1 is a flash shown for half a second when creeps
    /// spawn.
    /// </summary>
    public GameObject TranEFCreate;
    public GameObject TranEFAttack;

    [Header("100-60")]
    public List<GameObject> LaserBossLv1;
    public List<GameObject> CreateCreepLv1;
    public List<GameObject> AttackLv1;

    [Header("60-30")]
    public List<GameObject> LaserBossLv2;
    public List<GameObject> CreateCreepLv2;
    public List<GameObject> AttackLv2;

    [Header("30-0")]
    public List<GameObject> LaserBossLv3;
    public List<GameObject> CreateCreepLv3;
    public List<GameObject> AttackLv3;

    public GameObject LaserBoss;

    #region Private

    /// <summary>
    /// Camera target position during the appearance. It starts at the origin and glides toward
    /// tagetCamera.
    /// </summary>
    private Vector3 tgTaget = Vector3.zero;
    /// <summary>
    /// Minimum number of seconds between skill rolls.
    /// </summary>
    private float TimeNextTurn = 5.0f;
    private int tgRan;
    /// <summary>
    /// Single laser instance, created by the first CreateLaser call and reused by switching it on
    /// and off.
    /// </summary>
    GameObject laser = null;
    bool isLaserHaving = false;
    /// <summary>
    /// Armed at each head's end_begin_attack and cleared when its attack fires. CheckHealthHead can
    /// stun a head only while its flag is armed.
    /// </summary>
    private bool isCheckHealthLaser;
    private bool isChekcHealthCreate;
    private bool isCheckHealthAttack;
    /// <summary>
    /// Set when a head is stunned and cleared at its next end_begin_attack. While it is set, Update
    /// hides the charge visuals instead of firing the attack.
    /// </summary>
    private bool isStunLaser;
    private bool isStunCreate;
    private bool isStunAttack;

    #endregion

    #region must_be
    /// <summary>
    /// Reads this boss's data from the InfoBoss on the same object. It then hides the boss body and
    /// all three hit boxes so nothing can be seen or hit before the appearance.
    /// </summary>
    private void OnEnable()
    {
        curentBoss = gameObject.GetComponent<InfoBoss>().currentBoss;
        BossGO.SetActive(false);
        BoxHitAttack.SetActive(false);
        BoxHitCreate.SetActive(false);
        BoxHitLaser.SetActive(false);
    }

    /// <summary>
    /// Starts the appearance sequence once, on the first frame.
    /// </summary>
    private void Start()
    {
        StartCoroutine(DelayAppear());
    }

    /// <summary>
    /// Per-frame driver. It handles the appearance or the fight checks, then the three heads'
    /// charge timers, then the body shake.
    /// </summary>
    private void Update()
    {
        // While appearing, only ShowAppear runs. The health, stun and death checks start two
        // seconds after arrival and stop once Dra1's isDeath is set by OnDie.
        if (isShowAppear)
        {
            ShowAppear();
        }
        else if (Time.time > timeEndAppear + 2 && !isDeath)
        {
            CheckBossControllHealthLevel();
            CheckHealthHead();
            CheckBossDie();
        }
        // Laser charge end. Once TimeTuStart seconds have passed since end_begin_attack and the
        // action is still pending, the attack fires. For example, a charge starting at 10 with
        // TimeTuStart 3 fires on the first frame after 13. isRunlazer is tested first, so
        // currentLaser, which is null until the first StartLaser, is not read before then.
        if (isRunlazer && TimeStartTuLaser + currentLaser.TimeTuStart < Time.time && isLaserAction == true)
        {
            if (!isStunLaser)
            {
                // Plays the attack and disarms both the action and the stun check, so this block
                // runs only once for this charge.
                OnAttack();
                isLaserAction = false;
                isCheckHealthLaser = false;
                BoxHitLaser.transform.GetChild(0).gameObject.SetActive(false);
                TranEFLaser.transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                // Stunned: only the bar and the charge effect are hidden. isLaserAction stays
                // true, so this repeats every frame until end_gethit clears it.
                BoxHitLaser.transform.GetChild(0).gameObject.SetActive(false);
                TranEFLaser.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        // Same charge-end handling for the creep head, using its own timer and flags.
        if (isRunCreate && TimeStartTuCreate + currentCreate.TimeTuStart < Time.time && isCreateAction == true)
        {
            if (!isStunCreate)
            {
                OnAttack2();
                isCreateAction = false;
                isChekcHealthCreate = false;
                BoxHitCreate.transform.GetChild(0).gameObject.SetActive(false);
                TranEFCreate.transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                BoxHitCreate.transform.GetChild(0).gameObject.SetActive(false);
                TranEFCreate.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        // Same charge-end handling for the direct-hit head.
        if (isRunAttack && TimeStartTuAttack + currentAttack.TimeTuStart < Time.time && isAttaclAction == true)
        {
            if (!isStunAttack)
            {
                OnAttack3();
                isAttaclAction = false;
                isCheckHealthAttack = false;
                BoxHitAttack.transform.GetChild(0).gameObject.SetActive(false);
                TranEFAttack.transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                BoxHitAttack.transform.GetChild(0).gameObject.SetActive(false);
                TranEFAttack.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        // While shakeTimer is zero or more, BossGO is moved each frame by a random offset inside a
        // circle of radius shakeAmount. The offsets are added to the current position, so they
        // build up over the shake rather than circling a fixed point.
        if (shakeTimer >= 0)
        {
            Vector2 shakePos = UnityEngine.Random.insideUnitCircle * shakeAmount;
            BossGO.transform.position = new Vector3(BossGO.transform.position.x + shakePos.x, BossGO.transform.position.y + shakePos.y, BossGO.transform.position.z);

            shakeTimer -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Appearance sequence. It shows the warning and shakes the camera, waits TimeDelayAppear, then
    /// places and shows the boss and sets up all three skeletons.
    /// </summary>
    IEnumerator DelayAppear()
    {
        UIPlayController.instance.ShowBossWarning();
        // The camera shake lasts TimeDelayAppear / 1.8 seconds; for example, a 3.6 second delay
        // gives a 2 second shake.
        CameraFollow.SakeCamera(0.05f, curentBoss.TimeDelayAppear / 1.8f);
        yield return new WaitForSeconds(curentBoss.TimeDelayAppear);
        BossGO.SetActive(true);
        BossGO.transform.position = StartPosBoss;
        // After the wait, the boss starts at StartPosBoss, and ShowAppear takes over from the next
        // Update.
        TimeStartAppear = Time.time;
        isShowAppear = true;
        SakeBossGO(0.05f, curentBoss.TimeAppear);
        CameraFollow.SakeCamera(0.01f, curentBoss.TimeAppear);

        #region Skeleton_Animation

        // Sets a 0.2 second crossfade for every switch between the seven animations except
        // switches into begin, which is only played during the appearance.
        Dra1.state.Data.SetMix("begin", "attack", 0.2f);
        Dra1.state.Data.SetMix("begin", "death", 0.2f);
        Dra1.state.Data.SetMix("begin", "gethit", 0.2f);
        Dra1.state.Data.SetMix("begin", "idle", 0.2f);
        Dra1.state.Data.SetMix("begin", "roam", 0.2f);
        Dra1.state.Data.SetMix("begin", "begin_attack", 0.2f);
        Dra1.state.Data.SetMix("begin", "tu", 0.2f);

        Dra1.state.Data.SetMix("attack", "death", 0.2f);
        Dra1.state.Data.SetMix("attack", "gethit", 0.2f);
        Dra1.state.Data.SetMix("attack", "idle", 0.2f);
        Dra1.state.Data.SetMix("attack", "roam", 0.2f);
        Dra1.state.Data.SetMix("attack", "begin_attack", 0.2f);
        Dra1.state.Data.SetMix("attack", "tu", 0.2f);

        Dra1.state.Data.SetMix("gethit", "attack", 0.2f);
        Dra1.state.Data.SetMix("gethit", "death", 0.2f);
        Dra1.state.Data.SetMix("gethit", "idle", 0.2f);
        Dra1.state.Data.SetMix("gethit", "roam", 0.2f);
        Dra1.state.Data.SetMix("gethit", "begin_attack", 0.2f);
        Dra1.state.Data.SetMix("gethit", "tu", 0.2f);

        Dra1.state.Data.SetMix("idle", "attack", 0.2f);
        Dra1.state.Data.SetMix("idle", "death", 0.2f);
        Dra1.state.Data.SetMix("idle", "gethit", 0.2f);
        Dra1.state.Data.SetMix("idle", "roam", 0.2f);
        Dra1.state.Data.SetMix("idle", "begin_attack", 0.2f);
        Dra1.state.Data.SetMix("idle", "tu", 0.2f);

        Dra1.state.Data.SetMix("roam", "attack", 0.2f);
        Dra1.state.Data.SetMix("roam", "death", 0.2f);
        Dra1.state.Data.SetMix("roam", "gethit", 0.2f);
        Dra1.state.Data.SetMix("roam", "idle", 0.2f);
        Dra1.state.Data.SetMix("roam", "begin_attack", 0.2f);
        Dra1.state.Data.SetMix("roam", "tu", 0.2f);

        Dra1.state.Data.SetMix("begin_attack", "attack", 0.2f);
        Dra1.state.Data.SetMix("begin_attack", "death", 0.2f);
        Dra1.state.Data.SetMix("begin_attack", "gethit", 0.2f);
        Dra1.state.Data.SetMix("begin_attack", "idle", 0.2f);
        Dra1.state.Data.SetMix("begin_attack", "roam", 0.2f);
        Dra1.state.Data.SetMix("begin_attack", "tu", 0.2f);

        Dra1.state.Data.SetMix("tu", "attack", 0.2f);
        Dra1.state.Data.SetMix("tu", "death", 0.2f);
        Dra1.state.Data.SetMix("tu", "gethit", 0.2f);
        Dra1.state.Data.SetMix("tu", "idle", 0.2f);
        Dra1.state.Data.SetMix("tu", "roam", 0.2f);
        Dra1.state.Data.SetMix("tu", "begin_attack", 0.2f);

        // Clears every flag so the first OnBegin call is not skipped.
        isIdle = false;
        isDeath = false;
        isGetHit = false;
        isBegin = false;
        isAttack = false;
        isRoam = false;
        isBeginAttack = false;
        isTu = false;

        // Each head has its own event handler, so the same event names can mean different actions
        // per head.
        Dra1.state.Event += HandleEvent;

        Dra2.state.Data.SetMix("begin", "attack", 0.2f);
        Dra2.state.Data.SetMix("begin", "death", 0.2f);
        Dra2.state.Data.SetMix("begin", "gethit", 0.2f);
        Dra2.state.Data.SetMix("begin", "idle", 0.2f);
        Dra2.state.Data.SetMix("begin", "roam", 0.2f);
        Dra2.state.Data.SetMix("begin", "begin_attack", 0.2f);
        Dra2.state.Data.SetMix("begin", "tu", 0.2f);

        Dra2.state.Data.SetMix("attack", "death", 0.2f);
        Dra2.state.Data.SetMix("attack", "gethit", 0.2f);
        Dra2.state.Data.SetMix("attack", "idle", 0.2f);
        Dra2.state.Data.SetMix("attack", "roam", 0.2f);
        Dra2.state.Data.SetMix("attack", "begin_attack", 0.2f);
        Dra2.state.Data.SetMix("attack", "tu", 0.2f);

        Dra2.state.Data.SetMix("gethit", "attack", 0.2f);
        Dra2.state.Data.SetMix("gethit", "death", 0.2f);
        Dra2.state.Data.SetMix("gethit", "idle", 0.2f);
        Dra2.state.Data.SetMix("gethit", "roam", 0.2f);
        Dra2.state.Data.SetMix("gethit", "begin_attack", 0.2f);
        Dra2.state.Data.SetMix("gethit", "tu", 0.2f);

        Dra2.state.Data.SetMix("idle", "attack", 0.2f);
        Dra2.state.Data.SetMix("idle", "death", 0.2f);
        Dra2.state.Data.SetMix("idle", "gethit", 0.2f);
        Dra2.state.Data.SetMix("idle", "roam", 0.2f);
        Dra2.state.Data.SetMix("idle", "begin_attack", 0.2f);
        Dra2.state.Data.SetMix("idle", "tu", 0.2f);

        Dra2.state.Data.SetMix("roam", "attack", 0.2f);
        Dra2.state.Data.SetMix("roam", "death", 0.2f);
        Dra2.state.Data.SetMix("roam", "gethit", 0.2f);
        Dra2.state.Data.SetMix("roam", "idle", 0.2f);
        Dra2.state.Data.SetMix("roam", "begin_attack", 0.2f);
        Dra2.state.Data.SetMix("roam", "tu", 0.2f);

        Dra2.state.Data.SetMix("begin_attack", "attack", 0.2f);
        Dra2.state.Data.SetMix("begin_attack", "death", 0.2f);
        Dra2.state.Data.SetMix("begin_attack", "gethit", 0.2f);
        Dra2.state.Data.SetMix("begin_attack", "idle", 0.2f);
        Dra2.state.Data.SetMix("begin_attack", "roam", 0.2f);
        Dra2.state.Data.SetMix("begin_attack", "tu", 0.2f);

        Dra2.state.Data.SetMix("tu", "attack", 0.2f);
        Dra2.state.Data.SetMix("tu", "death", 0.2f);
        Dra2.state.Data.SetMix("tu", "gethit", 0.2f);
        Dra2.state.Data.SetMix("tu", "idle", 0.2f);
        Dra2.state.Data.SetMix("tu", "roam", 0.2f);
        Dra2.state.Data.SetMix("tu", "begin_attack", 0.2f);

        isIdle2 = false;
        isDeath2 = false;
        isGetHit2 = false;
        isBegin2 = false;
        isAttack2 = false;
        isRoam2 = false;
        isBeginAttack2 = false;
        isTu2 = false;

        Dra2.state.Event += HandleEvent2;

        Dra3.state.Data.SetMix("begin", "attack", 0.2f);
        Dra3.state.Data.SetMix("begin", "death", 0.2f);
        Dra3.state.Data.SetMix("begin", "gethit", 0.2f);
        Dra3.state.Data.SetMix("begin", "idle", 0.2f);
        Dra3.state.Data.SetMix("begin", "roam", 0.2f);
        Dra3.state.Data.SetMix("begin", "begin_attack", 0.2f);
        Dra3.state.Data.SetMix("begin", "tu", 0.2f);

        Dra3.state.Data.SetMix("attack", "death", 0.2f);
        Dra3.state.Data.SetMix("attack", "gethit", 0.2f);
        Dra3.state.Data.SetMix("attack", "idle", 0.2f);
        Dra3.state.Data.SetMix("attack", "roam", 0.2f);
        Dra3.state.Data.SetMix("attack", "begin_attack", 0.2f);
        Dra3.state.Data.SetMix("attack", "tu", 0.2f);

        Dra3.state.Data.SetMix("gethit", "attack", 0.2f);
        Dra3.state.Data.SetMix("gethit", "death", 0.2f);
        Dra3.state.Data.SetMix("gethit", "idle", 0.2f);
        Dra3.state.Data.SetMix("gethit", "roam", 0.2f);
        Dra3.state.Data.SetMix("gethit", "begin_attack", 0.2f);
        Dra3.state.Data.SetMix("gethit", "tu", 0.2f);

        Dra3.state.Data.SetMix("idle", "attack", 0.2f);
        Dra3.state.Data.SetMix("idle", "death", 0.2f);
        Dra3.state.Data.SetMix("idle", "gethit", 0.2f);
        Dra3.state.Data.SetMix("idle", "roam", 0.2f);
        Dra3.state.Data.SetMix("idle", "begin_attack", 0.2f);
        Dra3.state.Data.SetMix("idle", "tu", 0.2f);

        Dra3.state.Data.SetMix("roam", "attack", 0.2f);
        Dra3.state.Data.SetMix("roam", "death", 0.2f);
        Dra3.state.Data.SetMix("roam", "gethit", 0.2f);
        Dra3.state.Data.SetMix("roam", "idle", 0.2f);
        Dra3.state.Data.SetMix("roam", "begin_attack", 0.2f);
        Dra3.state.Data.SetMix("roam", "tu", 0.2f);

        Dra3.state.Data.SetMix("begin_attack", "attack", 0.2f);
        Dra3.state.Data.SetMix("begin_attack", "death", 0.2f);
        Dra3.state.Data.SetMix("begin_attack", "gethit", 0.2f);
        Dra3.state.Data.SetMix("begin_attack", "idle", 0.2f);
        Dra3.state.Data.SetMix("begin_attack", "roam", 0.2f);
        Dra3.state.Data.SetMix("begin_attack", "tu", 0.2f);

        Dra3.state.Data.SetMix("tu", "attack", 0.2f);
        Dra3.state.Data.SetMix("tu", "death", 0.2f);
        Dra3.state.Data.SetMix("tu", "gethit", 0.2f);
        Dra3.state.Data.SetMix("tu", "idle", 0.2f);
        Dra3.state.Data.SetMix("tu", "roam", 0.2f);
        Dra3.state.Data.SetMix("tu", "begin_attack", 0.2f);

        isIdle3 = false;
        isDeath3 = false;
        isGetHit3 = false;
        isBegin3 = false;
        isAttack3 = false;
        isRoam3 = false;
        isBeginAttack3 = false;
        isTu3 = false;

        Dra3.state.Event += HandleEvent3;

        #endregion

        // Camera limits for this fight.
        CameraFollow.instance.MaxRightPos = -3.4f;
        CameraFollow.instance.MaxTopPos = 5.5f;
    }

    /// <summary>
    /// Runs every frame during the appearance. The OnBegin calls only start the begin clips on the
    /// first frame, because their flags block repeats.
    /// </summary>
    private void ShowAppear()
    {
        OnBegin();

        OnBegin2();

        OnBegin3();

        // Adds one point per frame for CameraFollow, scaled to two thirds of the boss position
        // raised by one unit. For example, a boss at (0, 7, 0) adds (0, 4.67, 0).
        CameraFollow.LstPositionBoss.Add((BossGO.transform.position + new Vector3(0, 1, 0)) * 2f / 3f);
        // The boss and the camera target both move at SpeedAppear, but arrival is judged by the
        // camera target alone.
        BossGO.transform.position = Vector3.MoveTowards(BossGO.transform.position, EndPosBoss, curentBoss.SpeedAppear * Time.deltaTime);
        tgTaget = Vector3.MoveTowards(tgTaget, tagetCamera.position, curentBoss.SpeedAppear * Time.deltaTime);
        CameraFollow.TargetBoss.transform.position = tgTaget;

        // Once the target is within 0.2 units of tagetCamera, the boss snaps to x = 0 at
        // EndPosBoss's height and depth. The boss panel and health are shown, and all heads start
        // roaming. Their end_roam events find no running skill, so each head settles into idle.
        if (Vector3.Distance(tgTaget, tagetCamera.position) < 0.2f)
        {
            BossGO.transform.position = new Vector3(0, EndPosBoss.y, EndPosBoss.z);
            UIPlayController.instance.ShowpanelBoss();
            UIPlayController.instance.ShowValueHeathBoss(curentBoss.HealthPoint, curentBoss.MaxHealthPoint);
            OnRoam();
            OnRoam2();
            OnRoam3();
            SoundController.instance.PlayRandomSfx(SoundController.instance.boss2Roam);
            isEndAppear = true;
            isShowAppear = false;
            // Recording these times starts the two-second wait before the fight checks and the
            // TimeNextTurn wait before the first roll. The first skill therefore comes about five
            // seconds after arrival.
            timeEndAppear = Time.time;
            TimeCurrentTurn = Time.time;
            // Hit boxes become active only now, so the boss cannot be hit while it is entering.
            BoxHitAttack.SetActive(true);
            BoxHitCreate.SetActive(true);
            BoxHitLaser.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// Picks attack, creep or laser with equal chance. The integer Random.Range excludes 3, so it
    /// never returns none.
    /// </summary>
    private IndextBoss2 ReturnIndexBoss2()
    {
        IndextBoss2 tg = IndextBoss2.none;
        int tgIndex = UnityEngine.Random.Range(0, 3);
        if (tgIndex == 0)
        {
            tg = IndextBoss2.attack;
        }
        else if (tgIndex == 1)
        {
            tg = IndextBoss2.creep;
        }
        else
        {
            tg = IndextBoss2.laser;
        }
        return tg;
    }

    #region Mycustome

    /// <summary>
    /// Called each frame during the fight. It picks the pool level from HealthPoint /
    /// MaxHealthPoint: above 0.6 uses Lv1, above 0.3 up to 0.6 uses Lv2, and anything else uses
    /// Lv3. At most one skill starts per TimeNextTurn interval.
    /// </summary>
    public void CheckBossControllHealthLevel()
    {
        if (curentBoss.HealthPoint / curentBoss.MaxHealthPoint > 0.6f)
        {
            // Nothing happens until TimeNextTurn seconds have passed since the last roll.
            if (TimeCurrentTurn + TimeNextTurn < Time.time)
            {
                // First roll: any skill can be picked, because nothing is running yet.
                if (currentBoss2 == IndextBoss2.none)
                {
                    TimeCurrentTurn = Time.time;
                    currentBoss2 = ReturnIndexBoss2();
                    switch (currentBoss2)
                    {
                        case IndextBoss2.laser:
                            tgRan = UnityEngine.Random.Range(0, LaserBossLv1.Count);
                            StartLaser(LaserBossLv1[tgRan].GetComponent<Boss2LaserController>().current);
                            break;
                        case IndextBoss2.creep:
                            tgRan = UnityEngine.Random.Range(0, CreateCreepLv1.Count);
                            StartCreate(CreateCreepLv1[tgRan].GetComponent<Boss2CreateController>().current);
                            break;
                        case IndextBoss2.attack:
                            tgRan = UnityEngine.Random.Range(0, AttackLv1.Count);
                            StartAttack(AttackLv1[tgRan].GetComponent<Boss2AttackController>().current);
                            break;
                        case IndextBoss2.none:
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Later rolls choose only among heads whose skill is not running. For example,
                    // with the laser busy the candidates are {1, 2}, and Random.Range(0, 2) picks
                    // creep or attack. If all three are busy, TimeCurrentTurn is not updated, so
                    // the check repeats every frame until one head is free.
                    List<int> candidates = new List<int>();
                    if (!isRunlazer)
                    {
                        candidates.Add(0);
                    }
                    if (!isRunCreate)
                    {
                        candidates.Add(1);
                    }
                    if (!isRunAttack)
                    {
                        candidates.Add(2);
                    }
                    if (candidates.Count > 0)
                    {
                        int candidateIndex = UnityEngine.Random.Range(0, candidates.Count);
                        TimeCurrentTurn = Time.time;
                        switch (candidates[candidateIndex])
                        {
                            case 0:
                                tgRan = UnityEngine.Random.Range(0, LaserBossLv1.Count);
                                StartLaser(LaserBossLv1[tgRan].GetComponent<Boss2LaserController>().current);
                                break;
                            case 1:
                                tgRan = UnityEngine.Random.Range(0, CreateCreepLv1.Count);
                                StartCreate(CreateCreepLv1[tgRan].GetComponent<Boss2CreateController>().current);
                                break;
                            case 2:
                                tgRan = UnityEngine.Random.Range(0, AttackLv1.Count);
                                StartAttack(AttackLv1[tgRan].GetComponent<Boss2AttackController>().current);
                                break;
                            default:
                                break;
                        }
                    }
                }

            }

        }
        else if (curentBoss.HealthPoint / curentBoss.MaxHealthPoint > 0.3f && curentBoss.HealthPoint / curentBoss.MaxHealthPoint <= 0.6f)
        {
            // Same two-path roll as the upper band, drawing from the Lv2 pools.
            if (TimeCurrentTurn + TimeNextTurn < Time.time)
            {
                if (currentBoss2 == IndextBoss2.none)
                {
                    TimeCurrentTurn = Time.time;
                    currentBoss2 = ReturnIndexBoss2();
                    switch (currentBoss2)
                    {
                        case IndextBoss2.laser:
                            tgRan = UnityEngine.Random.Range(0, LaserBossLv2.Count);
                            StartLaser(LaserBossLv2[tgRan].GetComponent<Boss2LaserController>().current);
                            break;
                        case IndextBoss2.creep:
                            tgRan = UnityEngine.Random.Range(0, CreateCreepLv2.Count);
                            StartCreate(CreateCreepLv2[tgRan].GetComponent<Boss2CreateController>().current);
                            break;
                        case IndextBoss2.attack:
                            tgRan = UnityEngine.Random.Range(0, AttackLv2.Count);
                            StartAttack(AttackLv2[tgRan].GetComponent<Boss2AttackController>().current);
                            break;
                        case IndextBoss2.none:
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    List<int> candidates = new List<int>();
                    if (!isRunlazer)
                    {
                        candidates.Add(0);
                    }
                    if (!isRunCreate)
                    {
                        candidates.Add(1);
                    }
                    if (!isRunAttack)
                    {
                        candidates.Add(2);
                    }
                    if (candidates.Count > 0)
                    {
                        int candidateIndex = UnityEngine.Random.Range(0, candidates.Count);
                        TimeCurrentTurn = Time.time;
                        switch (candidates[candidateIndex])
                        {
                            case 0:
                                tgRan = UnityEngine.Random.Range(0, LaserBossLv2.Count);
                                StartLaser(LaserBossLv2[tgRan].GetComponent<Boss2LaserController>().current);
                                break;
                            case 1:
                                tgRan = UnityEngine.Random.Range(0, CreateCreepLv2.Count);
                                StartCreate(CreateCreepLv2[tgRan].GetComponent<Boss2CreateController>().current);
                                break;
                            case 2:
                                tgRan = UnityEngine.Random.Range(0, AttackLv2.Count);
                                StartAttack(AttackLv2[tgRan].GetComponent<Boss2AttackController>().current);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }
        else
        {
            // Same two-path roll, drawing from the Lv3 pools.
            if (TimeCurrentTurn + TimeNextTurn < Time.time)
            {
                if (currentBoss2 == IndextBoss2.none)
                {
                    TimeCurrentTurn = Time.time;
                    currentBoss2 = ReturnIndexBoss2();
                    switch (currentBoss2)
                    {
                        case IndextBoss2.laser:
                            tgRan = UnityEngine.Random.Range(0, LaserBossLv3.Count);
                            StartLaser(LaserBossLv3[tgRan].GetComponent<Boss2LaserController>().current);
                            break;
                        case IndextBoss2.creep:
                            tgRan = UnityEngine.Random.Range(0, CreateCreepLv3.Count);
                            StartCreate(CreateCreepLv3[tgRan].GetComponent<Boss2CreateController>().current);
                            break;
                        case IndextBoss2.attack:
                            tgRan = UnityEngine.Random.Range(0, AttackLv3.Count);
                            StartAttack(AttackLv3[tgRan].GetComponent<Boss2AttackController>().current);
                            break;
                        case IndextBoss2.none:
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    List<int> candidates = new List<int>();
                    if (!isRunlazer)
                    {
                        candidates.Add(0);
                    }
                    if (!isRunCreate)
                    {
                        candidates.Add(1);
                    }
                    if (!isRunAttack)
                    {
                        candidates.Add(2);
                    }
                    if (candidates.Count > 0)
                    {
                        int candidateIndex = UnityEngine.Random.Range(0, candidates.Count);
                        TimeCurrentTurn = Time.time;
                        switch (candidates[candidateIndex])
                        {
                            case 0:
                                tgRan = UnityEngine.Random.Range(0, LaserBossLv3.Count);
                                StartLaser(LaserBossLv3[tgRan].GetComponent<Boss2LaserController>().current);
                                break;
                            case 1:
                                tgRan = UnityEngine.Random.Range(0, CreateCreepLv3.Count);
                                StartCreate(CreateCreepLv3[tgRan].GetComponent<Boss2CreateController>().current);
                                break;
                            case 2:
                                tgRan = UnityEngine.Random.Range(0, AttackLv3.Count);
                                StartAttack(AttackLv3[tgRan].GetComponent<Boss2AttackController>().current);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Copies the template into a fresh currentLaser, marks the laser head busy and starts its
    /// roam. Because isRunlazer is now true, the roam's end_roam event leads to begin_attack
    /// instead of idle.
    /// </summary>
    private void StartLaser(Boss2LaserSkill current)
    {
        currentLaser = new Boss2LaserSkill();
        currentLaser.DameLaser = current.DameLaser;
        currentLaser.HealHead = current.HealHead;
        currentLaser.LaserGO = current.LaserGO;
        currentLaser.MaxHealHead = current.MaxHealHead;
        currentLaser.TimeBigLaser = current.TimeBigLaser;
        currentLaser.TimeLaserEnd = current.TimeLaserEnd;
        currentLaser.TimeTuFising = current.TimeTuFising;
        currentLaser.TimeTuStart = current.TimeTuStart;
        currentLaser.TimeWaitNext = current.TimeWaitNext;
        isRunlazer = true;
        OnRoam();
        SoundController.instance.PlayRandomSfx(SoundController.instance.boss2Roam);
    }

    /// <summary>
    /// Creep version of StartLaser. Its end_roam leads to OnBeginAttack2.
    /// </summary>
    private void StartCreate(Boss2CreateSkill current)
    {
        currentCreate = new Boss2CreateSkill();
        currentCreate.HealHead = current.HealHead;
        currentCreate.MaxHealHead = current.MaxHealHead;
        currentCreate.TimeTuStart = current.TimeTuStart;
        currentCreate.TimeWaitNext = current.TimeWaitNext;
        currentCreate.Creep = current.Creep;
        currentCreate.CountCreep = current.CountCreep;
        isRunCreate = true;
        OnRoam2();
        SoundController.instance.PlayRandomSfx(SoundController.instance.boss2Roam);
    }

    /// <summary>
    /// Direct-hit version of StartLaser. Its end_roam leads to OnBeginAttack3.
    /// </summary>
    private void StartAttack(Boss2AttackSkill current)
    {
        currentAttack = new Boss2AttackSkill();
        currentAttack.HealHead = current.HealHead;
        currentAttack.MaxHealHead = current.MaxHealHead;
        currentAttack.TimeTuStart = current.TimeTuStart;
        currentAttack.TimeWaitNext = current.TimeWaitNext;
        currentAttack.Dame = current.Dame;
        currentAttack.EFAttack = current.EFAttack;
        isRunAttack = true;
        OnRoam3();
        SoundController.instance.PlayRandomSfx(SoundController.instance.boss2Roam);
    }

    /// <summary>
    /// Public hook that updates the laser head's health bar for a hit or a reset. The bar shows
    /// damage taken as fill = (MaxHealHead - HealHead) / MaxHealHead; for example, max 100 with 25
    /// left gives 0.75.
    /// </summary>
    public void HeathFillAminForLaser(bool isHitDame, float time, Boss2LaserSkill current)
    {
        BoxHitLaser.transform.GetChild(0).gameObject.SetActive(true);
        if (isHitDame)
        {
            // A time more than half a second in the past disables MonterHealthTaget, and a more
            // recent one enables it. For example, with the current time at 10, a time of 9.4
            // disables it and 9.6 enables it.
            if (time < Time.time - 0.5f)
            {
                BoxHitLaser.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                BoxHitLaser.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
            }
            else
            {
                BoxHitLaser.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                BoxHitLaser.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = true;
            }
            // This depletion test reads currentLaser rather than the passed object. When it
            // passes, the whole bar is hidden.
            if (currentLaser.HealHead <= 0)
            {
                BoxHitLaser.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            // Without a hit, the passed skill's HealHead is refilled to its maximum. The fill then
            // comes to zero and the inner child is hidden below.
            BoxHitLaser.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
            current.HealHead = current.MaxHealHead;
        }

        float fill = (current.MaxHealHead - current.HealHead) / current.MaxHealHead;

        if (fill <= 0)
        {
            BoxHitLaser.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        }

        // Renderer.material gives this renderer its own material instance, so setting _Fill leaves
        // other objects that share the material unchanged.
        BoxHitLaser.transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_Fill", fill);
    }

    /// <summary>
    /// Same bar logic as HeathFillAminForLaser, applied to BoxHitAttack and currentAttack.
    /// </summary>
    public void HeathFillAminForAttack(bool isHitDame, float time, Boss2AttackSkill current)
    {
        BoxHitAttack.transform.GetChild(0).gameObject.SetActive(true);
        if (isHitDame)
        {
            if (time < Time.time - 0.5f)
            {
                BoxHitAttack.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                BoxHitAttack.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
            }
            else
            {
                BoxHitAttack.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                BoxHitAttack.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = true;
            }
            if (currentAttack.HealHead <= 0)
            {
                BoxHitAttack.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            BoxHitAttack.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
            current.HealHead = current.MaxHealHead;
        }

        float fill = (current.MaxHealHead - current.HealHead) / current.MaxHealHead;

        if (fill <= 0)
        {
            BoxHitAttack.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        }

        BoxHitAttack.transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_Fill", fill);
    }

    /// <summary>
    /// Same bar logic applied to BoxHitCreate and currentCreate.
    /// </summary>
    public void HeathFillAminForCreate(bool isHitDame, float time, Boss2CreateSkill current)
    {
        BoxHitCreate.transform.GetChild(0).gameObject.SetActive(true);
        if (isHitDame)
        {
            if (time < Time.time - 0.5f)
            {
                BoxHitCreate.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                BoxHitCreate.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
            }
            else
            {
                BoxHitCreate.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                BoxHitCreate.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = true;
            }


            if (currentCreate.HealHead <= 0)
            {
                BoxHitCreate.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            BoxHitCreate.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
            current.HealHead = current.MaxHealHead;
        }
        float fill = (current.MaxHealHead - current.HealHead) / current.MaxHealHead;

        if (fill <= 0)
        {
            BoxHitCreate.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        }

        BoxHitCreate.transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_Fill", fill);
    }

    /// <summary>
    /// Spawns count copies of go at pos, each with the given scale and parented to the boss. Each
    /// creep gets boxCheck and the player, and every clone is recorded in LissCrepp. A count of
    /// zero spawns nothing.
    /// </summary>
    private void InstanceCreep(GameObject go, Vector3 pos, Vector3 localScale, string layerName, int orderLayer, GameObject boxCheck, int level, int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject clone = Instantiate(go, pos, Quaternion.identity);

            clone.transform.localScale = localScale;
            clone.transform.parent = transform;

            clone.GetComponent<CreepController>().LocationCheck = boxCheck;
            // Stores the player's head position at spawn time; it is not updated later from here.
            clone.GetComponent<CreepController>().PotisionLast = PlayerController.instance.HeadTranform.position;
            clone.GetComponent<CreepController>().currentPlayer = PlayerController.instance;

            LissCrepp.Add(clone);
        }
    }

    /// <summary>
    /// Fires the laser. The first call instantiates LaserGO under TranEFLaser, and later calls
    /// reactivate that same instance. Damage lands 0.5 seconds after it appears, and the beam hides
    /// 1 second after that. StopAllCoroutines in the death handlers cancels any steps still
    /// pending.
    /// </summary>
    IEnumerator CreateLaser()
    {
        if (!isLaserHaving)
        {
            laser = Instantiate(currentLaser.LaserGO, new Vector3(TranEFLaser.transform.position.x, TranEFLaser.transform.position.y, TranEFLaser.transform.position.z), Quaternion.identity, transform);
            laser.transform.parent = TranEFLaser.transform;
            isLaserHaving = true;
            // Rotation and scale are set after reparenting, so they apply under TranEFLaser.
            laser.transform.eulerAngles = new Vector3(25, -90, 0);
            laser.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            laser.gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        PlayerController.instance.TakeDamageforPlayer(currentLaser.DameLaser);
        yield return new WaitForSeconds(1f);
        laser.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called each frame during the fight. It stuns a head whose HealHead has reached zero while
    /// its check is armed. The isStun flags make this happen once per charge, and the charge effect
    /// and bar are hidden at the same time.
    /// </summary>
    public void CheckHealthHead()
    {

        if (isCheckHealthLaser && currentLaser != null && !isStunLaser && currentLaser.HealHead <= 0)
        {
            OnStun();
            BoxHitLaser.transform.GetChild(0).gameObject.SetActive(false);
            TranEFLaser.transform.GetChild(0).gameObject.SetActive(false);
            isStunLaser = true;
        }
        if (isChekcHealthCreate && currentCreate != null && !isStunCreate && currentCreate.HealHead <= 0)
        {
            OnStun2();
            BoxHitCreate.transform.GetChild(0).gameObject.SetActive(false);
            TranEFCreate.transform.GetChild(0).gameObject.SetActive(false);
            isStunCreate = true;
        }
        if (isCheckHealthAttack && currentAttack != null && !isStunAttack && currentAttack.HealHead <= 0)
        {
            OnStun3();
            BoxHitAttack.transform.GetChild(0).gameObject.SetActive(false);
            TranEFAttack.transform.GetChild(0).gameObject.SetActive(false);
            isStunAttack = true;
        }
    }

    /// <summary>
    /// Once HealthPoint reaches zero, all three heads play death and every hit box and effect root
    /// is hidden. OnDie sets isDeath, which stops Update from calling this again, so the task
    /// counts below are raised only once.
    /// </summary>
    public void CheckBossDie()
    {
        if (curentBoss.HealthPoint <= 0)
        {
            OnDie();
            OnDie2();
            OnDie3();
            BoxHitLaser.SetActive(false);
            BoxHitCreate.SetActive(false);
            BoxHitAttack.SetActive(false);
            TranEFAttack.SetActive(false);
            TranEFLaser.SetActive(false);
            TranEFCreate.SetActive(false);
            // IsBossDie is also raised by the heads' end_die events. This delayed call raises it
            // after 2.5 seconds either way. Invoke finds the method by name, so renaming
            // delayDieboss breaks it.
            Invoke("delayDieboss", 2.5f);
            GameController.instance.IsShield = true;
            // Adds one to every active KillBoss daily task, then saves the updated task data.
            for (int i = 0; i < GameManager.DataDaiLyTask.ListTaskActive.Count; i++)
            {
                if (GameManager.DataDaiLyTask.ListTaskActive[i].TypeTask == TypeTask.KillBoss)
                {
                    GameManager.DataDaiLyTask.ListTaskActive[i].CurrentValue++;
                }
            }
            StStorageLocal.SetDataDailyTask(GameManager.DataDaiLyTask);

        }
    }

    public void delayDieboss()
    {
        GameController.instance.IsBossDie = true;
    }
    #endregion


    /// <summary>
    /// Nen nho lang nghe su kien animation Boss
    /// </summary>
    #region Xu li su kien animation

    void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        // Laser head events. At the end of roam, a queued laser goes to begin_attack, and
        // otherwise the head idles.
        if (e.Data.Name == "end_roam")
        {
            if (isRunlazer)
            {
                OnBeginAttack();
            }
            else
            {
                OnIdle();
            }
        }
        // Starts the charge: the tu loop plays, the charge timer starts, the stun state is cleared
        // and stun checks are armed, and the charge effect appears.
        if (e.Data.Name == "end_begin_attack")
        {
            OnTu();
            TimeStartTuLaser = Time.time;
            isLaserAction = true;
            isStunLaser = false;
            isCheckHealthLaser = true;
            TranEFLaser.transform.GetChild(0).gameObject.SetActive(true);
        }
        // The attack clip's mid-animation event fires the beam and its sound.
        if (e.Data.Name == "attack")
        {
            StartCoroutine(CreateLaser());
            SoundController.instance.PlayRandomSfx(SoundController.instance.boss2AttackLaser);
        }
        // Ending either the attack or the stun frees the laser head, so it can be picked again in
        // a later roll.
        if (e.Data.Name == "end_attack")
        {
            OnIdle();
            isRunlazer = false;
            isLaserAction = false;
        }
        if (e.Data.Name == "end_gethit")
        {
            OnIdle();
            isRunlazer = false;
            isLaserAction = false;
        }
        // Death finished; tells the game the boss is dead.
        if (e.Data.Name == "end_die")
        {
            GameController.instance.IsBossDie = true;
        }
    }

    /// <summary>
    /// Creep head events, following the same roam, charge, attack and free cycle as HandleEvent.
    /// </summary>
    void HandleEvent2(TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name == "end_die")
        {
            GameController.instance.IsBossDie = true;
        }

        if (e.Data.Name == "end_roam")
        {
            if (isRunCreate)
            {
                OnBeginAttack2();
            }
            else
            {
                OnIdle2();
            }
        }
        if (e.Data.Name == "end_begin_attack")
        {
            OnTu2();
            TimeStartTuCreate = Time.time;
            isCreateAction = true;
            isStunCreate = false;
            isChekcHealthCreate = true;
            TranEFCreate.transform.GetChild(0).gameObject.SetActive(true);
        }
        if (e.Data.Name == "attack")
        {
            // Spawns CountCreep / 4 creeps using integer division, mirrored by the (-1, 1, 1)
            // scale. For example, a CountCreep of 10 spawns 2, and any value below 4 spawns none.
            InstanceCreep(currentCreate.Creep, LstTranCrep[0].transform.position, new Vector3(-1, 1, 1), "Boss", -1, LstBoxLocation[0], 1, currentCreate.CountCreep / 4);
            StartCoroutine(DraCreateAttack());
            SoundController.instance.PlayRandomSfx(SoundController.instance.boss2AttackCreate);
        }
        // Attack or stun end frees the creep head for later rolls.
        if (e.Data.Name == "end_attack")
        {
            OnIdle2();
            isRunCreate = false;
            isCreateAction = false;
        }
        if (e.Data.Name == "end_gethit")
        {
            OnIdle2();
            isRunCreate = false;
            isCreateAction = false;
        }

    }

    /// <summary>
    /// Shows the spawn flash effect (child 1 of TranEFCreate) for half a second.
    /// </summary>
    IEnumerator DraCreateAttack()
    {
        TranEFCreate.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        TranEFCreate.transform.GetChild(1).gameObject.SetActive(false);

    }

    /// <summary>
    /// Direct-hit head events, following the same cycle as HandleEvent.
    /// </summary>
    void HandleEvent3(TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name == "end_die")
        {
            GameController.instance.IsBossDie = true;
        }
        if (e.Data.Name == "end_roam")
        {
            if (isRunAttack)
            {
                OnBeginAttack3();
            }
            else
            {
                OnIdle3();
            }
        }
        if (e.Data.Name == "end_begin_attack")
        {
            OnTu3();
            TimeStartTuAttack = Time.time;
            isAttaclAction = true;
            isStunAttack = false;
            isCheckHealthAttack = true;
            TranEFAttack.transform.GetChild(0).gameObject.SetActive(true);
        }
        if (e.Data.Name == "attack")
        {
            // Damage is applied at the attack event itself; no projectile is spawned.
            PlayerController.instance.TakeDamageforPlayer(currentAttack.Dame);
            SoundController.instance.PlayRandomSfx(SoundController.instance.boss2Attack);
        }
        // Attack or stun end frees this head for later rolls.
        if (e.Data.Name == "end_attack")
        {
            OnIdle3();
            isRunAttack = false;
            isAttaclAction = false;
        }
        if (e.Data.Name == "end_gethit")
        {
            OnIdle3();
            isRunAttack = false;
            isAttaclAction = false;
        }
    }

    #endregion

    #region Animation Dra1

    /// <summary>
    /// Every On* method below follows one pattern: it acts only when its own flag is false, plays
    /// its clip on track 0, sets its flag, clears the others and sets TimeScale back to 1. Idle
    /// loops until another state replaces it.
    /// </summary>
    void OnIdle()
    {
        if (!isIdle)
        {
            Dra1.state.SetAnimation(0, "idle", true);
            isIdle = true;
            isDeath = false;
            isGetHit = false;
            isBegin = false;
            isAttack = false;
            isRoam = false;
            isBeginAttack = false;
            isTu = false;
            Dra1.state.TimeScale = 1;
        }
    }

    /// <summary>
    /// The begin clip loops, and the appear sound plays only on the first call, because the flag
    /// blocks later calls from ShowAppear.
    /// </summary>
    void OnBegin()
    {
        if (!isBegin)
        {
            Dra1.state.SetAnimation(0, "begin", true);
            isIdle = false;
            isDeath = false;
            isGetHit = false;
            isBegin = true;
            isAttack = false;
            isRoam = false;
            isBeginAttack = false;
            isTu = false;
            Dra1.state.TimeScale = 1;
            SoundController.instance.PlayRandomSfx(SoundController.instance.boss2Appear);
        }

    }

    /// <summary>
    /// Stun plays gethit once, and its end_gethit event returns the head to idle. bossStun is
    /// switched off and on again so it restarts even if it is already active.
    /// </summary>
    void OnStun()
    {
        if (!isGetHit)
        {
            Dra1.state.SetAnimation(0, "gethit", false);
            bossStun.SetActive(false);
            bossStun.SetActive(true);
            isIdle = false;
            isDeath = false;
            isGetHit = true;
            isBegin = false;
            isAttack = false;
            isRoam = false;
            isBeginAttack = false;
            isTu = false;
            Dra1.state.TimeScale = 1;
            SoundController.instance.PlayRandomSfx(SoundController.instance.boss2Stun);
        }


    }

    /// <summary>
    /// Setting every flag true leaves death as the final animation for this head. StopAllCoroutines
    /// stops every coroutine on this component, including pending laser and flash steps.
    /// </summary>
    void OnDie()
    {
        if (!isDeath)
        {
            Dra1.state.SetAnimation(0, "death", false);
            isIdle = true;
            isDeath = true;
            isGetHit = true;
            isBegin = true;
            isAttack = true;
            isRoam = true;
            isBeginAttack = true;
            isTu = true;
            Dra1.state.TimeScale = 1;
            EFBossDie.SetActive(true);
            StopAllCoroutines();
            SoundController.instance.PlayRandomSfx(SoundController.instance.boss2Die);
        }
    }

    /// <summary>
    /// Hides the charge effect as the attack starts; the attack clip's own events then deal damage
    /// and end the skill.
    /// </summary>
    void OnAttack()
    {
        if (!isAttack)
        {
            Dra1.state.SetAnimation(0, "attack", false);
            isIdle = false;
            isDeath = false;
            isGetHit = false;
            isBegin = false;
            isAttack = true;
            isRoam = false;
            isBeginAttack = false;
            isTu = false;
            Dra1.state.TimeScale = 1;
            TranEFLaser.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Roam plays once, and HandleEvent depends on its end_roam event to move on to begin_attack or
    /// idle.
    /// </summary>
    void OnRoam()
    {
        if (!isRoam)
        {
            Dra1.state.SetAnimation(0, "roam", false);
            isIdle = false;
            isDeath = false;
            isGetHit = false;
            isBegin = false;
            isAttack = false;
            isRoam = true;
            isBeginAttack = false;
            isTu = false;
            Dra1.state.TimeScale = 1;
        }
    }

    /// <summary>
    /// Plays once, and its end_begin_attack event starts the charge.
    /// </summary>
    void OnBeginAttack()
    {
        if (!isBeginAttack)
        {
            Dra1.state.SetAnimation(0, "begin_attack", false);
            isIdle = false;
            isDeath = false;
            isGetHit = false;
            isBegin = false;
            isAttack = false;
            isRoam = false;
            isBeginAttack = true;
            isTu = false;
            Dra1.state.TimeScale = 1;
        }
    }

    /// <summary>
    /// The charge animation loops until Update fires the attack or a stun replaces it.
    /// </summary>
    void OnTu()
    {
        if (!isTu)
        {
            Dra1.state.SetAnimation(0, "tu", true);
            isIdle = false;
            isDeath = false;
            isGetHit = false;
            isBegin = false;
            isAttack = false;
            isRoam = false;
            isBeginAttack = false;
            isTu = true;
            Dra1.state.TimeScale = 1;
        }
    }

    #endregion

    #region Animation Dra2

    /// <summary>
    /// Dra2's versions also mirror most animations onto EFDragon.
    /// </summary>
    void OnIdle2()
    {
        if (!isIdle2)
        {
            Dra2.state.SetAnimation(0, "idle", true);
            EFDragon.state.SetAnimation(0, "idle", true);
            isIdle2 = true;
            isDeath2 = false;
            isGetHit2 = false;
            isBegin2 = false;
            isAttack2 = false;
            isRoam2 = false;
            isBeginAttack2 = false;
            isTu2 = false;
            Dra2.state.TimeScale = 1;
        }
    }

    void OnBegin2()
    {
        if (!isBegin2)
        {
            // Unlike Dra1 and Dra3, Dra2's begin clip does not loop, while EFDragon's does.
            Dra2.state.SetAnimation(0, "begin", false);
            EFDragon.state.SetAnimation(0, "begin", true);
            isIdle2 = false;
            isDeath2 = false;
            isGetHit2 = false;
            isBegin2 = true;
            isAttack2 = false;
            isRoam2 = false;
            isBeginAttack2 = false;
            isTu2 = false;
            Dra2.state.TimeScale = 1;
        }

    }

    void OnStun2()
    {
        if (!isGetHit2)
        {
            Dra2.state.SetAnimation(0, "gethit", false);
            EFDragon.state.SetAnimation(0, "gethit", true);
            bossStun.SetActive(false);
            bossStun.SetActive(true);
            isIdle2 = false;
            isDeath2 = false;
            isGetHit2 = true;
            isBegin2 = false;
            isAttack2 = false;
            isRoam2 = false;
            isBeginAttack2 = false;
            isTu2 = false;
            Dra2.state.TimeScale = 1;
            SoundController.instance.PlayRandomSfx(SoundController.instance.boss2Stun);
        }


    }

    /// <summary>
    /// Ends Dra2 and EFDragon on death, shows the death effect and stops this component's
    /// coroutines.
    /// </summary>
    void OnDie2()
    {
        if (!isDeath2)
        {
            Dra2.state.SetAnimation(0, "death", false);
            EFDragon.state.SetAnimation(0, "death", true);
            isIdle2 = true;
            isDeath2 = true;
            isGetHit2 = true;
            isBegin2 = true;
            isAttack2 = true;
            isRoam2 = true;
            isBeginAttack2 = false;
            isTu2 = false;
            Dra2.state.TimeScale = 1;
            EFBossDie.SetActive(true);
            StopAllCoroutines();
            SoundController.instance.PlayRandomSfx(SoundController.instance.boss2Die);
        }
    }

    /// <summary>
    /// Hides the creep charge effect as the attack starts; the attack event then spawns the creeps.
    /// </summary>
    void OnAttack2()
    {
        if (!isAttack2)
        {
            Dra2.state.SetAnimation(0, "attack", false);
            EFDragon.state.SetAnimation(0, "attack", true);
            isIdle2 = false;
            isDeath2 = false;
            isGetHit2 = false;
            isBegin2 = false;
            isAttack2 = true;
            isRoam2 = false;
            isBeginAttack2 = false;
            isTu2 = false;
            Dra2.state.TimeScale = 1;
            TranEFCreate.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    void OnRoam2()
    {
        if (!isRoam2)
        {
            Dra2.state.SetAnimation(0, "roam", false);
            EFDragon.state.SetAnimation(0, "roam", true);
            isIdle2 = false;
            isDeath2 = false;
            isGetHit2 = false;
            isBegin2 = false;
            isAttack2 = false;
            isRoam2 = true;
            isBeginAttack2 = false;
            isTu2 = false;
            Dra2.state.TimeScale = 1;
        }
    }

    /// <summary>
    /// Only Dra2 changes here; EFDragon keeps playing its roam.
    /// </summary>
    void OnBeginAttack2()
    {
        if (!isBeginAttack2)
        {
            Dra2.state.SetAnimation(0, "begin_attack", false);
            isIdle2 = false;
            isDeath2 = false;
            isGetHit2 = false;
            isBegin2 = false;
            isAttack2 = false;
            isRoam2 = false;
            isBeginAttack2 = true;
            isTu2 = false;
            Dra2.state.TimeScale = 1;
        }
    }

    void OnTu2()
    {
        if (!isTu2)
        {
            Dra2.state.SetAnimation(0, "tu", true);
            isIdle2 = false;
            isDeath2 = false;
            isGetHit2 = false;
            isBegin2 = false;
            isAttack2 = false;
            isRoam2 = false;
            isBeginAttack2 = false;
            isTu2 = true;
            Dra2.state.TimeScale = 1;
        }
    }

    #endregion

    #region Animation Dra3

    /// <summary>
    /// Dra3's versions follow the same flag pattern as Dra1's, with no effect skeleton.
    /// </summary>
    void OnIdle3()
    {
        if (!isIdle3)
        {
            Dra3.state.SetAnimation(0, "idle", true);
            isIdle3 = true;
            isDeath3 = false;
            isGetHit3 = false;
            isBegin3 = false;
            isAttack3 = false;
            isRoam3 = false;
            isBeginAttack3 = false;
            isTu3 = false;
            Dra3.state.TimeScale = 1;
        }
    }

    void OnBegin3()
    {
        if (!isBegin3)
        {
            Dra3.state.SetAnimation(0, "begin", true);
            isIdle3 = false;
            isDeath3 = false;
            isGetHit3 = false;
            isBegin3 = true;
            isAttack3 = false;
            isRoam3 = false;
            isBeginAttack3 = false;
            isTu3 = false;
            Dra3.state.TimeScale = 1;
        }

    }

    /// <summary>
    /// Stuns the direct-hit head, restarting bossStun and playing the stun sound.
    /// </summary>
    void OnStun3()
    {
        if (!isGetHit3)
        {
            Dra3.state.SetAnimation(0, "gethit", false);
            bossStun.SetActive(false);
            bossStun.SetActive(true);
            isIdle3 = false;
            isDeath3 = false;
            isGetHit3 = true;
            isBegin3 = false;
            isAttack3 = false;
            isRoam3 = false;
            isBeginAttack3 = false;
            isTu3 = false;
            Dra3.state.TimeScale = 1;
            SoundController.instance.PlayRandomSfx(SoundController.instance.boss2Stun);
        }


    }

    /// <summary>
    /// Ends Dra3 on death with every flag set true, as OnDie does for Dra1.
    /// </summary>
    void OnDie3()
    {
        if (!isDeath3)
        {
            Dra3.state.SetAnimation(0, "death", false);
            isIdle3 = true;
            isDeath3 = true;
            isGetHit3 = true;
            isBegin3 = true;
            isAttack3 = true;
            isRoam3 = true;
            isBeginAttack3 = true;
            isTu3 = true;
            Dra3.state.TimeScale = 1;
            EFBossDie.SetActive(true);
            StopAllCoroutines();
            SoundController.instance.PlayRandomSfx(SoundController.instance.boss2Die);
        }
    }

    /// <summary>
    /// Hides the direct-hit charge effect as the attack starts.
    /// </summary>
    void OnAttack3()
    {
        if (!isAttack3)
        {
            Dra3.state.SetAnimation(0, "attack", false);
            isIdle3 = false;
            isDeath3 = false;
            isGetHit3 = false;
            isBegin3 = false;
            isAttack3 = true;
            isRoam3 = false;
            isBeginAttack3 = false;
            isTu3 = false;
            Dra3.state.TimeScale = 1;
            TranEFAttack.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    void OnRoam3()
    {
        if (!isRoam3)
        {
            Dra3.state.SetAnimation(0, "roam", false);
            isIdle3 = false;
            isDeath3 = false;
            isGetHit3 = false;
            isBegin3 = false;
            isAttack3 = false;
            isRoam3 = true;
            isBeginAttack3 = false;
            isTu3 = false;
            Dra3.state.TimeScale = 1;
        }
    }

    void OnBeginAttack3()
    {
        if (!isBeginAttack3)
        {
            Dra3.state.SetAnimation(0, "begin_attack", false);
            isIdle3 = false;
            isDeath3 = false;
            isGetHit3 = false;
            isBegin3 = false;
            isAttack3 = false;
            isRoam3 = false;
            isBeginAttack3 = true;
            isTu3 = false;
            Dra3.state.TimeScale = 1;
        }
    }

    /// <summary>
    /// Loops until Update fires OnAttack3 or a stun replaces it.
    /// </summary>
    void OnTu3()
    {
        if (!isTu3)
        {
            Dra3.state.SetAnimation(0, "tu", true);
            isIdle3 = false;
            isDeath3 = false;
            isGetHit3 = false;
            isBegin3 = false;
            isAttack3 = false;
            isRoam3 = false;
            isBeginAttack3 = false;
            isTu3 = true;
            Dra3.state.TimeScale = 1;
        }
    }
    #endregion
}
