/*
 * Runs a boss made of a body and three sliding turrets through its appearance, its laser and
 * creep-wave turns, its stuns and its death. Update slides the boss in, then each frame picks a
 * turn by health tier, watches each charging part's head health, fires parts whose charge time is
 * up and checks for death. Spine events from the body and turret animations drive the rest:
 * end_begin_attack starts every running part charging together, attack events launch the beam
 * coroutines, and end events free the boss for the next turn. Stunning all four parts starts a
 * creep wave that teleports the boss to the other side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class Boss3Controller : BossController
{
    /// <summary>
    /// True while the boss is on its default side. SwapBos flips it, and every turret slide and
    /// reset negates the x of the positionVoi targets when it is false. StartCreate also reads it
    /// to pick the creep spawn point.
    /// </summary>
    public bool isRight = true;
    /// <summary>
    /// World positions for BossGO's children 1, 2 and 3: each Start value is where that turret sits
    /// hidden and each End value is where it sits shown. They are right-side values; the left side
    /// uses the same vectors with x negated, so an End of (5, 2, 0) becomes (-5, 2, 0).
    /// </summary>
    public Vector3 positionVoi1Start;
    public Vector3 positionVoi1End;
    public Vector3 positionVoi2Start;
    public Vector3 positionVoi2End;
    public Vector3 positionVoi3Start;
    public Vector3 positionVoi3End;
    [Header("Boss3")]
    public SkeletonAnimation BodyBoss;
    public SkeletonAnimation Voi1;
    public SkeletonAnimation Voi2;
    public SkeletonAnimation Voi3;
    [Header("Controller Boss")]
    public GameObject BoxHitBody;
    public GameObject BoxHitVoi1;
    public GameObject BoxHitVoi2;
    public GameObject BoxHitVoi3;
    /// <summary>
    /// Creep spawn points, one per side. StartCreate passes the one for the current side both as
    /// the spawn position and as each creep's LocationCheck.
    /// </summary>
    public GameObject TranCheckRight;
    public GameObject TranCheckLeft;
    /// <summary>
    /// Emitters under which DelayAppear parents the four beam instances, so each beam moves with
    /// its part.
    /// </summary>
    public GameObject TranEFLaser;
    public GameObject TranEFLasserVoi1;
    public GameObject TranEFLasserVoi2;
    public GameObject TranEFLasserVoi3;
    /// <summary>
    /// Beam prefabs, each instantiated once in DelayAppear. The code expects four children per
    /// instance: child 0 shows while charging, children 1 and 2 while firing, and child 3 at the
    /// end of a shot.
    /// </summary>
    public GameObject LaserGO;
    public GameObject LaserGOVoi1;
    public GameObject LaserGOVoi2;
    public GameObject LaserGOVoi3;

    /// <summary>
    /// Body animation guards. Each On* body method sets its own flag and clears the others, and
    /// skips its animation while its guard flag is already set, so per-frame callers start an
    /// animation only once. OnDeath sets all of them, which blocks every body animation afterwards.
    /// </summary>
    bool isIdle;
    bool isBegin;
    bool isDeath;
    bool isStun = false;
    bool isRoam;
    bool isTu;
    bool isBeginAttack;
    bool isAttackLaser;
    bool isIn;
    bool isOut;
    bool isStunLoop;
    bool isStunEnd;
    /// <summary>
    /// Per-turret animation guards with four states each (idle, attack, stun, tu), kept the same
    /// way as the body flags.
    /// </summary>
    bool isIdelVoi1;
    bool isAttackVoi1;
    bool isStunVoi1;
    bool isTuVoi1;
    bool isIdelVoi2;
    bool isAttackVoi2;
    bool isStunVoi2;
    bool isTuVoi2;
    bool isIdelVoi3;
    bool isAttackVoi3;
    bool isStunVoi3;
    bool isTuVoi3;
    float TimeStartAppear;
    bool isShowAppear;
    bool isEndAppear;
    /// <summary>
    /// Stays at 99999 until the end_begin event stores the real time, so Update's turn, head-health
    /// and death checks cannot run during the appearance. They start two seconds after that event.
    /// </summary>
    float timeEndAppear = 99999;
    /// <summary>
    /// Camera target point that ShowAppear walks from the origin toward tagetCamera while the boss
    /// slides in.
    /// </summary>
    Vector3 tgTaget = Vector3.zero;
    [Header("Side Boss3")]
    public IndextBoss3 currentBoss3;
    /// <summary>
    /// Start time of the last turn and the minimum gap before the next. The gap counts from when a
    /// turn is chosen, not from when it ends: with the 5 s default, a turn chosen at 20 s that ends
    /// at 27 s lets the next one start at once, while one that ends at 22 s makes the next wait
    /// until after 25 s.
    /// </summary>
    float TimeCurrentTurn = 0;
    float TimeNextTurn = 5;
    [HideInInspector]
    public List<GameObject> LissCrepp;
    [HideInInspector]
    public bool isRunlazer;
    [HideInInspector]
    public bool isRunlazerVoi1;
    [HideInInspector]
    public bool isRunlazerVoi2;
    [HideInInspector]
    public bool isRunlazerVoi3;
    [HideInInspector]
    public bool isRunCreate;
    /// <summary>
    /// Times at which each part began charging. Update fires a part on the first frame after this
    /// time plus the skill's TimeTuStart.
    /// </summary>
    float TimeStartTuLaser;
    float TimeStartTuCreate;
    float TimeStartTuLaserVoi1;
    float TimeStartTuLaserVoi2;
    float TimeStartTuLaserVoi3;
    [HideInInspector]
    public bool isLaserAction;
    [HideInInspector]
    public bool isLaserVoi1Action;
    [HideInInspector]
    public bool isLaserVoi2Action;
    [HideInInspector]
    public bool isLaserVoi3Action;
    [HideInInspector]
    public Boss3LaserSkill currentLaser;
    [HideInInspector]
    public Boss3LaserSkillVoi1 currentLaserVoi1;
    [HideInInspector]
    public Boss3LaserSkillVoi2 currentLaserVoi2;
    [HideInInspector]
    public Boss3LaserSkillVoi3 currentLaserVoi3;
    [HideInInspector]
    public Boss3CreateSkill currentCreate;
    [Header("100-60")]
    public int CountLaserLevel1;
    public float TimeNextRunTeleLv1;
    public List<GameObject> LaserBossLv1;
    public List<GameObject> LaserVoi1BossLv1;
    public List<GameObject> LaserVoi2BossLv1;
    public List<GameObject> LaserVoi3BossLv1;
    public List<GameObject> CreateCreepLv1;
    [Header("60-30")]
    public int CountLaserLevel2;
    public float TimeNextRunTeleLv2;
    public List<GameObject> LaserBossLv2;
    public List<GameObject> LaserVoi1BossLv2;
    public List<GameObject> LaserVoi2BossLv2;
    public List<GameObject> LaserVoi3BossLv2;
    public List<GameObject> CreateCreepLv2;
    [Header("30-0")]
    public int CountLaserLevel3;
    public float TimeNextRunTeleLv3;
    public List<GameObject> LaserBossLv3;
    public List<GameObject> LaserVoi1BossLv3;
    public List<GameObject> LaserVoi2BossLv3;
    public List<GameObject> LaserVoi3BossLv3;
    public List<GameObject> CreateCreepLv3;
    /// <summary>
    /// Head-health watch per part. It is set when the part starts charging and cleared when the
    /// part fires or a creep wave ends, so only a charging part can be stunned.
    /// </summary>
    bool isCheckHealthLaser;
    bool isCheckHealthLaserVoi1;
    bool isCheckHealthLaserVoi2;
    bool isCheckHealthLaserVoi3;
    /// <summary>
    /// Set when a part's head health is broken. Each stays set until that part charges again or a
    /// creep wave ends, so the four need not fall in the same turn. For example, body and turret 1
    /// stunned in one turn, then body, turret 2 and turret 3 in the next, leaves all four true.
    /// </summary>
    bool isStunLaser;
    bool isStunLaserVoi1;
    bool isStunLaserVoi2;
    bool isStunLaserVoi3;
    /// <summary>
    /// Slide requests for the turrets. Update runs HideAndShowVoi each frame while one is set,
    /// until the turret arrives and the flag is cleared.
    /// </summary>
    bool isShowVoi1;
    bool isShowVoi2;
    bool isShowVoi3;
    bool isHideVoi1;
    bool isHideVoi2;
    bool isHideVoi3;
    float timeRunTele;
    [HideInInspector]
    public bool isHitHeadVoi1;
    [HideInInspector]
    public bool isHitHeadVoi2;
    [HideInInspector]
    public bool isHitHeadVoi3;
    /// <summary>
    /// The single beam instance per part, created in DelayAppear and reused for every shot.
    /// </summary>
    GameObject LaserBody;
    GameObject LaserVoi1;
    GameObject LaserVoi2;
    GameObject LaserVoi3;
    /// <summary>
    /// Keep DelayAppear from building a beam instance more than once.
    /// </summary>
    bool isLaserHaving = false;
    bool isLaserHavingVoi1 = false;
    bool isLaserHavingVoi2 = false;
    bool isLaserHavingVoi3 = false;
    /// <summary>
    /// Random picks: tgRan indexes a template list, and tgRanVoi chooses which turret set joins a
    /// laser turn.
    /// </summary>
    int tgRan;
    int tgRanVoi;
    /// <summary>
    /// Runs on every enable. It takes the boss stats from the InfoBoss component, hides the boss
    /// and all hit boxes, and parks the three turrets at their unmirrored hidden positions.
    /// </summary>
    void OnEnable()
    {
        curentBoss = gameObject.GetComponent<InfoBoss>().currentBoss;
        BossGO.SetActive(false);
        BoxHitBody.SetActive(false);
        BoxHitVoi1.SetActive(false);
        BoxHitVoi2.SetActive(false);
        BoxHitVoi3.SetActive(false);
        BossGO.transform.GetChild(1).transform.position = positionVoi1Start;
        BossGO.transform.GetChild(2).transform.position = positionVoi2Start;
        BossGO.transform.GetChild(3).transform.position = positionVoi3Start;
    }
    /// <summary>
    /// Only starts the delayed appearance; the boss stays hidden until DelayAppear's wait is over.
    /// </summary>
    void Start()
    {
        StartCoroutine(DelayAppear());
    }
    /// <summary>
    /// Per-frame driver with a fixed order: appearance or the turn, head and death checks first,
    /// then each part's fire check, then the creep-wave trigger, then the turret slides, then the
    /// shake. CheckHealthHead runs before the wave trigger, so the frame that marks the last part
    /// stunned also starts the wave.
    /// </summary>
    void Update()
    {
        if (isShowAppear)
        {
            ShowAppear();
        }
        else if(Time.time > timeEndAppear + 2.0f && !isDeath)
        {
            CheckBossControllHealthLevel();
            CheckHealthHead();
            CheckBossDie();
        }
        // Fires the body once its charge time is up. For example, a charge started at 10 s with
        // TimeTuStart 3 fires on the first frame after 13 s. isRunlazer is tested first, so
        // currentLaser is read only while a run is active. Closing the head check here means the
        // body cannot be stunned after it fires.
        if (isRunlazer && TimeStartTuLaser + currentLaser.TimeTuStart < Time.time && isLaserAction && !isStunLaser)
        {
            OnAttackLaser();
            isLaserAction = false;
            isCheckHealthLaser = false;
            BoxHitBody.transform.GetChild(0).gameObject.SetActive(false);
        }
        // Same firing rule for turret 1, with its own start time, skill copy and stun flag.
        if (isRunlazerVoi1 && TimeStartTuLaserVoi1 + currentLaserVoi1.TimeTuStart < Time.time && isLaserVoi1Action && !isStunLaserVoi1)
        {
            OnAttackVoi1();
            isLaserVoi1Action = false;
            isCheckHealthLaserVoi1 = false;
            BoxHitVoi1.transform.GetChild(0).gameObject.SetActive(false);
        }
        // Same firing rule for turret 2.
        if (isRunlazerVoi2 && TimeStartTuLaserVoi2 + currentLaserVoi2.TimeTuStart < Time.time && isLaserVoi2Action && !isStunLaserVoi2)
        {
            OnAttackVoi2();
            isLaserVoi2Action = false;
            isCheckHealthLaserVoi2 = false;
            BoxHitVoi2.transform.GetChild(0).gameObject.SetActive(false);
        }
        // Same firing rule for turret 3.
        if (isRunlazerVoi3 && TimeStartTuLaserVoi3 + currentLaserVoi3.TimeTuStart < Time.time && isLaserVoi3Action && !isStunLaserVoi3)
        {
            OnAttackVoi3();
            isLaserVoi3Action = false;
            isCheckHealthLaserVoi3 = false;
            BoxHitVoi3.transform.GetChild(0).gameObject.SetActive(false);
        }
        // With all four parts stunned and no wave running, a creep wave for the current health
        // tier starts. The tier bounds match CheckBossControllHealthLevel. StartCreate sets
        // isRunCreate, which keeps this from firing again on the next frame.
        if (isStunLaser && isStunLaserVoi1 && isStunLaserVoi2 && isStunLaserVoi3 && !isRunCreate)
        {
            if (curentBoss.HealthPoint / curentBoss.MaxHealthPoint > 0.6)
            {
                tgRan = Random.Range(0, CreateCreepLv1.Count);
                StartCreate(CreateCreepLv1[tgRan].GetComponent<Boss3CreateController>().current);
            }
            else if (curentBoss.HealthPoint / curentBoss.MaxHealthPoint > 0.3 && curentBoss.HealthPoint / curentBoss.MaxHealthPoint <= 0.6)
            {
                tgRan = Random.Range(0, CreateCreepLv2.Count);
                StartCreate(CreateCreepLv2[tgRan].GetComponent<Boss3CreateController>().current);
            }
            else
            {
                tgRan = Random.Range(0, CreateCreepLv3.Count);
                StartCreate(CreateCreepLv3[tgRan].GetComponent<Boss3CreateController>().current);
            }

        }
        // If a show and a hide are both pending for one turret, the show step runs first and the
        // hide step then moves the turret back in the same frame.
        if (isShowVoi1)
        {
            HideAndShowVoi1(true);
        }
        if (isShowVoi2)
        {
            HideAndShowVoi2(true);
        }   
        if (isShowVoi3)
        {
            HideAndShowVoi3(true);
        }
        if (isHideVoi1)
        {
            HideAndShowVoi1(false);
        }
        if (isHideVoi2)
        {
            HideAndShowVoi2(false);
        }
        if (isHideVoi3)
        {
            HideAndShowVoi3(false);
        }
        // Shakes the boss while shakeTimer is at or above zero: each frame adds a random offset
        // within a circle of radius shakeAmount and counts the timer down by the frame time.
        if (shakeTimer >= 0)
        {
            Vector2 shakePos = Random.insideUnitCircle * shakeAmount;
            BossGO.transform.position = new Vector3(BossGO.transform.position.x + shakePos.x, BossGO.transform.position.y + shakePos.y, BossGO.transform.position.z);
            shakeTimer -= Time.deltaTime;
        }
    }
    /// <summary>
    /// Warns the player and shakes the camera through the delay, then shows the boss at
    /// StartPosBoss and starts the slide-in. The camera shake gets the delay divided by 1.8, so a
    /// 3.6 s delay passes 2. The Spine mixes, event subscriptions and beam instances are set up in
    /// the same step that sets isShowAppear, so they are ready before the next Update plays the
    /// begin animation whose events they handle.
    /// </summary>
    IEnumerator DelayAppear()
    {
        UIPlayController.instance.ShowBossWarning();
        CameraFollow.SakeCamera(0.05f, curentBoss.TimeDelayAppear / 1.8f);
        yield return new WaitForSeconds(curentBoss.TimeDelayAppear);
        BossGO.SetActive(true);
        BossGO.transform.position = StartPosBoss;
        TimeStartAppear = Time.time;
        isShowAppear = true;
        SakeBossGO(0.05f, curentBoss.TimeAppear);
        CameraFollow.SakeCamera(0.01f, curentBoss.TimeAppear);
        // Crossfade times in seconds between body animations: 0.2 s for most pairs and none from
        // begin to idle or from in to out. Pairs not listed fall back to the skeleton data's
        // default mix.
        BodyBoss.state.Data.SetMix("begin", "attack_laze_2", 0.2f);
        BodyBoss.state.Data.SetMix("begin", "begin_attack", 0.2f);
        BodyBoss.state.Data.SetMix("begin", "idle", 0f);
        BodyBoss.state.Data.SetMix("begin", "in", 0.2f);
        BodyBoss.state.Data.SetMix("begin", "out", 0.2f);
        BodyBoss.state.Data.SetMix("begin", "roam", 0.2f);
        BodyBoss.state.Data.SetMix("begin", "begin_stun", 0.2f);
        BodyBoss.state.Data.SetMix("begin", "tu_body", 0.2f);
        BodyBoss.state.Data.SetMix("attack_laze_2", "begin_attack", 0.2f);
        BodyBoss.state.Data.SetMix("attack_laze_2", "idle", 0.2f);
        BodyBoss.state.Data.SetMix("attack_laze_2", "in", 0.2f);
        BodyBoss.state.Data.SetMix("attack_laze_2", "out", 0.2f);
        BodyBoss.state.Data.SetMix("attack_laze_2", "roam", 0.2f);
        BodyBoss.state.Data.SetMix("attack_laze_2", "begin_stun", 0.2f);
        BodyBoss.state.Data.SetMix("attack_laze_2", "tu_body", 0.2f);
        BodyBoss.state.Data.SetMix("attack_laze_2", "death", 0.2f);
        BodyBoss.state.Data.SetMix("begin_attack", "death", 0.2f);
        BodyBoss.state.Data.SetMix("begin_attack", "attack_laze_2", 0.2f);
        BodyBoss.state.Data.SetMix("begin_attack", "idle", 0.2f);
        BodyBoss.state.Data.SetMix("begin_attack", "in", 0.2f);
        BodyBoss.state.Data.SetMix("begin_attack", "out", 0.2f);
        BodyBoss.state.Data.SetMix("begin_attack", "roam", 0.2f);
        BodyBoss.state.Data.SetMix("begin_attack", "begin_stun", 0.2f);
        BodyBoss.state.Data.SetMix("begin_attack", "tu_body", 0.2f);
        BodyBoss.state.Data.SetMix("idle", "tu_body", 0.2f);
        BodyBoss.state.Data.SetMix("idle", "begin_attack", 0.2f);
        BodyBoss.state.Data.SetMix("idle", "in", 0.2f);
        BodyBoss.state.Data.SetMix("idle", "out", 0.2f);
        BodyBoss.state.Data.SetMix("idle", "roam", 0.2f);
        BodyBoss.state.Data.SetMix("idle", "begin_stun", 0.2f);
        BodyBoss.state.Data.SetMix("in", "out", 0f);
        BodyBoss.state.Data.SetMix("in", "idle", 0.2f);
        BodyBoss.state.Data.SetMix("in", "roam", 0.2f);
        BodyBoss.state.Data.SetMix("in", "begin_stun", 0.2f);
        BodyBoss.state.Data.SetMix("in", "tu_body", 0.2f);
        BodyBoss.state.Data.SetMix("in", "death", 0.2f);
        BodyBoss.state.Data.SetMix("out", "death", 0.2f);
        BodyBoss.state.Data.SetMix("out", "begin_attack", 0.2f);
        BodyBoss.state.Data.SetMix("out", "death", 0.2f);
        BodyBoss.state.Data.SetMix("out", "idle", 0.2f);
        BodyBoss.state.Data.SetMix("out", "roam", 0.2f);
        BodyBoss.state.Data.SetMix("out", "begin_stun", 0.2f);
        BodyBoss.state.Data.SetMix("out", "tu_body", 0.2f);
        BodyBoss.state.Data.SetMix("stun_loop", "death", 0.2f);
        BodyBoss.state.Data.SetMix("stun_loop", "begin_attack", 0.2f);
        BodyBoss.state.Data.SetMix("stun_loop", "death", 0.2f);
        BodyBoss.state.Data.SetMix("stun_loop", "idle", 0.2f);
        BodyBoss.state.Data.SetMix("stun_loop", "roam", 0.2f);
        BodyBoss.state.Data.SetMix("stun_loop", "end_stun", 0.2f);
        BodyBoss.state.Data.SetMix("stun_loop", "tu_body", 0.2f);

        BodyBoss.state.Data.SetMix("end_stun", "death", 0.2f);
        BodyBoss.state.Data.SetMix("end_stun", "begin_attack", 0.2f);
        BodyBoss.state.Data.SetMix("end_stun", "death", 0.2f);
        BodyBoss.state.Data.SetMix("end_stun", "idle", 0.2f);
        BodyBoss.state.Data.SetMix("end_stun", "roam", 0.2f);
        BodyBoss.state.Data.SetMix("end_stun", "end_stun", 0.2f);
        BodyBoss.state.Data.SetMix("end_stun", "tu_body", 0.2f);
        // Clears every body guard so the first On* call is not skipped.
        isBegin = false;
        isIdle = false;
        isDeath = false;
        isStun = false;
        isStunLoop = false;
        isStunEnd = false;
        isRoam = false;
        isTu = false;
        isBeginAttack = false;
        isIn = false;
        isOut = false;
        isAttackLaser = false;
        // From here on, body animation events reach HandleEvent.
        BodyBoss.state.Event += HandleEvent;

        // Each turret gets a 0.2 s crossfade between each pair of its four animations, plus its
        // own event handler.
        Voi1.state.Data.SetMix("attack", "idle", 0.2f);
        Voi1.state.Data.SetMix("attack", "stun", 0.2f);
        Voi1.state.Data.SetMix("attack", "tu", 0.2f);
        Voi1.state.Data.SetMix("idle", "attack", 0.2f);
        Voi1.state.Data.SetMix("idle", "stun", 0.2f);
        Voi1.state.Data.SetMix("idle", "tu", 0.2f);
        Voi1.state.Data.SetMix("tu", "attack", 0.2f);
        Voi1.state.Data.SetMix("tu", "stun", 0.2f);
        Voi1.state.Data.SetMix("tu", "idle", 0.2f);
        Voi1.state.Data.SetMix("stun", "attack", 0.2f);
        Voi1.state.Data.SetMix("stun", "tu", 0.2f);
        Voi1.state.Data.SetMix("stun", "idle", 0.2f);
        Voi1.state.Event += HandleEventVoi1;

        Voi2.state.Data.SetMix("attack", "idle", 0.2f);
        Voi2.state.Data.SetMix("attack", "stun", 0.2f);
        Voi2.state.Data.SetMix("attack", "tu", 0.2f);
        Voi2.state.Data.SetMix("idle", "attack", 0.2f);
        Voi2.state.Data.SetMix("idle", "stun", 0.2f);
        Voi2.state.Data.SetMix("idle", "tu", 0.2f);
        Voi2.state.Data.SetMix("tu", "attack", 0.2f);
        Voi2.state.Data.SetMix("tu", "stun", 0.2f);
        Voi2.state.Data.SetMix("tu", "idle", 0.2f);
        Voi2.state.Data.SetMix("stun", "attack", 0.2f);
        Voi2.state.Data.SetMix("stun", "tu", 0.2f);
        Voi2.state.Data.SetMix("stun", "idle", 0.2f);
        Voi2.state.Event += HandleEventVoi2;

        Voi3.state.Data.SetMix("attack", "idle", 0.2f);
        Voi3.state.Data.SetMix("attack", "stun", 0.2f);
        Voi3.state.Data.SetMix("attack", "tu", 0.2f);
        Voi3.state.Data.SetMix("idle", "attack", 0.2f);
        Voi3.state.Data.SetMix("idle", "stun", 0.2f);
        Voi3.state.Data.SetMix("idle", "tu", 0.2f);
        Voi3.state.Data.SetMix("tu", "attack", 0.2f);
        Voi3.state.Data.SetMix("tu", "stun", 0.2f);
        Voi3.state.Data.SetMix("tu", "idle", 0.2f);
        Voi3.state.Data.SetMix("stun", "attack", 0.2f);
        Voi3.state.Data.SetMix("stun", "tu", 0.2f);
        Voi3.state.Data.SetMix("stun", "idle", 0.2f); 
        Voi3.state.Event += HandleEventVoi3;

        // Camera bounds to the right and top for this fight.
        CameraFollow.instance.MaxRightPos = -3.4f;
        CameraFollow.instance.MaxTopPos = 5.5f;
        // Each beam is created at its emitter's world position, moved under the emitter, turned to
        // a fixed angle about z (-33, -90, 0 and 30 degrees for the body and turrets 1 to 3) and
        // hidden until a charge shows it.
        if (!isLaserHaving)
        {
            LaserBody = Instantiate(LaserGO, new Vector3(TranEFLaser.transform.position.x, TranEFLaser.transform.position.y, TranEFLaser.transform.position.z), Quaternion.identity, transform);
            LaserBody.transform.parent = TranEFLaser.transform;
            isLaserHaving = true;
            LaserBody.transform.eulerAngles = new Vector3(0, 0, -33);
            LaserBody.transform.localScale = new Vector3(1.0f, 1, 1);
            LaserBody.SetActive(false);
        }
        if (!isLaserHavingVoi1)
        {
            LaserVoi1 = Instantiate(LaserGOVoi1, new Vector3(TranEFLasserVoi1.transform.position.x, TranEFLasserVoi1.transform.position.y, TranEFLasserVoi1.transform.position.z), Quaternion.identity, transform);
            LaserVoi1.transform.parent = TranEFLasserVoi1.transform;
            isLaserHavingVoi1 = true;
            LaserVoi1.transform.eulerAngles = new Vector3(0, 0, -90);
            LaserVoi1.transform.localScale = new Vector3(1.0f, 1, 1);
            LaserVoi1.SetActive(false);
        }
        if (!isLaserHavingVoi2)
        {
            LaserVoi2 = Instantiate(LaserGOVoi2, new Vector3(TranEFLasserVoi2.transform.position.x, TranEFLasserVoi2.transform.position.y, TranEFLasserVoi2.transform.position.z), Quaternion.identity, transform);
            LaserVoi2.transform.parent = TranEFLasserVoi2.transform;
            isLaserHavingVoi2 = true;
            LaserVoi2.transform.eulerAngles = new Vector3(0, 0, 0);
            LaserVoi2.transform.localScale = new Vector3(1.0f, 1, 1);
            LaserVoi2.SetActive(false);
        }
        if (!isLaserHavingVoi3)
        {
            LaserVoi3 = Instantiate(LaserGOVoi3, new Vector3(TranEFLasserVoi3.transform.position.x, TranEFLasserVoi3.transform.position.y, TranEFLasserVoi3.transform.position.z), Quaternion.identity, transform);
            LaserVoi3.transform.parent = TranEFLasserVoi3.transform;
            isLaserHavingVoi3 = true;
            LaserVoi3.transform.eulerAngles = new Vector3(0, 0, 30);
            LaserVoi3.transform.localScale = new Vector3(1.0f, 1, 1);
            LaserVoi3.SetActive(false);
        }
    }
    /// <summary>
    /// Called every frame of the appearance; OnBegin's guard means the begin animation starts only
    /// on the first call. Each frame adds a camera point at two thirds of the boss position raised
    /// one unit, so a boss at (6, 0, 0) adds (4, 0.67, 0). It then steps the boss toward EndPosBoss
    /// and the camera target toward tagetCamera at SpeedAppear units per second. The appearance
    /// ends on the end_begin event, not on arrival.
    /// </summary>
    void ShowAppear()
    {
        OnBegin();
        CameraFollow.LstPositionBoss.Add((BossGO.transform.position + new Vector3(0, 1)) * 2.0f / 3.0f);
        BossGO.transform.position = Vector3.MoveTowards(BossGO.transform.position, EndPosBoss, curentBoss.SpeedAppear *Time.deltaTime);
        tgTaget = Vector3.MoveTowards(tgTaget, tagetCamera.position, curentBoss.SpeedAppear * Time.deltaTime);
        CameraFollow.TargetBoss.transform.position = tgTaget;
    }
    /// <summary>
    /// Mirrors the boss by negating BossGO's x scale, mirrors the camera target's x about zero and
    /// flips isRight. The end_out event calls it between the out and in halves of a teleport.
    /// </summary>
    void SwapBos()
    {
        BossGO.transform.localScale = new Vector3(-BossGO.transform.localScale.x, BossGO.transform.localScale.y, BossGO.transform.localScale.z);
        CameraFollow.TargetBoss.transform.position = new Vector3(-CameraFollow.TargetBoss.transform.position.x, CameraFollow.TargetBoss.transform.position.y, CameraFollow.TargetBoss.transform.position.z);
        isRight = !isRight;
    }
    /// <summary>
    /// Moves turret 1 (BossGO child 1) one step per call. Showing moves it at 25 units per second
    /// toward End and enables its hit box on arrival; hiding moves it at 55 back to Start and
    /// disables the box. Within 0.2 units it snaps to the target and clears its request flag. On
    /// the left side the target's x is negated. A 10-unit path takes about 0.4 s to show and 0.18 s
    /// to hide.
    /// </summary>
    void HideAndShowVoi1(bool isShow)
    {
        if (isShow)
        {
            if (isRight)
            {
                BossGO.transform.GetChild(1).transform.position = Vector3.MoveTowards(BossGO.transform.GetChild(1).transform.position, positionVoi1End, 25 * Time.deltaTime);
                if (Vector3.Distance(BossGO.transform.GetChild(1).transform.position, positionVoi1End) < 0.2f)
                {
                    BossGO.transform.GetChild(1).transform.position = positionVoi1End;
                    BoxHitVoi1.SetActive(true);
                    isShowVoi1 = false;
                }
            }
            else
            {
                Vector3 tgPos = new Vector3(-positionVoi1End.x, positionVoi1End.y, positionVoi1End.z);
                BossGO.transform.GetChild(1).transform.position = Vector3.MoveTowards(BossGO.transform.GetChild(1).transform.position, tgPos, 25 * Time.deltaTime);
                if (Vector3.Distance(BossGO.transform.GetChild(1).transform.position, tgPos) < 0.2f)
                {
                    BossGO.transform.GetChild(1).transform.position = tgPos;
                    BoxHitVoi1.SetActive(true);
                    isShowVoi1 = false;
                }
            }

        }
        else
        {
            if (isRight)
            {
                BossGO.transform.GetChild(1).transform.position = Vector3.MoveTowards(BossGO.transform.GetChild(1).transform.position, positionVoi1Start, 55 * Time.deltaTime);
                if (Vector3.Distance(BossGO.transform.GetChild(1).transform.position, positionVoi1Start) < 0.2f)
                {
                    BossGO.transform.GetChild(1).transform.position = positionVoi1Start;
                    BoxHitVoi1.SetActive(false);
                    isHideVoi1 = false;
                }
            }
            else
            {
                Vector3 tgPos = new Vector3(-positionVoi1Start.x, positionVoi1Start.y, positionVoi1Start.z);
                BossGO.transform.GetChild(1).transform.position = Vector3.MoveTowards(BossGO.transform.GetChild(1).transform.position, tgPos, 55 * Time.deltaTime);
                if (Vector3.Distance(BossGO.transform.GetChild(1).transform.position, tgPos) < 0.2f)
                {
                    BossGO.transform.GetChild(1).transform.position = tgPos;
                    BoxHitVoi1.SetActive(false);
                    isHideVoi1 = false;
                }
            }
        }
        
    }
    /// <summary>
    /// Same slide for turret 2 (BossGO child 2), with its own positions, hit box and flags.
    /// </summary>
    void HideAndShowVoi2(bool isShow)
    {
        if (isShow)
        {
            if (isRight)
            {
                BossGO.transform.GetChild(2).transform.position = Vector3.MoveTowards(BossGO.transform.GetChild(2).transform.position, positionVoi2End, 25 * Time.deltaTime);
                if (Vector3.Distance(BossGO.transform.GetChild(2).transform.position, positionVoi2End) < 0.2f)
                {
                    BossGO.transform.GetChild(2).transform.position = positionVoi2End;
                    BoxHitVoi2.SetActive(true);
                    isShowVoi2 = false;
                }
            }
            else
            {
                Vector3 tgPos = new Vector3(-positionVoi2End.x, positionVoi2End.y, positionVoi2End.z);
                BossGO.transform.GetChild(2).transform.position = Vector3.MoveTowards(BossGO.transform.GetChild(2).transform.position, tgPos, 25 * Time.deltaTime);
                if (Vector3.Distance(BossGO.transform.GetChild(2).transform.position, tgPos) < 0.2f)
                {
                    BossGO.transform.GetChild(2).transform.position = tgPos;
                    BoxHitVoi2.SetActive(true);
                    isShowVoi2 = false;
                }
            }
        }
        else
        {
            if (isRight)
            {
                BossGO.transform.GetChild(2).transform.position = Vector3.MoveTowards(BossGO.transform.GetChild(2).transform.position, positionVoi2Start, 55 * Time.deltaTime);
                if (Vector3.Distance(BossGO.transform.GetChild(2).transform.position, positionVoi2Start) < 0.2f)
                {
                    BossGO.transform.GetChild(2).transform.position = positionVoi2Start;
                    BoxHitVoi2.SetActive(false);
                    isHideVoi2 = false;
                }
            }
            else
            {
                Vector3 tgPos = new Vector3(-positionVoi2Start.x, positionVoi2Start.y, positionVoi2Start.z);
                BossGO.transform.GetChild(2).transform.position = Vector3.MoveTowards(BossGO.transform.GetChild(2).transform.position, tgPos, 55 * Time.deltaTime);
                if (Vector3.Distance(BossGO.transform.GetChild(2).transform.position, tgPos) < 0.2f)
                {
                    BossGO.transform.GetChild(2).transform.position = tgPos;
                    BoxHitVoi2.SetActive(false);
                    isHideVoi2 = false;
                }
            }
        }      
    }
    /// <summary>
    /// Same slide for turret 3 (BossGO child 3).
    /// </summary>
    void HideAndShowVoi3(bool isShow)
    {
        if (isShow)
        {
            if (isRight)
            {
                BossGO.transform.GetChild(3).transform.position = Vector3.MoveTowards(BossGO.transform.GetChild(3).transform.position, positionVoi3End, 25 * Time.deltaTime);
                if (Vector3.Distance(BossGO.transform.GetChild(3).transform.position, positionVoi3End) < 0.2f)
                {
                    BossGO.transform.GetChild(3).transform.position = positionVoi3End;
                    BoxHitVoi3.SetActive(true);
                    isShowVoi3 = false;
                }
            }
            else
            {
                Vector3 tgPos = new Vector3(-positionVoi3End.x, positionVoi3End.y, positionVoi3End.z);
                BossGO.transform.GetChild(3).transform.position = Vector3.MoveTowards(BossGO.transform.GetChild(3).transform.position, tgPos, 25 * Time.deltaTime);
                if (Vector3.Distance(BossGO.transform.GetChild(3).transform.position, tgPos) < 0.2f)
                {
                    BossGO.transform.GetChild(3).transform.position = tgPos;
                    BoxHitVoi3.SetActive(true);
                    isShowVoi3 = false;
                }
            }
        }
        else
        {
            if (isRight)
            {
                BossGO.transform.GetChild(3).transform.position = Vector3.MoveTowards(BossGO.transform.GetChild(3).transform.position, positionVoi3Start, 55 * Time.deltaTime);
                if (Vector3.Distance(BossGO.transform.GetChild(3).transform.position, positionVoi3Start) < 0.2f)
                {
                    BossGO.transform.GetChild(3).transform.position = positionVoi3Start;
                    BoxHitVoi3.SetActive(false);
                    isHideVoi3 = false;
                }
            }
            else
            {
                Vector3 tgPos = new Vector3(-positionVoi3Start.x, positionVoi3Start.y, positionVoi3Start.z);
                BossGO.transform.GetChild(3).transform.position = Vector3.MoveTowards(BossGO.transform.GetChild(3).transform.position, tgPos, 55 * Time.deltaTime);
                if (Vector3.Distance(BossGO.transform.GetChild(3).transform.position, tgPos) < 0.2f)
                {
                    BossGO.transform.GetChild(3).transform.position = tgPos;
                    BoxHitVoi3.SetActive(false);
                    isHideVoi3 = false;
                }
            }
        }
    }
    /// <summary>
    /// Begins a body laser run from a template. The fields are copied into a new object, so
    /// head-health damage taken in this run never reaches the template and each run starts from its
    /// values. begin_attack then plays, and its end_begin_attack event starts the charge of the
    /// body and of every turret whose run flag is set by then.
    /// </summary>
    void StartLaser(Boss3LaserSkill current)
    {
        currentLaser = new Boss3LaserSkill();
        currentLaser.DameLaser = current.DameLaser;
        currentLaser.HealHead = current.HealHead;
        currentLaser.MaxHealHead = current.MaxHealHead;
        currentLaser.TimeBigLaser = current.TimeBigLaser;
        currentLaser.TimeLaserEnd = current.TimeLaserEnd;
        currentLaser.TimeTuFising = current.TimeTuFising;
        currentLaser.TimeTuStart = current.TimeTuStart;
        currentLaser.TimeWaitNext = current.TimeWaitNext;  
        isRunlazer = true;
        OnBeginAttack();
    }
    /// <summary>
    /// Begins a turret 1 run from a copied template, asks for the slide-out and sets the turret to
    /// idle. The turret only starts charging on the body's end_begin_attack event, so it has to be
    /// started before that event. CheckBossControllHealthLevel does this right after StartLaser.
    /// </summary>
    void StartLaserVoi1(Boss3LaserSkillVoi1 current)
    {
        currentLaserVoi1 = new Boss3LaserSkillVoi1();
        currentLaserVoi1.DameLaser = current.DameLaser;
        currentLaserVoi1.HealHead = current.HealHead;
        currentLaserVoi1.MaxHealHead = current.MaxHealHead;
        currentLaserVoi1.TimeBigLaser = current.TimeBigLaser;
        currentLaserVoi1.TimeLaserEnd = current.TimeLaserEnd;
        currentLaserVoi1.TimeTuFising = current.TimeTuFising;
        currentLaserVoi1.TimeTuStart = current.TimeTuStart;
        currentLaserVoi1.TimeWaitNext = current.TimeWaitNext;
        isRunlazerVoi1 = true;
        isShowVoi1 = true;
        OnIdleVoi1();
    }
    /// <summary>
    /// Same as StartLaserVoi1, for turret 2.
    /// </summary>
    void StartLaserVoi2(Boss3LaserSkillVoi2 current)
    {
        currentLaserVoi2 = new Boss3LaserSkillVoi2();
        currentLaserVoi2.DameLaser = current.DameLaser;
        currentLaserVoi2.HealHead = current.HealHead;
        currentLaserVoi2.MaxHealHead = current.MaxHealHead;
        currentLaserVoi2.TimeBigLaser = current.TimeBigLaser;
        currentLaserVoi2.TimeLaserEnd = current.TimeLaserEnd;
        currentLaserVoi2.TimeTuFising = current.TimeTuFising;
        currentLaserVoi2.TimeTuStart = current.TimeTuStart;
        currentLaserVoi2.TimeWaitNext = current.TimeWaitNext;
        isRunlazerVoi2 = true;
        isShowVoi2 = true;
        OnIdleVoi2();
    }
    /// <summary>
    /// Same as StartLaserVoi1, for turret 3.
    /// </summary>
    void StartLaserVoi3(Boss3LaserSkillVoi3 current)
    {
        currentLaserVoi3 = new Boss3LaserSkillVoi3();
        currentLaserVoi3.DameLaser = current.DameLaser;
        currentLaserVoi3.HealHead = current.HealHead;
        currentLaserVoi3.MaxHealHead = current.MaxHealHead;
        currentLaserVoi3.TimeBigLaser = current.TimeBigLaser;
        currentLaserVoi3.TimeLaserEnd = current.TimeLaserEnd;
        currentLaserVoi3.TimeTuFising = current.TimeTuFising;
        currentLaserVoi3.TimeTuStart = current.TimeTuStart;
        currentLaserVoi3.TimeWaitNext = current.TimeWaitNext;
        isRunlazerVoi3 = true;
        isShowVoi3 = true;
        OnIdleVoi3();
    }
    /// <summary>
    /// Starts a creep wave from a copied template. The turrets snap to their unmirrored hidden
    /// positions with hit boxes off and pending hides dropped. Then the out animation plays and the
    /// spawn coroutine starts. isRunCreate is set first, so Update's trigger cannot start a second
    /// wave on the next frame.
    /// </summary>
    void StartCreate(Boss3CreateSkill current)
    {
        currentCreate = new Boss3CreateSkill();
        currentCreate.HealHead = current.HealHead;
        currentCreate.MaxHealHead = current.MaxHealHead;
        currentCreate.TimeTuStart = current.TimeTuStart;
        currentCreate.TimeWaitNext = current.TimeWaitNext;
        currentCreate.Creep = current.Creep;
        currentCreate.CountCreep = current.CountCreep;
        currentCreate.TimeBetweenCreeps = current.TimeBetweenCreeps;
        isRunCreate = true;
        timeRunTele = Time.time;
        BossGO.transform.GetChild(3).transform.position = positionVoi3Start;
        BoxHitVoi3.SetActive(false);
        isHideVoi3 = false;
       
        BossGO.transform.GetChild(2).transform.position = positionVoi2Start;
        BoxHitVoi2.SetActive(false);
        isHideVoi2 = false;

        BossGO.transform.GetChild(1).transform.position = positionVoi1Start;
        BoxHitVoi1.SetActive(false);
        isHideVoi1 = false;
        OnOut();
        // isRight is read here, before end_out flips it, so the spawn point matches the side the
        // boss is on before the teleport. Both branches pass the same (-1, 1, 1) scale.
        if (isRight)
        {
            Vector3 to = new Vector3(TranCheckRight.transform.position.x, TranCheckRight.transform.position.y, TranCheckRight.transform.position.z);
            StartCoroutine(InstanceCreep(currentCreate.Creep, to, new Vector3(-1, 1, 1), "Boss", -1, TranCheckRight, 1, currentCreate.CountCreep));
        }
        else
        {
            Vector3 to = new Vector3(TranCheckLeft.transform.position.x, TranCheckLeft.transform.position.y, TranCheckLeft.transform.position.z);
            StartCoroutine(InstanceCreep(currentCreate.Creep, to, new Vector3(-1, 1, 1), "Boss", -1, TranCheckLeft, 1, currentCreate.CountCreep));
        }
    }
    /// <summary>
    /// Spawns count creeps one at a time, parents each to this object and gives it the player's
    /// head position at its own spawn moment. It waits TimeBetweenCreeps between spawns, so 3
    /// creeps 0.8 s apart appear at 0, 0.8 and 1.6 s. A count of zero spawns none. The wait is read
    /// from currentCreate on each pass, so if currentCreate is replaced mid-loop the remaining gaps
    /// use the new value.
    /// </summary>
    IEnumerator InstanceCreep(GameObject go, Vector3 pos, Vector3 localScale, string layerName, int orderLayer, GameObject boxCheck, int level, int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject creep = Instantiate(go, pos, Quaternion.identity);
            creep.transform.localScale = localScale;
            creep.transform.parent = transform;
            creep.GetComponent<CreepController>().LocationCheck = boxCheck;
            creep.GetComponent<CreepController>().PotisionLast = PlayerController.instance.HeadTranform.position;
            creep.GetComponent<CreepController>().currentPlayer = PlayerController.instance;
            LissCrepp.Add(creep);
            SoundController.instance.PlayRandomSfx(new AudioClip[] { SoundController.instance.CreepBoss3Appear });
            yield return new WaitForSeconds(currentCreate.TimeBetweenCreeps);
        }
    }
    /// <summary>
    /// Updates the body's head-health bar. After a hit, the MonterHealthTaget component under the
    /// bar is on only while time is at most 0.5 s old: time 10.0 keeps it on at 10.3 and off at
    /// 10.6. The bar hides once currentLaser's HealHead is at or below zero. With no hit, current's
    /// HealHead is refilled and the component turned off. The fill is the share of MaxHealHead
    /// lost; a fill at or below zero hides the inner child.
    /// </summary>
    public void HeathFillAminForLaserBody(bool isHitDame, float time, Boss3LaserSkill current)
    {
        BoxHitBody.transform.GetChild(0).gameObject.SetActive(true);
        if (isHitDame)
        {
            if (time < Time.time - 0.5f)
            {
                BoxHitBody.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                BoxHitBody.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
            }
            else
            {
                BoxHitBody.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                BoxHitBody.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = true;
            }
            if (currentLaser.HealHead <= 0)
            {
                BoxHitBody.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            BoxHitBody.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
            current.HealHead = current.MaxHealHead;
        }
        float tg = (current.MaxHealHead - current.HealHead) / current.MaxHealHead;
        if (tg <= 0)
        {
            BoxHitBody.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        }
        BoxHitBody.transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_Fill", tg);
    }

    /// <summary>
    /// Same bar logic for turret 1; its hide test reads currentLaserVoi1.
    /// </summary>
    public void HeathFillAminForLaserVoi1(bool isHitDame, float time, Boss3LaserSkillVoi1 current)
    {
        BoxHitVoi1.transform.GetChild(0).gameObject.SetActive(true);
        if (isHitDame)
        {
            if (time < Time.time - 0.5f)
            {
                BoxHitVoi1.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                BoxHitVoi1.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
            }
            else
            {
                BoxHitVoi1.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                BoxHitVoi1.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = true;
            }
            if (currentLaserVoi1.HealHead <= 0)
            {
                BoxHitVoi1.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            BoxHitVoi1.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
            current.HealHead = current.MaxHealHead;
        }
        float tg = (current.MaxHealHead - current.HealHead) / current.MaxHealHead;
        if(tg <= 0)
        {
            BoxHitVoi1.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        }
        BoxHitVoi1.transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_Fill", tg);
    }

    /// <summary>
    /// Same bar logic for turret 2; its hide test reads currentLaserVoi2.
    /// </summary>
    public void HeathFillAminForLaserVoi2(bool isHitDame, float time, Boss3LaserSkillVoi2 current)
    {
        BoxHitVoi2.transform.GetChild(0).gameObject.SetActive(true);
        if (isHitDame)
        {
            if (time < Time.time - 0.5f)
            {
                BoxHitVoi2.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                BoxHitVoi2.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
            }
            else
            {
                BoxHitVoi2.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                BoxHitVoi2.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = true;
            }
            if (currentLaserVoi2.HealHead <= 0)
            {
                BoxHitVoi2.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            BoxHitVoi2.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
            current.HealHead = current.MaxHealHead;
        }
        float tg = (current.MaxHealHead - current.HealHead) / current.MaxHealHead;
        if (tg <= 0)
        {
            BoxHitVoi2.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        }
        BoxHitVoi2.transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_Fill", tg);
    }

    /// <summary>
    /// Same bar logic for turret 3; its hide test reads currentLaserVoi3.
    /// </summary>
    public void HeathFillAminForLaserVoi3(bool isHitDame, float time, Boss3LaserSkillVoi3 current)
    {
        BoxHitVoi3.transform.GetChild(0).gameObject.SetActive(true);
        if (isHitDame)
        {
            if (time < Time.time - 0.5f)
            {
                BoxHitVoi3.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                BoxHitVoi3.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
            }
            else
            {
                BoxHitVoi3.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                BoxHitVoi3.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = true;
            }
            if (currentLaserVoi3.HealHead <= 0)
            {
                BoxHitVoi3.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            BoxHitVoi3.transform.GetChild(0).GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
            current.HealHead = current.MaxHealHead;
        }
        float tg = (current.MaxHealHead - current.HealHead) / current.MaxHealHead;
        if (tg <= 0)
        {
            BoxHitVoi3.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        }
        BoxHitVoi3.transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_Fill", tg);
    }

    /// <summary>
    /// Rolls an integer from 0 to 99 and returns laser when the roll is below the given percentage,
    /// creep otherwise, so none is never returned. With 65, rolls 0 to 64 (65 of 100) give laser
    /// and rolls 65 to 99 give creep.
    /// </summary>
    IndextBoss3 ReturnIndexBoss3(float Laser)
    {
        IndextBoss3 temp = IndextBoss3.none;
        int tg = Random.Range(0, 100);
        if (tg < Laser)
        {
            temp = IndextBoss3.laser;
        }
        else if(tg >= Laser)
        {
            temp = IndextBoss3.creep;
        }
        return temp;
    }
    /// <summary>
    /// Picks and starts a new turn once the boss is free and the gap since the last turn has
    /// passed. The health tier sets the laser chance (65% above 60% health, 50% above 30%, 35%
    /// below that) and which template lists are used. A laser turn parks the turrets, starts the
    /// body and then, by the tier's CountLaserLevel, one, two or all three turrets. A creep turn
    /// starts a wave at once.
    /// </summary>
    public void CheckBossControllHealthLevel()
    {
        if (currentBoss3 == IndextBoss3.none)
        {
            if (TimeCurrentTurn + TimeNextTurn < Time.time)
            {

                if (curentBoss.HealthPoint / curentBoss.MaxHealthPoint > 0.6)
                {
                    TimeCurrentTurn = Time.time;
                    currentBoss3 = ReturnIndexBoss3(65);
                    switch (currentBoss3)
                    {
                        case IndextBoss3.laser:
                            #region ResetBox
                            // Parking all three turrets first means each turn's slide-out starts
                            // from the hidden position for the current side, even if a hide was
                            // still running.
                            if (isRight)
                            {
                                BossGO.transform.GetChild(3).transform.position = positionVoi3Start;
                                BoxHitVoi3.SetActive(false);
                                isHideVoi3 = false;

                                BossGO.transform.GetChild(2).transform.position = positionVoi2Start;
                                BoxHitVoi2.SetActive(false);
                                isHideVoi2 = false;

                                BossGO.transform.GetChild(1).transform.position = positionVoi1Start;
                                BoxHitVoi1.SetActive(false);
                                isHideVoi1 = false;
                            }
                            else
                            {
                                BossGO.transform.GetChild(3).transform.position = new Vector3(-positionVoi3Start.x, positionVoi3Start.y, positionVoi3Start.z);
                                BoxHitVoi3.SetActive(false);
                                isHideVoi3 = false;

                                BossGO.transform.GetChild(2).transform.position = new Vector3(-positionVoi2Start.x, positionVoi2Start.y, positionVoi2Start.z);
                                BoxHitVoi2.SetActive(false);
                                isHideVoi2 = false;

                                BossGO.transform.GetChild(1).transform.position = new Vector3(-positionVoi1Start.x, positionVoi1Start.y, positionVoi1Start.z);
                                BoxHitVoi1.SetActive(false);
                                isHideVoi1 = false;
                            }
                            #endregion
                            // The body joins every laser turn. Its run starts before the turrets'
                            // so they are all set before begin_attack can finish.
                            tgRan = Random.Range(0, LaserBossLv1.Count);
                            StartLaser(LaserBossLv1[tgRan].GetComponent<Boss3LaserBodyController>().current);
                            // 2 adds one turret: tgRanVoi 1 is turret 2, 2 is turret 3, 0 is turret
                            // 1. 3 adds two turrets by leaving one out: 1 leaves out turret 2, 2
                            // leaves out turret 3, 0 leaves out turret 1. 4 adds all three.
                            switch (CountLaserLevel1)
                            {
                                case 2:
                                    tgRanVoi = Random.Range(0, 3);
                                    switch (tgRanVoi)
                                    {
                                        case 1:
                                            tgRan = Random.Range(0, LaserVoi2BossLv1.Count);
                                            StartLaserVoi2(LaserVoi2BossLv1[tgRan].GetComponent<Boss3LaserVoi2Controller>().current);
                                            break;
                                        case 2:
                                            tgRan = Random.Range(0, LaserVoi3BossLv1.Count);
                                            StartLaserVoi3(LaserVoi3BossLv1[tgRan].GetComponent<Boss3LaserVoi3Controller>().current);
                                            break;
                                        default:
                                            tgRan = Random.Range(0, LaserVoi1BossLv1.Count);
                                            StartLaserVoi1(LaserVoi1BossLv1[tgRan].GetComponent<Boss3LaserVoi1Controller>().current);
                                            break;
                                    }

                                    break;
                                case 3:
                                    tgRanVoi = Random.Range(0, 3);
                                    switch (tgRanVoi)
                                    {
                                        case 1:
                                            tgRan = Random.Range(0, LaserVoi3BossLv1.Count);
                                            StartLaserVoi3(LaserVoi3BossLv1[tgRan].GetComponent<Boss3LaserVoi3Controller>().current);
                                            tgRan = Random.Range(0, LaserVoi1BossLv1.Count);
                                            StartLaserVoi1(LaserVoi1BossLv1[tgRan].GetComponent<Boss3LaserVoi1Controller>().current);
                                            break;
                                        case 2:
                                            tgRan = Random.Range(0, LaserVoi2BossLv1.Count);
                                            StartLaserVoi2(LaserVoi2BossLv1[tgRan].GetComponent<Boss3LaserVoi2Controller>().current);
                                            tgRan = Random.Range(0, LaserVoi1BossLv1.Count);
                                            StartLaserVoi1(LaserVoi1BossLv1[tgRan].GetComponent<Boss3LaserVoi1Controller>().current);
                                            break;
                                        default:
                                            tgRan = Random.Range(0, LaserVoi2BossLv1.Count);
                                            StartLaserVoi2(LaserVoi2BossLv1[tgRan].GetComponent<Boss3LaserVoi2Controller>().current);
                                            tgRan = Random.Range(0, LaserVoi3BossLv1.Count);
                                            StartLaserVoi3(LaserVoi3BossLv1[tgRan].GetComponent<Boss3LaserVoi3Controller>().current);
                                            break;
                                    }

                                    break;
                                case 4:
                                    tgRan = Random.Range(0, LaserVoi1BossLv1.Count);
                                    StartLaserVoi1(LaserVoi1BossLv1[tgRan].GetComponent<Boss3LaserVoi1Controller>().current);
                                    tgRan = Random.Range(0, LaserVoi2BossLv1.Count);
                                    StartLaserVoi2(LaserVoi2BossLv1[tgRan].GetComponent<Boss3LaserVoi2Controller>().current);
                                    tgRan = Random.Range(0, LaserVoi3BossLv1.Count);
                                    StartLaserVoi3(LaserVoi3BossLv1[tgRan].GetComponent<Boss3LaserVoi3Controller>().current);
                                    break;
                            }
                            break;
                        // A creep turn starts a wave without any stun. currentBoss3 and
                        // isRunCreate both stay set until end_in.
                        case IndextBoss3.creep:
                            tgRan = Random.Range(0, CreateCreepLv1.Count);
                            StartCreate(CreateCreepLv1[tgRan].GetComponent<Boss3CreateController>().current);
                            break;
                        case IndextBoss3.none:
                            break;
                    }
                }
                else if (curentBoss.HealthPoint / curentBoss.MaxHealthPoint > 0.3 && curentBoss.HealthPoint / curentBoss.MaxHealthPoint <= 0.6)
                {
                    // Second tier: 50% laser chance and the Lv2 lists, same structure as the first
                    // tier.
                    TimeCurrentTurn = Time.time;
                    currentBoss3 = ReturnIndexBoss3(50);
                    switch (currentBoss3)
                    {
                        case IndextBoss3.laser:
                            #region ResetBox
                            if (isRight)
                            {
                                BossGO.transform.GetChild(3).transform.position = positionVoi3Start;
                                BoxHitVoi3.SetActive(false);
                                isHideVoi3 = false;

                                BossGO.transform.GetChild(2).transform.position = positionVoi2Start;
                                BoxHitVoi2.SetActive(false);
                                isHideVoi2 = false;

                                BossGO.transform.GetChild(1).transform.position = positionVoi1Start;
                                BoxHitVoi1.SetActive(false);
                                isHideVoi1 = false;
                            }
                            else
                            {
                                BossGO.transform.GetChild(3).transform.position = new Vector3(-positionVoi3Start.x, positionVoi3Start.y, positionVoi3Start.z);
                                BoxHitVoi3.SetActive(false);
                                isHideVoi3 = false;

                                BossGO.transform.GetChild(2).transform.position = new Vector3(-positionVoi2Start.x, positionVoi2Start.y, positionVoi2Start.z);
                                BoxHitVoi2.SetActive(false);
                                isHideVoi2 = false;

                                BossGO.transform.GetChild(1).transform.position = new Vector3(-positionVoi1Start.x, positionVoi1Start.y, positionVoi1Start.z);
                                BoxHitVoi1.SetActive(false);
                                isHideVoi1 = false;
                            }
                            #endregion
                            tgRan = Random.Range(0, LaserBossLv2.Count);
                            StartLaser(LaserBossLv2[tgRan].GetComponent<Boss3LaserBodyController>().current);
                            switch (CountLaserLevel2)
                            {
                                case 2:
                                    tgRanVoi = Random.Range(0, 3);
                                    switch (tgRanVoi)
                                    {
                                        case 1:
                                            tgRan = Random.Range(0, LaserVoi2BossLv2.Count);
                                            StartLaserVoi2(LaserVoi2BossLv2[tgRan].GetComponent<Boss3LaserVoi2Controller>().current);
                                            break;
                                        case 2:
                                            tgRan = Random.Range(0, LaserVoi3BossLv2.Count);
                                            StartLaserVoi3(LaserVoi3BossLv2[tgRan].GetComponent<Boss3LaserVoi3Controller>().current);
                                            break;
                                        default:
                                            tgRan = Random.Range(0, LaserVoi1BossLv2.Count);
                                            StartLaserVoi1(LaserVoi1BossLv2[tgRan].GetComponent<Boss3LaserVoi1Controller>().current);
                                            break;
                                    }

                                    break;
                                case 3:
                                    tgRanVoi = Random.Range(0, 3);
                                    switch (tgRanVoi)
                                    {
                                        case 1:
                                            tgRan = Random.Range(0, LaserVoi3BossLv2.Count);
                                            StartLaserVoi3(LaserVoi3BossLv2[tgRan].GetComponent<Boss3LaserVoi3Controller>().current);
                                            tgRan = Random.Range(0, LaserVoi1BossLv2.Count);
                                            StartLaserVoi1(LaserVoi1BossLv2[tgRan].GetComponent<Boss3LaserVoi1Controller>().current);
                                            break;
                                        case 2:
                                            tgRan = Random.Range(0, LaserVoi2BossLv2.Count);
                                            StartLaserVoi2(LaserVoi2BossLv2[tgRan].GetComponent<Boss3LaserVoi2Controller>().current);
                                            tgRan = Random.Range(0, LaserVoi1BossLv2.Count);
                                            StartLaserVoi1(LaserVoi1BossLv2[tgRan].GetComponent<Boss3LaserVoi1Controller>().current);
                                            break;
                                        default:
                                            tgRan = Random.Range(0, LaserVoi2BossLv2.Count);
                                            StartLaserVoi2(LaserVoi2BossLv2[tgRan].GetComponent<Boss3LaserVoi2Controller>().current);
                                            tgRan = Random.Range(0, LaserVoi3BossLv2.Count);
                                            StartLaserVoi3(LaserVoi3BossLv2[tgRan].GetComponent<Boss3LaserVoi3Controller>().current);
                                            break;
                                    }

                                    break;
                                case 4:
                                    tgRan = Random.Range(0, LaserVoi1BossLv2.Count);
                                    StartLaserVoi1(LaserVoi1BossLv2[tgRan].GetComponent<Boss3LaserVoi1Controller>().current);
                                    tgRan = Random.Range(0, LaserVoi2BossLv2.Count);
                                    StartLaserVoi2(LaserVoi2BossLv2[tgRan].GetComponent<Boss3LaserVoi2Controller>().current);
                                    tgRan = Random.Range(0, LaserVoi3BossLv2.Count);
                                    StartLaserVoi3(LaserVoi3BossLv2[tgRan].GetComponent<Boss3LaserVoi3Controller>().current);
                                    break;
                            }
                            break;
                        case IndextBoss3.creep:
                            tgRan = Random.Range(0, CreateCreepLv2.Count);
                            StartCreate(CreateCreepLv2[tgRan].GetComponent<Boss3CreateController>().current);
                            break;
                        case IndextBoss3.none:
                            break;
                    }
                }               
                else
                {
                    // Third tier, at 30% health and below: 35% laser chance and the Lv3 lists.
                    TimeCurrentTurn = Time.time;
                    currentBoss3 = ReturnIndexBoss3(35);
                    switch (currentBoss3)
                    {
                        case IndextBoss3.laser:
                            #region ResetBox
                            if (isRight)
                            {
                                BossGO.transform.GetChild(3).transform.position = positionVoi3Start;
                                BoxHitVoi3.SetActive(false);
                                isHideVoi3 = false;

                                BossGO.transform.GetChild(2).transform.position = positionVoi2Start;
                                BoxHitVoi2.SetActive(false);
                                isHideVoi2 = false;

                                BossGO.transform.GetChild(1).transform.position = positionVoi1Start;
                                BoxHitVoi1.SetActive(false);
                                isHideVoi1 = false;
                            }
                            else
                            {
                                BossGO.transform.GetChild(3).transform.position = new Vector3(-positionVoi3Start.x, positionVoi3Start.y, positionVoi3Start.z);
                                BoxHitVoi3.SetActive(false);
                                isHideVoi3 = false;

                                BossGO.transform.GetChild(2).transform.position = new Vector3(-positionVoi2Start.x, positionVoi2Start.y, positionVoi2Start.z);
                                BoxHitVoi2.SetActive(false);
                                isHideVoi2 = false;

                                BossGO.transform.GetChild(1).transform.position = new Vector3(-positionVoi1Start.x, positionVoi1Start.y, positionVoi1Start.z);
                                BoxHitVoi1.SetActive(false);
                                isHideVoi1 = false;
                            }
                            #endregion
                            tgRan = Random.Range(0, LaserBossLv3.Count);
                            StartLaser(LaserBossLv3[tgRan].GetComponent<Boss3LaserBodyController>().current);
                            switch (CountLaserLevel3)
                            {
                                case 2:
                                    tgRanVoi = Random.Range(0, 3);
                                    switch (tgRanVoi)
                                    {
                                        case 1:
                                            tgRan = Random.Range(0, LaserVoi2BossLv3.Count);
                                            StartLaserVoi2(LaserVoi2BossLv3[tgRan].GetComponent<Boss3LaserVoi2Controller>().current);
                                            break;
                                        case 2:
                                            tgRan = Random.Range(0, LaserVoi3BossLv3.Count);
                                            StartLaserVoi3(LaserVoi3BossLv3[tgRan].GetComponent<Boss3LaserVoi3Controller>().current);
                                            break;
                                        default:
                                            tgRan = Random.Range(0, LaserVoi1BossLv3.Count);
                                            StartLaserVoi1(LaserVoi1BossLv3[tgRan].GetComponent<Boss3LaserVoi1Controller>().current);
                                            break;
                                    }

                                    break;
                                case 3:
                                    tgRanVoi = Random.Range(0, 3);
                                    switch (tgRanVoi)
                                    {
                                        case 1:
                                            tgRan = Random.Range(0, LaserVoi3BossLv3.Count);
                                            StartLaserVoi3(LaserVoi3BossLv3[tgRan].GetComponent<Boss3LaserVoi3Controller>().current);
                                            tgRan = Random.Range(0, LaserVoi1BossLv3.Count);
                                            StartLaserVoi1(LaserVoi1BossLv3[tgRan].GetComponent<Boss3LaserVoi1Controller>().current);
                                            break;
                                        case 2:
                                            tgRan = Random.Range(0, LaserVoi2BossLv3.Count);
                                            StartLaserVoi2(LaserVoi2BossLv3[tgRan].GetComponent<Boss3LaserVoi2Controller>().current);
                                            tgRan = Random.Range(0, LaserVoi1BossLv3.Count);
                                            StartLaserVoi1(LaserVoi1BossLv3[tgRan].GetComponent<Boss3LaserVoi1Controller>().current);
                                            break;
                                        default:
                                            tgRan = Random.Range(0, LaserVoi2BossLv3.Count);
                                            StartLaserVoi2(LaserVoi2BossLv3[tgRan].GetComponent<Boss3LaserVoi2Controller>().current);
                                            tgRan = Random.Range(0, LaserVoi3BossLv3.Count);
                                            StartLaserVoi3(LaserVoi3BossLv3[tgRan].GetComponent<Boss3LaserVoi3Controller>().current);
                                            break;
                                    }

                                    break;
                                case 4:
                                    tgRan = Random.Range(0, LaserVoi1BossLv3.Count);
                                    StartLaserVoi1(LaserVoi1BossLv3[tgRan].GetComponent<Boss3LaserVoi1Controller>().current);
                                    tgRan = Random.Range(0, LaserVoi2BossLv3.Count);
                                    StartLaserVoi2(LaserVoi2BossLv3[tgRan].GetComponent<Boss3LaserVoi2Controller>().current);
                                    tgRan = Random.Range(0, LaserVoi3BossLv3.Count);
                                    StartLaserVoi3(LaserVoi3BossLv3[tgRan].GetComponent<Boss3LaserVoi3Controller>().current);
                                    break;
                            }
                            break;
                        case IndextBoss3.creep:
                            tgRan = Random.Range(0, CreateCreepLv3.Count);
                            StartCreate(CreateCreepLv3[tgRan].GetComponent<Boss3CreateController>().current);
                            break;
                        case IndextBoss3.none:
                            break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Watches each charging part's head health. A part whose copy has HealHead at or below zero
    /// plays its stun, hides its bar and is marked stunned. The isStunLaser tests make this happen
    /// once per charge. Then, with all four stunned and no wave running, the body stun is
    /// requested. Once no part has a run left while the body loops its stun, the stun-end animation
    /// starts, and its end_stun event frees the boss.
    /// </summary>
    public void CheckHealthHead()
    {
        if (isCheckHealthLaser)
        {
            if (!isStunLaser && currentLaser != null)
            {
                if (currentLaser.HealHead <= 0)
                {
                    OnStun();
                    BoxHitBody.transform.GetChild(0).gameObject.SetActive(false);
                    isStunLaser = true;
                }
            }
        }
        if (isCheckHealthLaserVoi1)
        {
            if (!isStunLaserVoi1 && currentLaserVoi1 != null)
            {
                if (currentLaserVoi1.HealHead <= 0)
                {
                    OnStunVoi1();
                    BoxHitVoi1.transform.GetChild(0).gameObject.SetActive(false);
                    isStunLaserVoi1 = true;
                }
            }
        }
        if (isCheckHealthLaserVoi2)
        {
            if (!isStunLaserVoi2 && currentLaserVoi2 != null)
            {
                if (currentLaserVoi2.HealHead <= 0)
                {
                    OnStunVoi2();
                    BoxHitVoi2.transform.GetChild(0).gameObject.SetActive(false);
                    isStunLaserVoi2 = true;
                }
            }
        }
        if (isCheckHealthLaserVoi3)
        {
            if (!isStunLaserVoi3 && currentLaserVoi3 != null)
            {
                if (currentLaserVoi3.HealHead <= 0)
                {
                    OnStunVoi3();
                    BoxHitVoi3.transform.GetChild(0).gameObject.SetActive(false);
                    isStunLaserVoi3 = true;
                }
            }
        }
        if (isStunLaser && isStunLaserVoi1 && isStunLaserVoi2 && isStunLaserVoi3 && !isRunCreate)
        {
            OnStun();
        }
        // Run flags clear on end_begin_stun for the body and on end_attack or end_stun for each
        // turret, so this waits for the last part to finish. OnStunEnd clears isStunLoop, so the
        // animation starts once.
        if (!isRunlazerVoi1 && !isRunlazerVoi2 && !isRunlazerVoi3 && !isRunlazer && isStunLoop)
        {
            OnStunEnd();
        }
    }
    /// <summary>
    /// Plays the death animation and turns off every hit box and beam. It parks the turrets at the
    /// hidden positions for the current side, sets GameController's IsShield, adds one to each
    /// active kill-boss daily task and saves the tasks. The boss-dead flag follows 2.5 s later
    /// through delayDieboss.
    /// </summary>
    public void CheckBossDie()
    {
        if (curentBoss.HealthPoint <= 0)
        {
            OnDeath();
            BoxHitBody.SetActive(false);
            BoxHitVoi1.SetActive(false);
            BoxHitVoi2.SetActive(false);
            BoxHitVoi3.SetActive(false);
            // Invoke looks the method up by its name string, so renaming delayDieboss breaks this
            // delay without a compile error.
            Invoke("delayDieboss", 2.5f);
            if (isRight)
            {
                BossGO.transform.GetChild(3).transform.position = positionVoi3Start;
                BoxHitVoi3.SetActive(false);
                isHideVoi3 = false;

                BossGO.transform.GetChild(2).transform.position = positionVoi2Start;
                BoxHitVoi2.SetActive(false);
                isHideVoi2 = false;

                BossGO.transform.GetChild(1).transform.position = positionVoi1Start;
                BoxHitVoi1.SetActive(false);
                isHideVoi1 = false;
            }
            else
            {
                BossGO.transform.GetChild(3).transform.position = new Vector3(-positionVoi3Start.x, positionVoi3Start.y, positionVoi3Start.z);
                BoxHitVoi3.SetActive(false);
                isHideVoi3 = false;

                BossGO.transform.GetChild(2).transform.position = new Vector3(-positionVoi2Start.x, positionVoi2Start.y, positionVoi2Start.z);
                BoxHitVoi2.SetActive(false);
                isHideVoi2 = false;

                BossGO.transform.GetChild(1).transform.position = new Vector3(-positionVoi1Start.x, positionVoi1Start.y, positionVoi1Start.z);
                BoxHitVoi1.SetActive(false);
                isHideVoi1 = false;
            }
            LaserBody.SetActive(false);
            LaserVoi2.SetActive(false);
            LaserVoi1.SetActive(false);
            LaserVoi3.SetActive(false);
            // A part still charging never fires now.
            isRunlazer = isRunlazerVoi1 = isRunlazerVoi2 = isRunlazerVoi3 = false;
            GameController.instance.IsShield = true;

            // Each active task of type KillBoss is counted, so two such tasks both gain one.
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
    /// <summary>
    /// Runs by name from CheckBossDie 2.5 s after death and only raises GameController's IsBossDie
    /// flag.
    /// </summary>
    public void delayDieboss()
    {
        GameController.instance.IsBossDie = true;
    }
    /// <summary>
    /// One body shot, started by the attack event. Children 1 and 2 show for 1.5 s, the player
    /// takes DameLaser after 0.5 s, then child 3 shows for 1 s before the beam hides: 2.5 s in all.
    /// Damage is applied directly, with no position test here. DameLaser is read from currentLaser
    /// when the damage lands, not when the event fires, so that copy has to still be set 0.5 s
    /// later.
    /// </summary>
    IEnumerator CreateLaser()
    {
        LaserBody.gameObject.SetActive(true);
        LaserBody.transform.GetChild(0).gameObject.SetActive(false);
        LaserBody.transform.GetChild(1).gameObject.SetActive(true);
        LaserBody.transform.GetChild(2).gameObject.SetActive(true);
        LaserBody.transform.GetChild(3).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        PlayerController.instance.TakeDamageforPlayer(currentLaser.DameLaser);
        yield return new WaitForSeconds(1);
        LaserBody.transform.GetChild(0).gameObject.SetActive(false);
        LaserBody.transform.GetChild(1).gameObject.SetActive(false);
        LaserBody.transform.GetChild(2).gameObject.SetActive(false);
        LaserBody.transform.GetChild(3).gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        LaserBody.gameObject.SetActive(false);
    }
    /// <summary>
    /// Turret 1 shot with the same timing as CreateLaser. It also re-enables the beam object at the
    /// one-second step and turns every child off at the end.
    /// </summary>
    IEnumerator CreateLaserVoi1()
    {
        LaserVoi1.gameObject.SetActive(true);
        LaserVoi1.transform.GetChild(0).gameObject.SetActive(false);
        LaserVoi1.transform.GetChild(1).gameObject.SetActive(true);
        LaserVoi1.transform.GetChild(2).gameObject.SetActive(true);
        LaserVoi1.transform.GetChild(3).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        PlayerController.instance.TakeDamageforPlayer(currentLaserVoi1.DameLaser);
        yield return new WaitForSeconds(1);
        LaserVoi1.gameObject.SetActive(true);
        LaserVoi1.transform.GetChild(0).gameObject.SetActive(false);
        LaserVoi1.transform.GetChild(1).gameObject.SetActive(false);
        LaserVoi1.transform.GetChild(2).gameObject.SetActive(false);
        LaserVoi1.transform.GetChild(3).gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        LaserVoi1.gameObject.SetActive(false);
        LaserVoi1.transform.GetChild(0).gameObject.SetActive(false);
        LaserVoi1.transform.GetChild(1).gameObject.SetActive(false);
        LaserVoi1.transform.GetChild(2).gameObject.SetActive(false);
        LaserVoi1.transform.GetChild(3).gameObject.SetActive(false);
    }
    /// <summary>
    /// Same shot sequence for turret 2.
    /// </summary>
    IEnumerator CreateLaserVoi2()
    {
        LaserVoi2.gameObject.SetActive(true);
        LaserVoi2.transform.GetChild(0).gameObject.SetActive(false);
        LaserVoi2.transform.GetChild(1).gameObject.SetActive(true);
        LaserVoi2.transform.GetChild(2).gameObject.SetActive(true);
        LaserVoi2.transform.GetChild(3).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        PlayerController.instance.TakeDamageforPlayer(currentLaserVoi2.DameLaser);
        yield return new WaitForSeconds(1);
        LaserVoi2.gameObject.SetActive(true);
        LaserVoi2.transform.GetChild(0).gameObject.SetActive(false);
        LaserVoi2.transform.GetChild(1).gameObject.SetActive(false);
        LaserVoi2.transform.GetChild(2).gameObject.SetActive(false);
        LaserVoi2.transform.GetChild(3).gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        LaserVoi2.gameObject.SetActive(false);
        LaserVoi2.transform.GetChild(0).gameObject.SetActive(false);
        LaserVoi2.transform.GetChild(1).gameObject.SetActive(false);
        LaserVoi2.transform.GetChild(2).gameObject.SetActive(false);
        LaserVoi2.transform.GetChild(3).gameObject.SetActive(false);
    }
    /// <summary>
    /// Same shot sequence for turret 3.
    /// </summary>
    IEnumerator CreateLaserVoi3()
    {
        LaserVoi3.gameObject.SetActive(true);
        LaserVoi3.transform.GetChild(0).gameObject.SetActive(false);
        LaserVoi3.transform.GetChild(1).gameObject.SetActive(true);
        LaserVoi3.transform.GetChild(2).gameObject.SetActive(true);
        LaserVoi3.transform.GetChild(3).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        PlayerController.instance.TakeDamageforPlayer(currentLaserVoi3.DameLaser);
        yield return new WaitForSeconds(1);
        LaserVoi3.gameObject.SetActive(true);
        LaserVoi3.transform.GetChild(0).gameObject.SetActive(false);
        LaserVoi3.transform.GetChild(1).gameObject.SetActive(false);
        LaserVoi3.transform.GetChild(2).gameObject.SetActive(false);
        LaserVoi3.transform.GetChild(3).gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        LaserVoi3.gameObject.SetActive(false);
        LaserVoi3.transform.GetChild(0).gameObject.SetActive(false);
        LaserVoi3.transform.GetChild(1).gameObject.SetActive(false);
        LaserVoi3.transform.GetChild(2).gameObject.SetActive(false);
        LaserVoi3.transform.GetChild(3).gameObject.SetActive(false);
    }
    /// <summary>
    /// Body animation events drive the turn. end_begin ends the appearance, and end_begin_attack
    /// starts every running part charging at the same moment. attack fires the body beam. The
    /// laser, stun and teleport end events decide when currentBoss3 goes back to none.
    /// </summary>
    void HandleEvent(Spine.TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name == "end_begin")
        {
            // The boss is pinned at x = 0 when the appearance ends, whatever x the slide-in
            // reached. Setting TimeCurrentTurn here makes the first turn wait the full gap from
            // this moment.
            BossGO.transform.position = new Vector3(0, EndPosBoss.y, EndPosBoss.z);
            UIPlayController.instance.ShowpanelBoss();
            UIPlayController.instance.ShowValueHeathBoss(curentBoss.HealthPoint, curentBoss.MaxHealthPoint);
            isEndAppear = true;
            isShowAppear = false;
            timeEndAppear = Time.time;
            TimeCurrentTurn = Time.time;
            BoxHitBody.SetActive(true);
        }
        // After a roam, a pending laser run goes on to begin_attack; otherwise the body idles.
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
        // Charge start for all parts. Each running part records its start time, is armed to fire,
        // drops any old stun and opens its head check. The turret blocks sit inside the body test,
        // so a turret run without a body run never starts charging.
        if (e.Data.Name == "end_begin_attack")
        {
            if (isRunlazer)
            {
                OnTu();
                TimeStartTuLaser = Time.time;
                isLaserAction = true;
                isStunLaser = false;
                isCheckHealthLaser = true;
                if (isRunlazerVoi1)
                {
                    OnTuVoi1();
                    TimeStartTuLaserVoi1 = Time.time;
                    isLaserVoi1Action = true;
                    isStunLaserVoi1 = false;
                    isCheckHealthLaserVoi1 = true;
                }
                if (isRunlazerVoi2)
                {
                    OnTuVoi2();
                    TimeStartTuLaserVoi2 = Time.time;
                    isLaserVoi2Action = true;
                    isStunLaserVoi2 = false;
                    isCheckHealthLaserVoi2 = true;
                }
                if (isRunlazerVoi3)
                {
                    OnTuVoi3();
                    TimeStartTuLaserVoi3 = Time.time;
                    isLaserVoi3Action = true;
                    isStunLaserVoi3 = false;
                    isCheckHealthLaserVoi3 = true;
                }
                
            }
            else
            {
                OnIdle();
            }
        }
        // Teleport midpoint: the boss is mirrored to the other side between the out and in
        // animations.
        if (e.Data.Name == "end_out")
        {
            SwapBos();
            OnIn();
        }
        // End of the creep wave. This is the only place isRunCreate is cleared and a new creep
        // wave is allowed. The stuns that called it are spent and their head checks closed (a
        // stunned part never fires, which is what closes them), so the next wave waits for a turn.
        if (e.Data.Name == "end_in")
        {
            OnIdle();
            isRunCreate = false;  
            currentBoss3 = IndextBoss3.none;
            isStunLaser = isStunLaserVoi1 = isStunLaserVoi2 = isStunLaserVoi3 = false;
            isCheckHealthLaser = isCheckHealthLaserVoi1 = isCheckHealthLaserVoi2 = isCheckHealthLaserVoi3 = false;
        }
        // The body's charge sound loop stops as the shot fires.
        if (e.Data.Name == "attack")
        {
            StartCoroutine(CreateLaser());
            SoundController.instance.PlayTulasserBossLoop(SoundController.instance.TuloopBoss3, false);
            SoundController.instance.PlayRandomSfx(new AudioClip[] {SoundController.instance.boss3LasserAttack});
        }
        // End of a body shot. The turn is over even while turrets are still firing; their runs end
        // on their own end_attack events.
        if (e.Data.Name == "end_body_attack_laze")
        {
            OnIdle();
            isRunlazer = false;
            isLaserAction = false;
            currentBoss3 = IndextBoss3.none;
            currentLaser = null;
        }
        // Clearing isRunlazer here lets CheckHealthHead's stun-end test pass once every turret run
        // has ended too.
        if (e.Data.Name == "end_begin_stun")
        {
            OnStunLoop();
            isRunlazer = false;
            isLaserAction = false;
        }
        // The stun recovery is over and the boss is free for the next turn.
        if (e.Data.Name == "end_stun")
        {
            OnIdle();
            isRunlazer = false;
            isLaserAction = false;
            currentBoss3 = IndextBoss3.none;
        }
    }
    /// <summary>
    /// Turret 1 events. end_attack and end_stun both end its run, disarm it, start the slide back
    /// in (first step now, the rest in Update) and return it to idle; only end_attack also drops
    /// the skill copy. effect_attack fires the beam and stops the turret's charge sound loop.
    /// </summary>
    void HandleEventVoi1(Spine.TrackEntry entry, Spine.Event e)
    {
        if(e.Data.Name == "end_attack")
        {
            isRunlazerVoi1 = false;
            isLaserVoi1Action = false;
            isHideVoi1 = true;
            HideAndShowVoi1(false);
            OnIdleVoi1();
            currentLaserVoi1 = null;
        }
        if(e.Data.Name == "effect_attack")
        {
            StartCoroutine(CreateLaserVoi1());
            SoundController.instance.PlayTulasserBossLoopVoi1(SoundController.instance.TuloopBoss3, false);
            SoundController.instance.PlayRandomSfx(new AudioClip[] {SoundController.instance.boss3LasserAttack});
        }
        if(e.Data.Name == "end_stun")
        {
            isRunlazerVoi1 = false;
            isLaserVoi1Action = false;
            isHideVoi1 = true;
            HideAndShowVoi1(false);
            OnIdleVoi1();
        }
    }
    /// <summary>
    /// Same event handling for turret 2.
    /// </summary>
    void HandleEventVoi2(Spine.TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name == "end_attack")
        {
            isRunlazerVoi2 = false;
            isLaserVoi2Action = false;
            isHideVoi2 = true;
            HideAndShowVoi2(false);
            OnIdleVoi2();
            currentLaserVoi2 = null;
        }
        if (e.Data.Name == "effect_attack")
        {
            StartCoroutine(CreateLaserVoi2());
            SoundController.instance.PlayTulasserBossLoopVoi2(SoundController.instance.TuloopBoss3, false);
            SoundController.instance.PlayRandomSfx(new AudioClip[] {SoundController.instance.boss3LasserAttack});
        }
        if (e.Data.Name == "end_stun")
        {
            isRunlazerVoi2 = false;
            isLaserVoi2Action = false;
            isHideVoi2 = true;
            HideAndShowVoi2(false);
            OnIdleVoi2();
        }
    }
    /// <summary>
    /// Same event handling for turret 3.
    /// </summary>
    void HandleEventVoi3(Spine.TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name == "end_attack")
        {
            isRunlazerVoi3 = false;
            isLaserVoi3Action = false;
            isHideVoi3 = true;
            HideAndShowVoi3(false);
            OnIdleVoi3();
            currentLaserVoi3 = null;
        }
        if (e.Data.Name == "effect_attack")
        {
            StartCoroutine(CreateLaserVoi3());
            SoundController.instance.PlayTulasserBossLoopVoi3(SoundController.instance.TuloopBoss3, false);
            SoundController.instance.PlayRandomSfx(new AudioClip[] {SoundController.instance.boss3LasserAttack});
        }
        if (e.Data.Name == "end_stun")
        {
            isRunlazerVoi3 = false;
            isLaserVoi3Action = false;
            isHideVoi3 = true;
            HideAndShowVoi3(false);
            OnIdleVoi3();
        }
    }
    /// <summary>
    /// Starts the begin animation with its sound. ShowAppear calls this every frame, and the guard
    /// turns the repeats into no-ops.
    /// </summary>
    void OnBegin()
    {
        if (!isBegin)
        {
            SoundController.instance.PlayRandomSfx(new AudioClip[] {SoundController.instance.Boss3Appear});
            BodyBoss.state.SetAnimation(0, "begin", false);

            isBegin = true;
            isIdle = false;
            isDeath = false;
            isStun = false;
            isStunLoop = false;
            isStunEnd = false;
            isRoam = false;
            isTu = false;
            isBeginAttack = false;
            isIn = false;
            isOut = false;
            isAttackLaser = false;
        }
    }
    /// <summary>
    /// Starts the idle loop and sound only when the body is not already idle, so the several events
    /// that return to idle do not restart it.
    /// </summary>
    void OnIdle()
    {
        if (!isIdle)
        {
            SoundController.instance.PlayRandomSfx(new AudioClip[] {SoundController.instance.Boss3Idle});
            BodyBoss.state.SetAnimation(0, "idle", true);

            isBegin = false;
            isIdle = true;
            isDeath = false;
            isStun = false;
            isStunLoop = false;
            isStunEnd = false;
            isRoam = false;
            isTu = false;
            isBeginAttack = false;
            isIn = false;
            isOut = false;
            isAttackLaser = false;
        }
    }
    /// <summary>
    /// Stops all four charge sound loops and plays death. Setting every body flag true blocks all
    /// later body animation calls, since each guard reads one of these flags.
    /// </summary>
    void OnDeath()
    {
        if (!isDeath)
        {
            SoundController.instance.PlayRandomSfx(new AudioClip[] {SoundController.instance.Boss3Die});
            SoundController.instance.PlayTulasserBossLoopVoi1(SoundController.instance.TuloopBoss3, false);
            SoundController.instance.PlayTulasserBossLoopVoi2(SoundController.instance.TuloopBoss3, false);
            SoundController.instance.PlayTulasserBossLoopVoi3(SoundController.instance.TuloopBoss3, false);
            SoundController.instance.PlayTulasserBossLoop(SoundController.instance.TuloopBoss3, false);
            BodyBoss.state.SetAnimation(0, "death", false);
            isBegin = true;
            isIdle = true;
            isDeath = true;
            isStun = true;
            isStunLoop = true;
            isStunEnd = true;
            isRoam = true;
            isTu = true;
            isBeginAttack = true;
            isIn = true;
            isOut = true;
            isAttackLaser = true;
        }
    }
    /// <summary>
    /// Starts begin_stun, whose end_begin_stun event moves on to the stun loop. Calls while isStun
    /// is still set are ignored.
    /// </summary>
    void OnStun()
    {
        if (!isStun)
        {
            SoundController.instance.PlayRandomSfx(new AudioClip[] { SoundController.instance.Boss3Stun });
            BodyBoss.state.SetAnimation(0, "begin_stun", false);
            isBegin = false;
            isIdle = false;
            isDeath = false;
            isStun = true;
            isStunLoop = false;
            isStunEnd = false;
            isRoam = false;
            isTu = false;
            isBeginAttack = false;
            isIn = false;
            isOut = false;
            isAttackLaser = false;
        }
    }
    /// <summary>
    /// Plays roam once; its end_roam event leads to begin_attack or idle.
    /// </summary>
    void OnRoam()
    {
        if (!isRoam)
        {
            BodyBoss.state.SetAnimation(0, "roam", false);

            isBegin = false;
            isIdle = false;
            isDeath = false;
            isStun = false;
            isStunLoop = false;
            isStunEnd = false;
            isRoam = true;
            isTu = false;
            isBeginAttack = false;
            isIn = false;
            isOut = false;
            isAttackLaser = false;

        }
    }
    /// <summary>
    /// Starts the body charge: shows beam child 0 alone and loops tu_body. The charge sound call
    /// comes before the guard, so it runs on every call.
    /// </summary>
    void OnTu()
    {
        SoundController.instance.PlayTulasserBossLoop(SoundController.instance.TuloopBoss3, true);
        if (!isTu)
        {
            LaserBody.gameObject.SetActive(true);
            LaserBody.transform.GetChild(0).gameObject.SetActive(true);
            LaserBody.transform.GetChild(1).gameObject.SetActive(false);
            LaserBody.transform.GetChild(2).gameObject.SetActive(false);
            LaserBody.transform.GetChild(3).gameObject.SetActive(false);
            BodyBoss.state.SetAnimation(0, "tu_body", true);

           
            isBegin = false;
            isIdle = false;
            isDeath = false;
            isStun = false;
            isStunLoop = false;
            isStunEnd = false;
            isRoam = false;
            isTu = true;
            isBeginAttack = false;
            isIn = false;
            isOut = false;
            isAttackLaser = false;
        }
    }
    /// <summary>
    /// Plays begin_attack once; its end_begin_attack event starts the charge.
    /// </summary>
    void OnBeginAttack()
    {
        if (!isBeginAttack)
        {
            BodyBoss.state.SetAnimation(0, "begin_attack", false);

            isBegin = false;
            isIdle = false;
            isDeath = false;
            isStun = false;
            isStunLoop = false;
            isStunEnd = false;
            isRoam = false;
            isTu = false;
            isBeginAttack = true;
            isIn = false;
            isOut = false;
            isAttackLaser = false;
        }
    }
    /// <summary>
    /// Second half of a teleport. Its end_in event ends the creep wave.
    /// </summary>
    void OnIn()
    {
        if (!isIn)
        {
            SoundController.instance.PlayRandomSfx(new AudioClip[] {SoundController.instance.Tele1});
            BodyBoss.state.SetAnimation(0, "in", false);

            isBegin = false;
            isIdle = false;
            isDeath = false;
            isStun = false;
            isStunLoop = false;
            isStunEnd = false;
            isRoam = false;
            isTu = false;
            isBeginAttack = false;
            isIn = true;
            isOut = false;
            isAttackLaser = false;
        }
    }
    /// <summary>
    /// First half of a teleport. Its end_out event flips the boss and calls OnIn.
    /// </summary>
    void OnOut()
    {
        if (!isOut)
        {
            SoundController.instance.PlayRandomSfx(new AudioClip[] {SoundController.instance.Tele2});
            BodyBoss.state.SetAnimation(0, "out", false);
            isBegin = false;
            isIdle = false;
            isDeath = false;
            isStun = false;
            isStunLoop = false;
            isStunEnd = false;
            isRoam = false;
            isTu = false;
            isBeginAttack = false;
            isIn = false;
            isOut = true;
            isAttackLaser = false;
        }
    }
    /// <summary>
    /// Shows beam child 1 alone and plays attack_laze_2. Its attack event starts CreateLaser and
    /// its end_body_attack_laze event ends the turn.
    /// </summary>
    void OnAttackLaser()
    {
        if (!isAttackLaser)
        {
            LaserBody.gameObject.SetActive(true);
            LaserBody.transform.GetChild(0).gameObject.SetActive(false);
            LaserBody.transform.GetChild(1).gameObject.SetActive(true);
            LaserBody.transform.GetChild(2).gameObject.SetActive(false);
            LaserBody.transform.GetChild(3).gameObject.SetActive(false);
            BodyBoss.state.SetAnimation(0, "attack_laze_2", false);

          
            isBegin = false;
            isIdle = false;
            isDeath = false;
            isStun = false;
            isStunLoop = false;
            isStunEnd = false;
            isRoam = false;
            isTu = false;
            isBeginAttack = false;
            isIn = false;
            isOut = false;
            isAttackLaser = true;
        }
    }
    /// <summary>
    /// Guarded by isAttackLaser rather than its own flag, so it does nothing while the fire state
    /// is set. It hides the whole body beam, including any charge visuals, and loops stun_loop.
    /// </summary>
    void OnStunLoop()
    {
        if (!isAttackLaser)
        {
            LaserBody.gameObject.SetActive(false);
            LaserBody.transform.GetChild(0).gameObject.SetActive(false);
            LaserBody.transform.GetChild(1).gameObject.SetActive(false);
            LaserBody.transform.GetChild(2).gameObject.SetActive(false);
            LaserBody.transform.GetChild(3).gameObject.SetActive(false);
            BodyBoss.state.SetAnimation(0, "stun_loop", true);


            isBegin = false;
            isIdle = false;
            isDeath = false;
            isStun = false;
            isStunLoop = true;
            isStunEnd = false;
            isRoam = false;
            isTu = false;
            isBeginAttack = false;
            isIn = false;
            isOut = false;
            isAttackLaser = false;
        }
    }
    /// <summary>
    /// Also guarded by isAttackLaser. Clearing isStunLoop stops CheckHealthHead from calling this
    /// on every frame; the end_stun event then returns the body to idle.
    /// </summary>
    void OnStunEnd()
    {
        if (!isAttackLaser)
        {
            BodyBoss.state.SetAnimation(0, "end_stun", false);


            isBegin = false;
            isIdle = false;
            isDeath = false;
            isStun = false;
            isStunLoop = false;
            isStunEnd = true;
            isRoam = false;
            isTu = false;
            isBeginAttack = false;
            isIn = false;
            isOut = false;
            isAttackLaser = false;
        }
    }
    /// <summary>
    /// Shows turret 1's firing child and plays attack once. Its effect_attack event fires the beam
    /// and end_attack ends the run.
    /// </summary>
    void OnAttackVoi1()
    {
        if (!isAttackVoi1)
        {
            LaserVoi1.gameObject.SetActive(true);
            LaserVoi1.transform.GetChild(0).gameObject.SetActive(false);
            LaserVoi1.transform.GetChild(1).gameObject.SetActive(true);
            LaserVoi1.transform.GetChild(2).gameObject.SetActive(false);
            LaserVoi1.transform.GetChild(3).gameObject.SetActive(false);
            Voi1.state.SetAnimation(0, "attack", false);
            isAttackVoi1 = true;
            isIdelVoi1 = false;
            isStunVoi1 = false;
            isTuVoi1 = false;
        }
    }
    /// <summary>
    /// Loops turret 1's idle only when it is not already idle.
    /// </summary>
    void OnIdleVoi1()
    {
        if (!isIdelVoi1)
        {
            Voi1.state.SetAnimation(0, "idle", true);
            isAttackVoi1 = false;
            isIdelVoi1 = true;
            isStunVoi1 = false;
            isTuVoi1 = false;
        }
    }
    /// <summary>
    /// Hides turret 1's whole beam and plays stun once. Its end_stun event ends the run and slides
    /// the turret back in.
    /// </summary>
    void OnStunVoi1()
    {
        if (!isStunVoi1)
        {
            LaserVoi1.gameObject.SetActive(false);
            LaserVoi1.transform.GetChild(0).gameObject.SetActive(false);
            LaserVoi1.transform.GetChild(1).gameObject.SetActive(false);
            LaserVoi1.transform.GetChild(2).gameObject.SetActive(false);
            LaserVoi1.transform.GetChild(3).gameObject.SetActive(false);
            Voi1.state.SetAnimation(0, "stun", false);
            isAttackVoi1 = false;
            isIdelVoi1 = false;
            isStunVoi1 = true;
            isTuVoi1 = false;
        }
    }
    /// <summary>
    /// Starts turret 1's charge: shows beam child 0 and loops tu. The charge sound call comes
    /// before the guard, so it runs on every call.
    /// </summary>
    void OnTuVoi1()
    {
        SoundController.instance.PlayTulasserBossLoopVoi1(SoundController.instance.TuloopBoss3, true);
        if (!isTuVoi1)
        {
            LaserVoi1.gameObject.SetActive(true);
            LaserVoi1.transform.GetChild(0).gameObject.SetActive(true);
            LaserVoi1.transform.GetChild(1).gameObject.SetActive(false);
            LaserVoi1.transform.GetChild(2).gameObject.SetActive(false);
            LaserVoi1.transform.GetChild(3).gameObject.SetActive(false);
            Voi1.state.SetAnimation(0, "tu", true);
            isAttackVoi1 = false;
            isIdelVoi1 = false;
            isStunVoi1 = false;
            isTuVoi1 = true;
        }
    }
    /// <summary>
    /// Same as OnAttackVoi1, for turret 2.
    /// </summary>
    void OnAttackVoi2()
    {
        if (!isAttackVoi2)
        {
            LaserVoi2.gameObject.SetActive(true);
            LaserVoi2.transform.GetChild(0).gameObject.SetActive(false);
            LaserVoi2.transform.GetChild(1).gameObject.SetActive(true);
            LaserVoi2.transform.GetChild(2).gameObject.SetActive(false);
            LaserVoi2.transform.GetChild(3).gameObject.SetActive(false);
            Voi2.state.SetAnimation(0, "attack", false);
            isAttackVoi2 = true;
            isIdelVoi2 = false;
            isStunVoi2 = false;
            isTuVoi2 = false;
        }
    }
    void OnIdleVoi2()
    {
        if (!isIdelVoi2)
        {
            Voi2.state.SetAnimation(0, "idle", true);
            isAttackVoi2 = false;
            isIdelVoi2 = true;
            isStunVoi2 = false;
            isTuVoi2 = false;
        }
    }
    /// <summary>
    /// Same as OnStunVoi1, for turret 2.
    /// </summary>
    void OnStunVoi2()
    {
        if (!isStunVoi2)
        {
            LaserVoi2.gameObject.SetActive(false);
            LaserVoi2.transform.GetChild(0).gameObject.SetActive(false);
            LaserVoi2.transform.GetChild(1).gameObject.SetActive(false);
            LaserVoi2.transform.GetChild(2).gameObject.SetActive(false);
            LaserVoi2.transform.GetChild(3).gameObject.SetActive(false);
            Voi2.state.SetAnimation(0, "stun", false);
            isAttackVoi2 = false;
            isIdelVoi2 = false;
            isStunVoi2 = true;
            isTuVoi2 = false;
        }
    }
    /// <summary>
    /// Same as OnTuVoi1, for turret 2, including the sound call before the guard.
    /// </summary>
    void OnTuVoi2()
    {
        SoundController.instance.PlayTulasserBossLoopVoi2(SoundController.instance.TuloopBoss3, true);
        if (!isTuVoi2)
        {
            LaserVoi2.gameObject.SetActive(true);
            LaserVoi2.transform.GetChild(0).gameObject.SetActive(true);
            LaserVoi2.transform.GetChild(1).gameObject.SetActive(false);
            LaserVoi2.transform.GetChild(2).gameObject.SetActive(false);
            LaserVoi2.transform.GetChild(3).gameObject.SetActive(false);
            Voi2.state.SetAnimation(0, "tu", true);
            isAttackVoi2 = false;
            isIdelVoi2 = false;
            isStunVoi2 = false;
            isTuVoi2 = true;
        }
    }
    /// <summary>
    /// Same as OnAttackVoi1, for turret 3.
    /// </summary>
    void OnAttackVoi3()
    {
        if (!isAttackVoi3)
        {
            LaserVoi3.gameObject.SetActive(true);
            LaserVoi3.transform.GetChild(0).gameObject.SetActive(false);
            LaserVoi3.transform.GetChild(1).gameObject.SetActive(true);
            LaserVoi3.transform.GetChild(2).gameObject.SetActive(false);
            LaserVoi3.transform.GetChild(3).gameObject.SetActive(false);
            Voi3.state.SetAnimation(0, "attack", false);
            isAttackVoi3 = true;
            isIdelVoi3 = false;
            isStunVoi3 = false;
            isTuVoi3 = false;
        }
    }
    void OnIdleVoi3()
    {
        if (!isIdelVoi3)
        {
            Voi3.state.SetAnimation(0, "idle", true);
            isAttackVoi3 = false;
            isIdelVoi3 = true;
            isStunVoi3 = false;
            isTuVoi3 = false;
        }
    }
    /// <summary>
    /// Same as OnStunVoi1, for turret 3.
    /// </summary>
    void OnStunVoi3()
    {
        if (!isStunVoi3)
        {
            LaserVoi3.gameObject.SetActive(false);
            LaserVoi3.transform.GetChild(0).gameObject.SetActive(false);
            LaserVoi3.transform.GetChild(1).gameObject.SetActive(false);
            LaserVoi3.transform.GetChild(2).gameObject.SetActive(false);
            LaserVoi3.transform.GetChild(3).gameObject.SetActive(false);
            Voi3.state.SetAnimation(0, "stun", false);
            isAttackVoi3 = false;
            isIdelVoi3 = false;
            isStunVoi3 = true;
            isTuVoi3 = false;
        }
    }
    /// <summary>
    /// Same as OnTuVoi1, for turret 3, including the sound call before the guard.
    /// </summary>
    void OnTuVoi3()
    {
        SoundController.instance.PlayTulasserBossLoopVoi3(SoundController.instance.TuloopBoss3, true);
        if (!isTuVoi3)
        {
            LaserVoi3.gameObject.SetActive(true);
            LaserVoi3.transform.GetChild(0).gameObject.SetActive(true);
            LaserVoi3.transform.GetChild(1).gameObject.SetActive(false);
            LaserVoi3.transform.GetChild(2).gameObject.SetActive(false);
            LaserVoi3.transform.GetChild(3).gameObject.SetActive(false);
            Voi3.state.SetAnimation(0, "tu", true);
            isAttackVoi3 = false;
            isIdelVoi3 = false;
            isStunVoi3 = false;
            isTuVoi3 = true;
        }
    }
}
