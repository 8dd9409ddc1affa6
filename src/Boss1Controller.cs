/*
 * Runs a Spine-animated boss fight as a per-frame state machine. Start launches a delayed entrance
 * coroutine, which shows the boss, sets animation crossfades and spawns the laser object. Update
 * then slides the boss to its end position. Two seconds after the boss arrives, each frame starts
 * a new attack turn whenever none is running, checks whether the laser's head gauge was broken so
 * the boss is stunned, and checks for death. Each turn is a coroutine (CallLasser or
 * CallCreateCrep) that keeps isRunTurrn true until it finishes, so a new turn begins only after
 * the previous one ends. Spine animation events come back through HandleEvent to return to idle,
 * spawn creeps or hide the boss. During an unfinished BossTalking tutorial, turns follow a fixed
 * script instead of random choice.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Extends BossController and uses its inherited members (BossGO, StartPosBoss, EndPosBoss,
/// bossStun, EFBossDie, curentBoss, currentActionBoss) plus its static shake timer and amount.
/// </summary>
public class Boss1Controller : BossController {
    /// <summary>
    /// Every animation change goes through this skeleton's state on track 0. Each On* method also
    /// sets its TimeScale: 0.6 for the entrance and 1 for everything else.
    /// </summary>
    public Spine.Unity.SkeletonAnimation currentAmin;

    [HeaderAttribute ("Controller Boss")]
    public UnityEngine.Transform BuletTran;
    /// <summary>
    /// Spawn points picked by side. Index 1 is used for Left, with creeps mirrored by an x scale of
    /// -1, and index 0 is used for Right. At least two entries are needed.
    /// </summary>
    public List<Transform> LstTranCrep;
    /// <summary>
    /// Paired by index with LstTranCrep, and handed to each spawned creep as its LocationCheck.
    /// </summary>
    public List<GameObject> LstBoxLocation;
    /// <summary>
    /// Child 0 is a gauge whose material "_Fill" shows how much of the current laser's head health
    /// is gone. Child 0's child 0 carries a MonterHealthTaget that HeathFillAmin toggles.
    /// </summary>
    public GameObject BoxHit;
    /// <summary>
    /// These three tutorial objects are shown one after another by CallLasser on the first scripted
    /// turn, and hidden together by Update when the player touches.
    /// </summary>
    public GameObject HightLightCentre;
    public GameObject TagetHight;
    public GameObject TextTagetBoss;

    [HideInInspector]
    public bool isBossTuLaser;
    [HideInInspector]
    public LaserSkill currentLaser;
    [HideInInspector]
    public List<GameObject> LissCrepp;

    [HeaderAttribute ("100-60")]
    public List<GameObject> LaserBossLv1;
    public List<GameObject> CreateCreepLv1;

    [HeaderAttribute ("60-30")]
    public List<GameObject> LaserBossLv2;
    public List<GameObject> CreateCreepLv2;

    [HeaderAttribute ("30-0")]
    public List<GameObject> LaserBossLv3;
    public List<GameObject> CreateCreepLv3;

    /// <summary>
    /// Animation flags. Each On* method plays its clip only if its own flag is false, then sets
    /// that flag and clears the others, so calling it again every frame does not restart the clip.
    /// </summary>
    private bool isIdle;
    private bool isAppear;
    private bool isDeath;
    private bool isLaser;
    private bool isCreateMonster;
    private bool isStun;
    private bool isTuLaser;

    private float TimeStartAppear;
    /// <summary>
    /// Starts very large so Update's "Time.time &gt; timeEndAppear + 2" test stays false until
    /// ShowAppear records the real arrival time.
    /// </summary>
    private float timeEndAppear = 99999;
    /// <summary>
    /// While true, Update does nothing but drive ShowAppear; the turn, head and death checks wait.
    /// </summary>
    private bool isShowAppear;
    private bool isEndAppear;
    /// <summary>
    /// Prefab spawned once by DelayAppear. Its children 0 to 3 are shown one at a time for the
    /// phases timed by TimeTuStart, TimeTuFising, TimeBigLaser and TimeLaserEnd.
    /// </summary>
    public GameObject LaserBoss;
    private GameObject laser;
    /// <summary>
    /// Set once the laser object exists, so neither DelayAppear nor CallLasser spawns a second one.
    /// </summary>
    private bool isLaserHaving;
    private float _timeNewTurn = 999999;
    /// <summary>
    /// Latch so the head-break stun fires only once per laser turn; CallLasser clears it when a new
    /// turn starts.
    /// </summary>
    private bool isStunForHead = false;
    /// <summary>
    /// Scripted tutorial step: 0, 1 and 2 pick the three tutorial turns in
    /// CheckBossControllHealthLevel.
    /// </summary>
    private int tutorialTurn = 0;
    /// <summary>
    /// Limits the head-break check to the charge window, so breaking the head later has no effect.
    /// </summary>
    private bool ischeckHealthHead = false;
    private float _timeStartTurn;
    /// <summary>
    /// True while a laser sequence is playing. It guards against starting a second sequence, and it
    /// also stops CallCreateCrep from playing its creep animation.
    /// </summary>
    private bool _isRunEfLaser = false;
    /// <summary>
    /// Gate for turn selection: set when a turn starts, and cleared only at the end of CallLasser
    /// or CallCreateCrep.
    /// </summary>
    private bool isRunTurrn = false;

    /// <summary>
    /// Set by CallCreateCrep and read when the "creep" animation event fires. It must be assigned
    /// before that event arrives, or HandleEvent would read null.
    /// </summary>
    private CreateCreep currentCreate;

    /// <summary>
    /// Runs before Start, so DelayAppear can read curentBoss timings. Hides both the hit box and
    /// the boss object until the entrance.
    /// </summary>
    private void OnEnable () {
        BoxHit.SetActive (false);
        curentBoss = this.gameObject.GetComponent<InfoBoss> ().currentBoss;
        BossGO.SetActive (false);

    }

    void Start () {
        // The whole fight begins from this single coroutine. It also subscribes HandleEvent, so
        // the subscription happens only once.
        StartCoroutine (DelayAppear ());
    }

    /// <summary>
    /// Per frame, in order: entrance or fight checks, camera shake, tutorial touch gate, then
    /// keeping the laser and death effect on the anchor.
    /// </summary>
    void Update () {
        if (isShowAppear) {
            ShowAppear ();
        } else {
            // The fight checks start two seconds after arrival and stop for good once OnDie sets
            // isDeath. OnIdle clears isDeath, but after OnDie OnIdle can no longer run because
            // isIdle is left true.
            if (Time.time > timeEndAppear + 2 && isDeath == false) {
                CheckBossControllHealthLevel ();
                CheckHealthHead ();
                CheckBossDie ();
            }
        }
        if (BossController.shakeTimer >= 0) {
            // Each frame while the shared timer is zero or more, the boss jumps by a random offset
            // inside a circle of radius shakeAmount. With shakeAmount 0.05, each frame moves it by
            // up to 0.05 units, and the offsets accumulate on the current position.
            Vector2 shakePosition = Random.insideUnitCircle * BossController.shakeAmount;
            BossGO.transform.position = new Vector3 (BossGO.transform.position.x + shakePosition.x, BossGO.transform.position.y + shakePosition.y,
                BossGO.transform.position.z);
            BossController.shakeTimer -= Time.deltaTime;
        }
        // Tutorial gate after the first scripted laser's highlight. Time.timeScale is 0 at this
        // point, but Update keeps running, so this is where the pause ends.
        if (GameManager.instance.currentTut.isCompleteLevel == false && GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.BossTalking && currentActionBoss == BossAction.ShowTaget) {
            if (isEndTagetBoss) {
                TutorialController.instance.btnJoystic.transform.GetComponent<CnControls.SimpleJoystick> ().enabled = true;
                TutorialController.instance.btnJoystic.transform.GetChild (0).gameObject.GetComponent<CanvasGroup> ().alpha = 1;
            }

            // A touch, once the target display has ended, restores normal time and enables the hit
            // box. This lets the 1 s wait in CallLasser finish.
            if (PlayerController.instance.currentTouch == TypeJoystick.Touch && isEndTagetBoss) {
                BoxHit.SetActive (true);
                Time.timeScale = 1;
                currentActionBoss = BossAction.DameToBoss;
                HightLightCentre.SetActive (false);
                TagetHight.SetActive (false);
                TextTagetBoss.SetActive (false);
            }
        }
        if (isLaserHaving == true) {
            // The laser is parented to this transform rather than the boss object, so it is moved
            // onto BuletTran every frame to follow the boss.
            laser.transform.position = BuletTran.position;

        }
        if (isDeath) {
            EFBossDie.transform.position = BuletTran.position;

        }

    }

    /// <summary>
    /// Shows the warning and shakes the camera for TimeDelayAppear / 1.8 seconds; a 3.6 s delay
    /// gives a 2 s shake. After the delay, it places the boss at StartPosBoss and hands control to
    /// ShowAppear.
    /// </summary>
    IEnumerator DelayAppear () {
        UIPlayController.instance.ShowBossWarning ();
        CameraFollow.SakeCamera (0.05f, curentBoss.TimeDelayAppear / 1.8f);
        yield return new WaitForSeconds (curentBoss.TimeDelayAppear);

        BossGO.SetActive (true);
        BossGO.transform.position = StartPosBoss;
        TimeStartAppear = Time.time;
        isShowAppear = true;
        SakeBossGO (0.05f, curentBoss.TimeAppear);
        CameraFollow.SakeCamera (0.01f, curentBoss.TimeAppear);
        // 0.2 s crossfades for each ordered pair among the six looping and action clips, 30 pairs
        // in all. "die" appears only as a target, never as a source.
        currentAmin.state.Data.SetMix ("idle", "appear", 0.2f);
        currentAmin.state.Data.SetMix ("idle", "ban laser", 0.2f);
        currentAmin.state.Data.SetMix ("idle", "co giat", 0.2f);
        currentAmin.state.Data.SetMix ("idle", "die", 0.2f);
        currentAmin.state.Data.SetMix ("idle", "thaquai", 0.2f);
        currentAmin.state.Data.SetMix ("idle", "tu laser", 0.2f);

        currentAmin.state.Data.SetMix ("appear", "idle", 0.2f);
        currentAmin.state.Data.SetMix ("appear", "ban laser", 0.2f);
        currentAmin.state.Data.SetMix ("appear", "co giat", 0.2f);
        currentAmin.state.Data.SetMix ("appear", "die", 0.2f);
        currentAmin.state.Data.SetMix ("appear", "thaquai", 0.2f);
        currentAmin.state.Data.SetMix ("appear", "tu laser", 0.2f);

        currentAmin.state.Data.SetMix ("ban laser", "appear", 0.2f);
        currentAmin.state.Data.SetMix ("ban laser", "idle", 0.2f);
        currentAmin.state.Data.SetMix ("ban laser", "co giat", 0.2f);
        currentAmin.state.Data.SetMix ("ban laser", "die", 0.2f);
        currentAmin.state.Data.SetMix ("ban laser", "thaquai", 0.2f);
        currentAmin.state.Data.SetMix ("ban laser", "tu laser", 0.2f);

        currentAmin.state.Data.SetMix ("co giat", "appear", 0.2f);
        currentAmin.state.Data.SetMix ("co giat", "ban laser", 0.2f);
        currentAmin.state.Data.SetMix ("co giat", "idle", 0.2f);
        currentAmin.state.Data.SetMix ("co giat", "die", 0.2f);
        currentAmin.state.Data.SetMix ("co giat", "thaquai", 0.2f);
        currentAmin.state.Data.SetMix ("co giat", "tu laser", 0.2f);

        currentAmin.state.Data.SetMix ("thaquai", "appear", 0.2f);
        currentAmin.state.Data.SetMix ("thaquai", "ban laser", 0.2f);
        currentAmin.state.Data.SetMix ("thaquai", "co giat", 0.2f);
        currentAmin.state.Data.SetMix ("thaquai", "die", 0.2f);
        currentAmin.state.Data.SetMix ("thaquai", "idle", 0.2f);
        currentAmin.state.Data.SetMix ("thaquai", "tu laser", 0.2f);

        currentAmin.state.Data.SetMix ("tu laser", "appear", 0.2f);
        currentAmin.state.Data.SetMix ("tu laser", "ban laser", 0.2f);
        currentAmin.state.Data.SetMix ("tu laser", "co giat", 0.2f);
        currentAmin.state.Data.SetMix ("tu laser", "die", 0.2f);
        currentAmin.state.Data.SetMix ("tu laser", "thaquai", 0.2f);
        currentAmin.state.Data.SetMix ("tu laser", "idle", 0.2f);

        // Clears every animation flag so the first OnAppear and OnIdle calls are not skipped.
        isIdle = false;
        isDeath = false;
        isStun = false;
        isAppear = false;
        isLaser = false;
        isCreateMonster = false;
        isStun = false;
        isTuLaser = false;
        // Spine events from every clip now route to HandleEvent.
        currentAmin.state.Event += HandleEvent;
        if (!isLaserHaving) {
            laser = Instantiate (LaserBoss, new Vector3 (BuletTran.transform.position.x, BuletTran.transform.position.y, BuletTran.transform.position.z), Quaternion.identity,
                this.transform);
            isLaserHaving = true;
        }
    }

    /// <summary>
    /// Called every frame during the entrance. Each frame it keeps the looping "appear" clip
    /// active, moves the boss toward EndPosBoss at SpeedAppear units per second, and feeds the
    /// camera a point equal to (position + (0,1,0)) * 2/3. For example, a boss at (0,5,0) gives a
    /// camera point of (0,4,0).
    /// </summary>
    void ShowAppear () {

        OnAppear ();

        CameraFollow.LstPositionBoss.Add ((BossGO.transform.position + new Vector3 (0, 1, 0)) * 2 / 3);
        BossGO.transform.position = Vector3.MoveTowards (BossGO.transform.position, EndPosBoss, curentBoss.SpeedAppear * Time.deltaTime);
        CameraFollow.TargetBoss.transform.position = tagetCamera.position;
        // MoveTowards returns the target exactly once the remaining distance fits in one step, so
        // this equality test does fire.
        if (BossGO.transform.position == EndPosBoss) {
            // Snaps x to 0 on arrival whatever EndPosBoss.x is, while keeping its y and z.
            BossGO.transform.position = new Vector3 (0, EndPosBoss.y, EndPosBoss.z);
            // In the BossTalking tutorial the hit box stays hidden here; CallLasser and the touch
            // gate enable it later.
            if (GameManager.instance.currentTut.isCompleteLevel == false && GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.BossTalking) {
                BoxHit.SetActive (false);
            } else {
                BoxHit.SetActive (true);
            }

            UIPlayController.instance.ShowpanelBoss ();
            UIPlayController.instance.ShowValueHeathBoss (curentBoss.HealthPoint, curentBoss.MaxHealthPoint);
            OnIdle ();
            isEndAppear = true;
            isShowAppear = false;
            // Recording the arrival time starts the two-second wait before the first turn.
            timeEndAppear = Time.time;
        }
    }
    /// <summary>
    /// Updates the head gauge on BoxHit child 0. With isHitDame false, it resets current.HealHead
    /// to its maximum, so the fill becomes 0. With isHitDame true, it shows the inner marker,
    /// enables MonterHealthTaget only if time is within the last 0.5 s, and hides the gauge once
    /// currentLaser's head health is gone.
    /// </summary>
    public void HeathFillAmin (bool isHitDame, float time, LaserSkill current) {
        BoxHit.transform.GetChild (0).gameObject.SetActive (true);
        if (isHitDame) {
            if (time < Time.time - 0.5f) {
                BoxHit.transform.GetChild (0).GetChild (0).gameObject.SetActive (true);
                BoxHit.transform.GetChild (0).GetChild (0).GetComponent<MonterHealthTaget> ().enabled = false;
            } else {
                BoxHit.transform.GetChild (0).GetChild (0).gameObject.SetActive (true);
                BoxHit.transform.GetChild (0).GetChild (0).GetComponent<MonterHealthTaget> ().enabled = true;
            }

            if (currentLaser.HealHead <= 0) {
                BoxHit.transform.GetChild (0).gameObject.SetActive (false);
            }
        } else {
            BoxHit.transform.GetChild (0).GetChild (0).GetComponent<MonterHealthTaget> ().enabled = false;
            current.HealHead = current.MaxHealHead;
        }
        // Fill is the consumed share of head health: full health gives 0, and none left gives 1. A
        // fill of 0 or less hides the inner marker.
        float _healthValueTarget = (current.MaxHealHead - current.HealHead) / current.MaxHealHead;
        if (_healthValueTarget <= 0) {
            BoxHit.transform.GetChild (0).GetChild (0).gameObject.SetActive (false);
        }

        BoxHit.transform.GetChild (0).GetComponent<Renderer> ().material.SetFloat ("_Fill", _healthValueTarget);
    }
    /// <summary>
    /// Called every frame during the fight. It acts only in the charge window and only once per
    /// laser turn.
    /// </summary>
    public void CheckHealthHead () {
        if (ischeckHealthHead) {
            if (currentLaser != null) {
                if (isStunForHead == false && currentLaser.HealHead <= 0) {
                    // The stun hides the gauge and all four laser stages. CallLasser then sees
                    // HealHead at or below zero after TimeTuStart and takes the cancel branch
                    // instead of firing.
                    OnStun ();
                    BoxHit.transform.GetChild (0).gameObject.SetActive (false);
                    laser.transform.GetChild (0).gameObject.SetActive (false);
                    laser.transform.GetChild (1).gameObject.SetActive (false);
                    laser.transform.GetChild (2).gameObject.SetActive (false);
                    laser.transform.GetChild (3).gameObject.SetActive (false);
                    isStunForHead = true;
                }
            }

        }
    }

    /// <summary>
    /// Runs the death path only once: OnDie sets isDeath, so Update stops calling this method.
    /// OnDie also stops every coroutine, ending any running turn.
    /// </summary>
    public void CheckBossDie () {
        if (curentBoss.HealthPoint <= 0) {
            OnDie ();
            BoxHit.SetActive (false);
            if (laser != null) {
                laser.transform.GetChild (0).gameObject.SetActive (false);
                laser.transform.GetChild (1).gameObject.SetActive (false);
                laser.transform.GetChild (2).gameObject.SetActive (false);
                laser.transform.GetChild (3).gameObject.SetActive (false);
            }
            // Adds one to each active daily task of type KillBoss, then saves the task data.
            for (int i = 0; i < GameManager.DataDaiLyTask.ListTaskActive.Count; i++) {
                if (GameManager.DataDaiLyTask.ListTaskActive[i].TypeTask == TypeTask.KillBoss) {
                    GameManager.DataDaiLyTask.ListTaskActive[i].CurrentValue += 1;
                }

            }
            StStorageLocal.SetDataDailyTask (GameManager.DataDaiLyTask);
            GameController.instance.IsShield = true;
        }
    }
    /// <summary>
    /// Starts one turn when the entrance is done and no turn is running. With the tutorial
    /// complete, it picks a band from the health ratio. Within that band, a roll in [0,100) below
    /// 20 gives a laser turn (20% odds); any other roll gives a creep wave. Each Random.Range(0,
    /// Count) index covers the whole list, so each list used needs at least one entry.
    /// </summary>
    public void CheckBossControllHealthLevel () {
        if (isEndAppear == true && isRunTurrn == false) {
            if (GameManager.instance.currentTut.isCompleteLevel) {
                if ((curentBoss.HealthPoint / curentBoss.MaxHealthPoint) > 0.6) {
                    _timeStartTurn = Time.time;
                    isRunTurrn = true;
                    float random = 0;
                    random = UnityEngine.Random.Range (0f, 100f);
                    if (random < 20) {
                        int index = UnityEngine.Random.Range (0, LaserBossLv1.Count);
                        // The chosen prefab's settings are copied into a new LaserSkill, so the
                        // prefab's InfoLaserBoss data is never the object that CallLasser changes.
                        LaserSkill laserSkill = new LaserSkill ();
                        laserSkill.DameLaser = LaserBossLv1 [index].GetComponent<InfoLaserBoss> ().current.DameLaser;
                        laserSkill.HealHead = LaserBossLv1 [index].GetComponent<InfoLaserBoss> ().current.HealHead;
                        laserSkill.LaserGO = LaserBossLv1 [index].GetComponent<InfoLaserBoss> ().current.LaserGO;
                        laserSkill.MaxHealHead = LaserBossLv1 [index].GetComponent<InfoLaserBoss> ().current.MaxHealHead;
                        laserSkill.TimeWaitNext = LaserBossLv1 [index].GetComponent<InfoLaserBoss> ().current.TimeWaitNext;
                        laserSkill.TimeTuStart = LaserBossLv1 [index].GetComponent<InfoLaserBoss> ().current.TimeTuStart;
                        laserSkill.TimeTuFising = LaserBossLv1 [index].GetComponent<InfoLaserBoss> ().current.TimeTuFising;
                        laserSkill.TimeBigLaser = LaserBossLv1 [index].GetComponent<InfoLaserBoss> ().current.TimeBigLaser;
                        laserSkill.TimeLaserEnd = LaserBossLv1 [index].GetComponent<InfoLaserBoss> ().current.TimeLaserEnd;
                        StartCoroutine (CallLasser (laserSkill));
                    } else {

                        int j = UnityEngine.Random.Range (0, CreateCreepLv1.Count);
                        StartCoroutine (CallCreateCrep (CreateCreepLv1 [j].GetComponent<InfoCreateCrep> ().current));
                    }
                } else if ((curentBoss.HealthPoint / curentBoss.MaxHealthPoint) > 0.3 && (curentBoss.HealthPoint / curentBoss.MaxHealthPoint) <= 0.6) {
                    _timeStartTurn = Time.time;
                    isRunTurrn = true;
                    float random = 0;
                    random = UnityEngine.Random.Range (0f, 100f);
                    if (random < 20) {
                        int index = UnityEngine.Random.Range (0, LaserBossLv2.Count);
                        LaserSkill laserSkill = new LaserSkill ();
                        laserSkill.DameLaser = LaserBossLv2 [index].GetComponent<InfoLaserBoss> ().current.DameLaser;
                        laserSkill.HealHead = LaserBossLv2 [index].GetComponent<InfoLaserBoss> ().current.HealHead;
                        laserSkill.LaserGO = LaserBossLv2 [index].GetComponent<InfoLaserBoss> ().current.LaserGO;
                        laserSkill.MaxHealHead = LaserBossLv2 [index].GetComponent<InfoLaserBoss> ().current.MaxHealHead;
                        laserSkill.TimeWaitNext = LaserBossLv2 [index].GetComponent<InfoLaserBoss> ().current.TimeWaitNext;
                        laserSkill.TimeTuStart = LaserBossLv2 [index].GetComponent<InfoLaserBoss> ().current.TimeTuStart;
                        laserSkill.TimeTuFising = LaserBossLv2 [index].GetComponent<InfoLaserBoss> ().current.TimeTuFising;
                        laserSkill.TimeBigLaser = LaserBossLv2 [index].GetComponent<InfoLaserBoss> ().current.TimeBigLaser;
                        laserSkill.TimeLaserEnd = LaserBossLv2 [index].GetComponent<InfoLaserBoss> ().current.TimeLaserEnd;
                        StartCoroutine (CallLasser (laserSkill));
                    } else {

                        int j = UnityEngine.Random.Range (0, CreateCreepLv2.Count);
                        StartCoroutine (CallCreateCrep (CreateCreepLv2 [j].GetComponent<InfoCreateCrep> ().current));
                    }
                } else {
                    _timeStartTurn = Time.time;
                    isRunTurrn = true;
                    float random = 0;
                    random = UnityEngine.Random.Range (0f, 100f);

                    if (random < 20) {

                        int index = UnityEngine.Random.Range (0, LaserBossLv3.Count);
                        LaserSkill laserSkill = new LaserSkill ();
                        laserSkill.DameLaser = LaserBossLv3 [index].GetComponent<InfoLaserBoss> ().current.DameLaser;
                        laserSkill.HealHead = LaserBossLv3 [index].GetComponent<InfoLaserBoss> ().current.HealHead;
                        laserSkill.LaserGO = LaserBossLv3 [index].GetComponent<InfoLaserBoss> ().current.LaserGO;
                        laserSkill.MaxHealHead = LaserBossLv3 [index].GetComponent<InfoLaserBoss> ().current.MaxHealHead;
                        laserSkill.TimeWaitNext = LaserBossLv3 [index].GetComponent<InfoLaserBoss> ().current.TimeWaitNext;
                        laserSkill.TimeTuStart = LaserBossLv3 [index].GetComponent<InfoLaserBoss> ().current.TimeTuStart;
                        laserSkill.TimeTuFising = LaserBossLv3 [index].GetComponent<InfoLaserBoss> ().current.TimeTuFising;
                        laserSkill.TimeBigLaser = LaserBossLv3 [index].GetComponent<InfoLaserBoss> ().current.TimeBigLaser;
                        laserSkill.TimeLaserEnd = LaserBossLv3 [index].GetComponent<InfoLaserBoss> ().current.TimeLaserEnd;
                        StartCoroutine (CallLasser (laserSkill));
                    } else {

                        int j = UnityEngine.Random.Range (0, CreateCreepLv3.Count);
                        StartCoroutine (CallCreateCrep (CreateCreepLv3 [j].GetComponent<InfoCreateCrep> ().current));
                    }
                }
            } else {
                // Tutorial script. Turn 0 is a laser with 600 head health plus the highlight
                // sequence. Turn 1 is a laser with 4000 head health whose damage equals the
                // player's current health. Turn 2 is a creep wave. Once tutorialTurn reaches 3, no
                // case matches, but isRunTurrn is already true, so no further turn starts. Outside
                // BossTalking, nothing happens here.
                if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.BossTalking) {
                    _timeStartTurn = Time.time;
                    isRunTurrn = true;
                    switch (tutorialTurn) {
                        case 0:
                            //+ gan 600 maxmauj
                            int laserIndex = 0;
                            laserIndex = UnityEngine.Random.Range (0, LaserBossLv1.Count);
                            LaserSkill laserSkill = new LaserSkill ();
                            laserSkill.DameLaser = LaserBossLv1 [laserIndex].GetComponent<InfoLaserBoss> ().current.DameLaser;
                            laserSkill.HealHead = 600;
                            laserSkill.LaserGO = LaserBossLv1 [laserIndex].GetComponent<InfoLaserBoss> ().current.LaserGO;
                            laserSkill.MaxHealHead = 600;
                            laserSkill.TimeWaitNext = LaserBossLv1 [laserIndex].GetComponent<InfoLaserBoss> ().current.TimeWaitNext;
                            laserSkill.TimeTuStart = LaserBossLv1 [laserIndex].GetComponent<InfoLaserBoss> ().current.TimeTuStart;
                            laserSkill.TimeTuFising = LaserBossLv1 [laserIndex].GetComponent<InfoLaserBoss> ().current.TimeTuFising;
                            laserSkill.TimeBigLaser = LaserBossLv1 [laserIndex].GetComponent<InfoLaserBoss> ().current.TimeBigLaser;
                            laserSkill.TimeLaserEnd = LaserBossLv1 [laserIndex].GetComponent<InfoLaserBoss> ().current.TimeLaserEnd;
                            StartCoroutine (CallLasser (laserSkill));
                            tutorialTurn++;

                            break;
                        case 2:
                            int j = UnityEngine.Random.Range (0, CreateCreepLv1.Count);
                            StartCoroutine (CallCreateCrep (CreateCreepLv1 [j].GetComponent<InfoCreateCrep> ().current));
                            tutorialTurn++;
                            break;
                        case 1:
                            //+ gan heath playre

                            int playerLaserIndex = 0;
                            playerLaserIndex = UnityEngine.Random.Range (0, LaserBossLv1.Count);
                            LaserSkill lethalLaserSkill = new LaserSkill ();
                            lethalLaserSkill.DameLaser = PlayerController.instance.currentCharacter.HealthPoint;
                            lethalLaserSkill.HealHead = 4000;
                            lethalLaserSkill.LaserGO = LaserBossLv1 [playerLaserIndex].GetComponent<InfoLaserBoss> ().current.LaserGO;
                            lethalLaserSkill.MaxHealHead = 4000;
                            lethalLaserSkill.TimeWaitNext = LaserBossLv1 [playerLaserIndex].GetComponent<InfoLaserBoss> ().current.TimeWaitNext;
                            lethalLaserSkill.TimeTuStart = LaserBossLv1 [playerLaserIndex].GetComponent<InfoLaserBoss> ().current.TimeTuStart;
                            lethalLaserSkill.TimeTuFising = LaserBossLv1 [playerLaserIndex].GetComponent<InfoLaserBoss> ().current.TimeTuFising;
                            lethalLaserSkill.TimeBigLaser = LaserBossLv1 [playerLaserIndex].GetComponent<InfoLaserBoss> ().current.TimeBigLaser;
                            lethalLaserSkill.TimeLaserEnd = LaserBossLv1 [playerLaserIndex].GetComponent<InfoLaserBoss> ().current.TimeLaserEnd;
                            StartCoroutine (CallLasser (lethalLaserSkill));
                            tutorialTurn++;
                            break;
                    }
                }
            }

        }
    }

    /// <summary>
    /// One laser turn. It copies the settings into currentLaser, then runs charge, pre-fire, big
    /// beam and end phases by showing laser children 0 to 3 in turn. If the head is broken during
    /// the charge, it skips the shot. Timing example: TimeTuStart 2, TimeTuFising 1, TimeBigLaser
    /// 1, TimeLaserEnd 0.5 and TimeWaitNext 3 give damage at 3 s, idle at 4.5 s and the next turn
    /// at 7.5 s. A broken head gives 2 + 0.2 + 3 = 5.2 s instead.
    /// </summary>
    IEnumerator CallLasser (LaserSkill current) {
        currentLaser = new LaserSkill ();
        currentLaser.DameLaser = current.DameLaser;
        currentLaser.HealHead = current.HealHead;
        currentLaser.MaxHealHead = current.MaxHealHead;
        currentLaser.TimeBigLaser = current.TimeBigLaser;
        currentLaser.TimeLaserEnd = current.TimeLaserEnd;
        currentLaser.TimeTuFising = current.TimeTuFising;
        currentLaser.TimeTuStart = current.TimeTuStart;
        currentLaser.TimeWaitNext = current.TimeWaitNext;
        currentLaser.LaserGO = current.LaserGO;
        isStunForHead = false;

        BoxHit.SetActive (true);
        // StartCoroutine runs this body up to its first yield right away, so this check sees
        // tutorialTurn still 0 before the caller increments it.
        if (GameManager.instance.currentTut.isCompleteLevel == false && GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.BossTalking && tutorialTurn == 0) {
            BoxHit.transform.GetChild (0).GetComponent<Renderer> ().material.SetFloat ("_Fill", 0);

            HeathFillAmin (false, Time.time, currentLaser);
            HightLightCentre.SetActive (true);
            yield return new WaitForSeconds (0.5f);
            TagetHight.SetActive (true);
            TagetHight.transform.position = BuletTran.position;
            yield return new WaitForSeconds (0.5f);
            TextTagetBoss.SetActive (true);
            TextTagetBoss.transform.position = TagetHight.transform.position;
            currentActionBoss = BossAction.ShowTaget;
            yield return new WaitForSeconds (0.5f);
            // WaitForSeconds uses scaled time, so the following 1 s wait does not finish until
            // Update's touch gate sets timeScale back to 1.
            Time.timeScale = 0;
            yield return new WaitForSeconds (1);

        }

        // Resets the gauge to empty and restores full head health before the charge begins.
        BoxHit.transform.GetChild (0).GetComponent<Renderer> ().material.SetFloat ("_Fill", 0);
        HeathFillAmin (false, Time.time, currentLaser);
        if (!isLaserHaving) {
            laser = Instantiate (currentLaser.LaserGO, new Vector3 (BuletTran.transform.position.x, BuletTran.transform.position.y, BuletTran.transform.position.z), Quaternion.identity,
                this.transform);
            isLaserHaving = true;
        }
        ischeckHealthHead = true;
        if (_isRunEfLaser == false) {
            _isRunEfLaser = true;
            OnTuLaser ();
            isBossTuLaser = true;
            laser.transform.GetChild (0).gameObject.SetActive (true);
            laser.transform.GetChild (1).gameObject.SetActive (false);
            laser.transform.GetChild (2).gameObject.SetActive (false);
            laser.transform.GetChild (3).gameObject.SetActive (false);

            // Breaking the head is only possible during this wait.
            yield return new WaitForSeconds (currentLaser.TimeTuStart);
            ischeckHealthHead = false;
            isBossTuLaser = false;
            BoxHit.transform.GetChild (0).gameObject.SetActive (false);
            if (currentLaser.HealHead > 0) {
                laser.transform.GetChild (0).gameObject.SetActive (false);
                laser.transform.GetChild (1).gameObject.SetActive (true);
                laser.transform.GetChild (2).gameObject.SetActive (false);
                laser.transform.GetChild (3).gameObject.SetActive (false);

                yield return new WaitForSeconds (currentLaser.TimeTuFising);
                OnBanLaser ();
                laser.transform.GetChild (0).gameObject.SetActive (false);
                laser.transform.GetChild (1).gameObject.SetActive (false);
                laser.transform.GetChild (2).gameObject.SetActive (true);
                laser.transform.GetChild (3).gameObject.SetActive (false);
                // Damage is applied once, when the big beam stage appears, with no hit test in
                // this method.
                PlayerController.instance.TakeDamageforPlayer (currentLaser.DameLaser);
                currentActionBoss = BossAction.PlayerDie;

                yield return new WaitForSeconds (currentLaser.TimeBigLaser);
                laser.transform.GetChild (0).gameObject.SetActive (false);
                laser.transform.GetChild (1).gameObject.SetActive (false);
                laser.transform.GetChild (2).gameObject.SetActive (false);
                laser.transform.GetChild (3).gameObject.SetActive (true);

                yield return new WaitForSeconds (currentLaser.TimeLaserEnd);
                OnIdle ();
                laser.transform.GetChild (0).gameObject.SetActive (false);
                laser.transform.GetChild (1).gameObject.SetActive (false);
                laser.transform.GetChild (2).gameObject.SetActive (false);
                laser.transform.GetChild (3).gameObject.SetActive (false);
                currentLaser = null;
                _isRunEfLaser = false;
            } else {
                laser.transform.GetChild (0).gameObject.SetActive (false);
                laser.transform.GetChild (1).gameObject.SetActive (false);
                laser.transform.GetChild (2).gameObject.SetActive (false);
                laser.transform.GetChild (3).gameObject.SetActive (false);
                _isRunEfLaser = false;
                yield return new WaitForSeconds (0.2f);
                currentLaser = null;
                OnIdle ();

            }

        }

        // Both branches wait TimeWaitNext before clearing the gate, so this delay separates one
        // turn from the next.
        yield return new WaitForSeconds (current.TimeWaitNext);

        isRunTurrn = false;
        OnIdle ();

    }

    /// <summary>
    /// Creep wave. Each round, it asks for the creep animation (unless a laser sequence is
    /// playing), subtracts CountCrepOnSecond, and waits 1 s. CountCrep 5 with 2 per second gives
    /// rounds at 5, 3 and 1, so three rounds. Because isCreateMonster stays set until
    /// "end_tha_quai", a round whose clip is still playing does not restart it. The actual spawning
    /// is done by the "creep" animation event.
    /// </summary>
    IEnumerator CallCreateCrep (CreateCreep current) {
        currentCreate = current;
        int count = current.CountCrep;
        while (count > 0) {
            for (int i = 0; i < current.CountCrepOnSecond; i++) {
                if (_isRunEfLaser == false) {
                    OnCreateMonster ();
                }

            }
            count = count - current.CountCrepOnSecond;
            yield return new WaitForSeconds (1f);
        }
        yield return new WaitForSeconds (current.TimeWaitNext);
        isRunTurrn = false;
        OnIdle ();

    }

    /// <summary>
    /// Spawns count creeps 0.5 s apart as children of this object. Each creep gets its location
    /// box, the player, and the player's head position at the moment it spawns. Each is added to
    /// LissCrepp.
    /// </summary>
    IEnumerator InstanceCreep (GameObject go, Vector3 pos, Vector3 localScale, string layerName, int orderLayer, GameObject boxCheck, int level, int count) {
        for (int i = 0; i < count; i++) {
            GameObject creep = Instantiate (go, pos, Quaternion.identity);
            creep.transform.localScale = localScale;
            creep.transform.parent = this.transform;
            creep.GetComponent<CreepController> ().LocationCheck = boxCheck;
            creep.GetComponent<CreepController> ().PotisionLast = PlayerController.instance.HeadTranform.position;
            creep.GetComponent<CreepController> ().currentPlayer = PlayerController.instance;
            LissCrepp.Add (creep);
            SoundController.instance.PlayRandomSfx(SoundController.instance.bossAttackCreep);
            yield return new WaitForSeconds (0.5f);
        }

    }
    /// <summary>
    /// Called by name through Invoke three seconds after OnDie, so renaming this method would stop
    /// it from being called.
    /// </summary>
    void delaydie () {
        GameController.instance.IsBossDie = true;
    }
    /// <summary>
    /// Reacts to Spine events by name. The action events return the boss to idle, "end_die" hides
    /// the boss, and "creep" spawns CountCrepOnSecond creeps at the side chosen by currentCreate.
    /// </summary>
    private void HandleEvent (Spine.TrackEntry entry, Spine.Event e) {
        if (e.Data.Name == "event_banlaser") {
            OnIdle ();
        }
        if (e.Data.Name == "end_cogiat") {
            OnIdle ();
            // The end of the stun clip hides the stun effect that OnStun started.
            bossStun.SetActive (false);
            currentAmin.state.TimeScale = 1;

        }
        if (e.Data.Name == "end_die") {
            BossGO.SetActive (false);

        }
        if (e.Data.Name == "end_khieuchien") {

        }
        if (e.Data.Name == "creep") {
            switch (currentCreate.LocationCreep) {
                case LocationCreateBoss.Left:
                    StartCoroutine (InstanceCreep (currentCreate.CreepGO, LstTranCrep [1].transform.position, new Vector3 (-1, 1, 1), "Boss", -1,
                        LstBoxLocation [1], currentCreate.Level, currentCreate.CountCrepOnSecond));
                    break;
                case LocationCreateBoss.Right:
                    StartCoroutine (InstanceCreep (currentCreate.CreepGO, LstTranCrep [0].transform.position, new Vector3 (1, 1, 1), "Boss", -1,
                        LstBoxLocation [0], currentCreate.Level, currentCreate.CountCrepOnSecond));
                    break;
                case LocationCreateBoss.All:
                    // Range with int bounds excludes the upper bound, so this gives 0 or 1, each
                    // equally likely: 1 means left, 0 means right.
                    int side = UnityEngine.Random.Range (0, 2);
                    if (side == 1) {
                        {
                            StartCoroutine (InstanceCreep (currentCreate.CreepGO, LstTranCrep [1].transform.position, new Vector3 (-1, 1, 1), "Boss", -1,
                                LstBoxLocation [1], currentCreate.Level, currentCreate.CountCrepOnSecond));
                        }
                    } else {
                        {
                            StartCoroutine (InstanceCreep (currentCreate.CreepGO, LstTranCrep [0].transform.position, new Vector3 (1, 1, 1), "Boss", -1,
                                LstBoxLocation [0], currentCreate.Level, currentCreate.CountCrepOnSecond));
                        }
                    }
                    break;

            }

        }
        if (e.Data.Name == "end_tha_quai") {
            OnIdle ();
        }

    }
    /// <summary>
    /// Loops "idle". After OnDie, isIdle stays true, so this becomes a no-op and the death clip
    /// cannot be interrupted.
    /// </summary>
    void OnIdle () {
        if (isIdle == false) {
            currentAmin.state.SetAnimation (0, "idle", true);
            isIdle = true;
            isDeath = false;
            isStun = false;
            isAppear = false;
            isLaser = false;
            isCreateMonster = false;
            isTuLaser = false;
            currentAmin.state.TimeScale = 1;
        }

    }
    /// <summary>
    /// Loops "appear" at 0.6 speed and plays the entrance sound. ShowAppear calls this every frame,
    /// but the flag limits it to one start.
    /// </summary>
    void OnAppear () {
        if (isAppear == false) {
            currentAmin.state.SetAnimation (0, "appear", true);
            isIdle = false;
            isDeath = false;
            isStun = false;
            isAppear = true;
            isLaser = false;
            isCreateMonster = false;
            isTuLaser = false;
            currentAmin.state.TimeScale = 0.6f;
            SoundController.instance.PlayRandomSfx(SoundController.instance.bossAppear);
        }
    }
    /// <summary>
    /// Plays "ban laser" once. Its "event_banlaser" event returns the boss to idle through
    /// HandleEvent.
    /// </summary>
    void OnBanLaser () {
        if (isLaser == false) {
            currentAmin.state.SetAnimation (0, "ban laser", false);
            isIdle = false;
            isDeath = false;
            isStun = false;
            isAppear = false;
            isLaser = true;
            isCreateMonster = false;
            isTuLaser = false;
            currentAmin.state.TimeScale = 1;
            SoundController.instance.PlayRandomSfx(SoundController.instance.bossAttackLaser);
        }
    }
    /// <summary>
    /// Switching the stun effect off then on restarts it at BuletTran, even if it was already
    /// active.
    /// </summary>
    void OnStun () {
        if (isStun == false) {
            currentAmin.state.SetAnimation (0, "co giat", false);
            bossStun.SetActive (false);
            bossStun.transform.position = BuletTran.position;
            bossStun.SetActive (true);
            isIdle = false;
            isDeath = false;
            isStun = true;
            isAppear = false;
            isLaser = false;
            isCreateMonster = false;
            isTuLaser = false;
            currentAmin.state.TimeScale = 1;
            SoundController.instance.PlayRandomSfx(SoundController.instance.bossStun);
        }
    }
    /// <summary>
    /// Sets every flag true so no other On* method can play again. It moves the death effect onto
    /// the anchor, destroys all spawned creeps, stops all coroutines, and schedules delaydie after
    /// 3 s.
    /// </summary>
    void OnDie () {
        if (isDeath == false) {
            currentAmin.state.SetAnimation (0, "die", false);
            isIdle = true;
            isDeath = true;
            isStun = true;
            isAppear = true;
            isLaser = true;
            isCreateMonster = true;
            isStun = true;
            isTuLaser = true;
            currentAmin.state.TimeScale = 1;
            EFBossDie.transform.position = BuletTran.position;
            SoundController.instance.PlayRandomSfx(SoundController.instance.bossDie);
            EFBossDie.SetActive (true);
            for (int i = 0; i < LissCrepp.Count; i++) {
                Destroy (LissCrepp [i]);
            }
            StopAllCoroutines ();
            Invoke ("delaydie", 3);
        }
    }
    /// <summary>
    /// Plays "thaquai" once per wave round. Its "creep" event spawns the creeps, and "end_tha_quai"
    /// returns the boss to idle.
    /// </summary>
    void OnCreateMonster () {
        if (isCreateMonster == false) {
            currentAmin.state.SetAnimation (0, "thaquai", false);
            isIdle = false;
            isDeath = false;
            isStun = false;
            isAppear = false;
            isLaser = false;
            isCreateMonster = true;
            isStun = false;
            isTuLaser = false;
            currentAmin.state.TimeScale = 1;
        }

    }
    /// <summary>
    /// Loops "tu laser" for the charge phase, until OnBanLaser or OnIdle replaces it.
    /// </summary>
    void OnTuLaser () {
        if (isTuLaser == false) {
            currentAmin.state.SetAnimation (0, "tu laser", true);
            isIdle = false;
            isDeath = false;
            isStun = false;
            isAppear = false;
            isLaser = false;
            isCreateMonster = false;
            isStun = false;
            isTuLaser = true;
            currentAmin.state.TimeScale = 1;
            SoundController.instance.PlayRandomSfx(SoundController.instance.bossTuLaser);
        }
    }
}
