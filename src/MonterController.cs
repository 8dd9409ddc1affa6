/*
 * Drives one monster from spawn to death: Start looks up its stats for IdMonster and LevelMonster,
 * and Typemonster then picks one setup and one per-frame routine. The routines cover walking to a
 * point and biting, teleporting when hurt, chasing the player's head and exploding, spawning
 * children on death, and patrolling while shooting. Each frame HealingMonster runs first and then
 * the type routine, whose movement and combat wait for the Spine "end_begin" event. Clip changes
 * go through the On* methods, whose guard flags stop a clip from restarting every frame.
 * HandleEvent turns Spine events into melee damage, the end of a teleport and the delayed
 * deactivation after death. Deaths update the combo and gold UI, the player's living-monster list
 * and the daily kill tasks, and a deactivated monster can be reused through MonsterRestart.
 */
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// All five monster kinds share this one component, and Typemonster decides which Start and Update
/// routine runs. The fields below are shared between the kinds: for example, timeAttack and
/// isAttackWWait time the melee attacks of normal, fast and mother monsters and also the shots of
/// the shooting monster.
/// </summary>
public class MonterController : MonoBehaviour, IMonsterStun
{
    [HideInInspector]
    public Vector3 PotisionLast;// Vi tri lan ray

    [HideInInspector]
    public PlayerController currentPlayer;

    [HideInInspector]
    public bool isAttacked;// Gia tri check da den di den
    /// <summary>
    /// When true, a death raises the combo counter and plays the gold animation. A kamikaze clears
    /// it just before exploding, so an explosion gives no gold, and MonsterRestart does not set it
    /// back to true.
    /// </summary>
    public bool isAddGold = true;

    [HideInInspector]
    public float timeToDie; // Time Monster Den blom loi ra
    [HideInInspector]
    public bool isHit; //Tra ve gia tri la monster da bi tan cong
    [HideInInspector]
    public float timeLasteHitDame; // gia tri lan cuoi bi tan cong dung de trien tam heal cua monster

    [HideInInspector]
    public Monster currentM;

    [HideInInspector]
    public float TimeSlowMotion;// Gia tri bi chem

    [HideInInspector]
    public BoxCollider2D LocationCheck;
    [HideInInspector]
    public int LevelMonster; // Level monster
    [HideInInspector]
    public int IdMonster;
    [HideInInspector]
    public bool isEnible;
    // van dung cho monster

    public TypeMonster Typemonster; // vai tro cua Monster

    /// <summary>
    /// Anchor point for the gold animation on death. A dead mother also places her children around
    /// it.
    /// </summary>
    public GameObject tagetGolddrop; // Vi tri khi den blom ra gold

    /// <summary>
    /// FillHeath below is the health bar. Its renderer's material gets the "_Fill" value, and its
    /// first child carries a MonterHealthTaget component that HeathFillAmin toggles. The bar is
    /// hidden while the monster is dead or teleporting.
    /// </summary>
    [Header("Normal")]
    public GameObject FillHeath;

    /// <summary>
    /// Spine skeleton whose AnimationState all the On* methods drive and whose events reach
    /// HandleEvent. Its game object is hidden at "end_death" and shown again by MonsterRestart.
    /// </summary>
    public SkeletonAnimation currentAmin;

    /// <summary>
    /// Stun effect. OnStun switches it off and on again so it goes through a fresh enable on each
    /// new stun, and it is hidden on death, on explosion and on restart.
    /// </summary>
    public GameObject effectStun;

    /// <summary>
    /// Death effects. Start picks one index at random, and that same effect is shown on death or
    /// explosion; MonsterRestart hides them all but keeps the index.
    /// </summary>
    public List<GameObject> effectDie;
    /// <summary>
    /// The tutorial objects below are shown by the two tutorial coroutines. The highlight and the
    /// text are hidden again once the player's input becomes Touch.
    /// </summary>
    [Header("Toturial")]
    public GameObject hightLight;

    public GameObject Textaget;

    public GameObject tagetTutorial;

    /// <summary>
    /// Set once the tutorial delay has passed and the highlight is visible. UpdateNormalMonster
    /// only starts hiding the tutorial objects after this is true.
    /// </summary>
    [HideInInspector]
    public bool isShowTaget;

    #region Normal Monster Setting
    /// <summary>
    /// Animation guard flags. Each On* method starts its clip only when its own flag is false, then
    /// sets that flag and clears the others, so the Update routines can call OnRun or OnAttack
    /// every frame without restarting the clip. OnIn, OnOut, OnDead and OnEXP set nearly all of
    /// them true, which makes the plain clip methods skip their clips until the "out" event or
    /// MonsterRestart clears them.
    /// </summary>
    private bool isIdle, isAttack, isDeath, isRoar, isRun, isStun, isBegin, isIn, isOut, isEXp;//Bien set animation
    /// <summary>
    /// isStunBlock makes the death stun outside Touch mode happen only once per life. The first
    /// zero-HP frame stuns the monster for TimeStunForDie and sets the flag, and later frames only
    /// wait for that stun to end. MonsterRestart clears it.
    /// </summary>
    private bool isStunAmin, isStunBlock;
    /// <summary>
    /// Start time of the current stun. Together with timeStunAmin it defines the stun window, and
    /// movement and attacks resume once Time.time passes timeStartStun + timeStunAmin. Both start
    /// at 0, which counts as no stun.
    /// </summary>
    private float timeStartStun;
    private float timeStunAmin;
    /// <summary>
    /// Time of the last attack or shot. Most setups start it at -AttackSpeed, so the check
    /// Time.time &gt; timeAttack + AttackSpeed already holds at time 0 and the first attack needs
    /// no wait. The shooting monster starts it at Time.time instead.
    /// </summary>
    private float timeAttack;
    /// <summary>
    /// Cooldown phase for attacks. When false, the next attack fires as soon as AttackSpeed has
    /// passed since timeAttack, and the flag turns true. While it is true, the routines wait for
    /// AttackSpeed to pass again and then clear it. With AttackSpeed 2, an attack at t=10 clears
    /// the flag just after t=12, and the next attack fires on the following frame.
    /// </summary>
    private bool isAttackWWait;
    /// <summary>
    /// Index into effectDie, chosen once in Start. UnityEngine.Random.Range with ints excludes the
    /// upper bound, so the index runs from 0 to Count - 1.
    /// </summary>
    private int IndexEffDie;
    #endregion

    #region Fast Monster Setting
    /// <summary>
    /// Used by the fast monster only: HP at spawn or at the last teleport. UpdateFastMonster
    /// measures lost HP against this baseline.
    /// </summary>
    private float currentHp;
    /// <summary>
    /// IsBeginJump is set true when a fast monster starts a teleport, and IsEndJump when the
    /// teleport finishes. Nothing in this class resets them.
    /// </summary>
    [HideInInspector]
    public bool IsBeginJump, IsEndJump;
    /// <summary>
    /// Track entry of the last roar or teleport clip, kept so that its own TimeScale can be raised
    /// above the state's.
    /// </summary>
    Spine.TrackEntry myTrackEntry;
    #endregion

    #region Shooting Monster Setting
    /// <summary>
    /// Seconds of attack cooldown already used up when a teleport started. OnIn saves it, and the
    /// "out" event uses it to rebuild timeAttack.
    /// </summary>
    float timeSinceAttack;
    /// <summary>
    /// Patrol points of the shooting monster. potisionEnd is the point it is walking to, and
    /// potisionStart takes the previous end each time a new point is drawn.
    /// </summary>
    Vector3 potisionStart, potisionEnd;
    /// <summary>
    /// Which of the two alternating patrol legs the shooting monster is on. The two cases do the
    /// same work and only switch to each other.
    /// </summary>
    PlaceMonsster patrolPlace;
    /// <summary>
    /// Unmirrored scale of the shooting monster, worked out in StartShootingMonster. Patrol facing
    /// is set from it each frame rather than by toggling the current scale.
    /// </summary>
    Vector3 localScaleDefault;
    #endregion




    #region Dafault
    /// <summary>
    /// Set by the "end_begin" event and never cleared.
    /// </summary>
    bool isendbegin;

    /// <summary>
    /// Movement speed in units per second, before TimeSlowMotion and Time.timeScale are applied.
    /// Normal, fast, mother and shooting monsters ramp it up in Update, while a kamikaze holds it
    /// at MoveSpeed.
    /// </summary>
    private float currentSpeed;
    #endregion
    #region Combo
    /// <summary>
    /// Set when this death happens while the UI combo count is at least 2. It makes OnDead play the
    /// combo version of the gold animation.
    /// </summary>
    bool isCombo;
    /// <summary>
    /// Makes addValueCombo run only once per life, although the death branch is reached again on
    /// each later frame while HP stays at or below zero. MonsterRestart clears it.
    /// </summary>
    bool isADdCombo;
    #endregion

    /// <summary>
    /// Loads the stats and then runs the setup for Typemonster. currentM has to be found first,
    /// because every setup reads AttackSpeed or MoveSpeed from it.
    /// </summary>
    void Start()
    {
        // Takes the first map entry whose ID equals IdMonster and builds the stats for
        // LevelMonster from it. If no entry matches, currentM is left as it was.
        for (int i = 0; i < GameController.instance.ListDataMonsterInmap.Count; i++)
        {
            if (IdMonster == GameController.instance.ListDataMonsterInmap[i].ID)
            {
                currentM = SaveGetJsonDataFromLocalStorege.ReturnMonsterLevel(GameController.instance.ListDataMonsterInmap[i], LevelMonster);
                break;
            }
        }
        
        switch (Typemonster)
        {
            case TypeMonster.Normal:
                StartNormalMonster();
                // MoveSpeed minus itself is 0, so this always sets -0.5. Update then raises the
                // speed by 4.5 per second up to MoveSpeed + 0.5. With MoveSpeed 2, the climb from
                // -0.5 to 2.5 takes 3 / 4.5, about 0.67 s.
                currentSpeed = currentM.MoveSpeed - currentM.MoveSpeed - 0.5f;
                break;
            case TypeMonster.Fast:
                StartFastMonster();
                currentSpeed = currentM.MoveSpeed - currentM.MoveSpeed - 0.5f;
                break;
            case TypeMonster.Mother:
                StartMotherMonster();
                currentSpeed = currentM.MoveSpeed - currentM.MoveSpeed - 0.5f;
                break;
            case TypeMonster.Kamikaze:
                StartKamikazeMonster();
                // Kamikazes start at plain MoveSpeed, with no ramp.
                currentSpeed = currentM.MoveSpeed;
                break;
            case TypeMonster.Sooting:
                StartShootingMonster();
                // Shooting monsters start at MoveSpeed, and Update still ramps them toward
                // MoveSpeed + 0.5.
                currentSpeed = currentM.MoveSpeed;
                break;
            default:
                break;
        }
     
       
    }
    /// <summary>
    /// Heals before the type routine runs. HealingMonster skips monsters at zero HP or below, so
    /// healing cannot undo a death that the routine has seen.
    /// </summary>
    void Update()
    {
        HealingMonster();
        switch (Typemonster)
        {
            case TypeMonster.Normal:
                UpdateNormalMonster();
                // The ramp adds 4.5 per second while the speed is below MoveSpeed + 0.5, so it can
                // finish up to one frame's step above that cap. At 60 fps a step is 0.075.
                if(currentSpeed < currentM.MoveSpeed + 0.5f)
                {
                    currentSpeed += 4.5f * Time.deltaTime;
                }
                break;
            case TypeMonster.Fast:
                UpdateFastMonster();
                if (currentSpeed < currentM.MoveSpeed + 0.5f)
                {
                    currentSpeed += 4.5f * Time.deltaTime;
                }
                break;
            case TypeMonster.Mother:
                UpdateMotherMonster();
                if (currentSpeed < currentM.MoveSpeed + 0.5f)
                {
                    currentSpeed += 4.5f * Time.deltaTime;
                }
                break;
            case TypeMonster.Kamikaze:
                UpdateKamikazeMonster();
                // Kamikaze speed is reset to MoveSpeed every frame, so no ramp or outside change
                // to currentSpeed lasts.
                currentSpeed = currentM.MoveSpeed;
                break;
            case TypeMonster.Sooting:
                UpdateShootingMonster();
                if (currentSpeed < currentM.MoveSpeed + 0.5f)
                {
                    currentSpeed += 4.5f * Time.deltaTime;
                }
                break;
            default:
                break;
        }
   
     
    }
    /// <summary>
    /// Shorter tutorial hint: after one second it shows only the highlight, then marks the hint as
    /// shown.
    /// </summary>
    IEnumerator ShowTagetInTus()
    {
        yield return new WaitForSeconds(1);
        hightLight.SetActive(true);
        isShowTaget = true;
    }
    /// <summary>
    /// First tutorial hint: the highlight after 1 s, the target marker 0.5 s later and the text
    /// another 0.5 s later, about 2 s in all at normal time scale. WaitForSeconds follows
    /// Time.timeScale.
    /// </summary>
    IEnumerator ShowHightLightInTus()
    {
        yield return new WaitForSeconds(1f);
        hightLight.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        tagetTutorial.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        Textaget.SetActive(true);
        isShowTaget = true;
    }
    #region Normal Monster
    /// <summary>
    /// Setup for the walk-and-bite monster: crossfades, flag reset, event hook and timers, then the
    /// spawn clip, plus the tutorial HP override and the hint scheduling.
    /// </summary>
    private void StartNormalMonster()
    {
        //Set khoang chuyen tiep giua cac aim
        currentAmin.state.Data.SetMix("begin", "attack", 0.2f);
        currentAmin.state.Data.SetMix("begin", "death", 0.2f);
        currentAmin.state.Data.SetMix("begin", "run", 0.2f);
        currentAmin.state.Data.SetMix("begin", "stun", 0.2f);
        currentAmin.state.Data.SetMix("begin", "idle", 0.2f);


        currentAmin.state.Data.SetMix("idle", "attack", 0.2f);
        currentAmin.state.Data.SetMix("idle", "death", 0.2f);
        currentAmin.state.Data.SetMix("idle", "run", 0.2f);
        currentAmin.state.Data.SetMix("idle", "stun", 0.2f);

        currentAmin.state.Data.SetMix("attack", "idle", 0.2f);
        currentAmin.state.Data.SetMix("attack", "death", 0.2f);
        currentAmin.state.Data.SetMix("attack", "run", 0.2f);
        currentAmin.state.Data.SetMix("attack", "stun", 0.2f);

        currentAmin.state.Data.SetMix("run", "idle", 0.2f);
        // A run-to-run mix lets a run clip that starts while run is already current blend instead
        // of snapping.
        currentAmin.state.Data.SetMix("run", "run", 0.2f);
        currentAmin.state.Data.SetMix("run", "death", 0.2f);
        currentAmin.state.Data.SetMix("run", "stun", 0.2f);


        // Khoi gia tri bat bien anim
        isBegin = false;
        isIdle = false;
        isAttack = false;
        isDeath = false;
        isRoar = false;
        isRun = false;
        isStun = false;
        // HandleEvent turns Spine events into damage, into idle after attacks, into the end of the
        // spawn clip and into the death cleanup. isendbegin is only set there, so without this
        // hook the monster never leaves its spawn state.
        currentAmin.state.Event += HandleEvent;
        TimeSlowMotion = 1;
        timeToDie = 9999;
        // Starts the attack clock one AttackSpeed in the past, so the first attack can fire the
        // moment the monster arrives.
        timeAttack = -currentM.AttackSpeed;
        isHit = false;
        timeStartStun = 0; timeStunAmin = 0;
        isStunAmin = false;
        // OnBegin must come after the flag reset above, because it only plays the spawn clip while
        // isBegin is false. Its "end_begin" event later enables movement.
        OnBegin();
        IndexEffDie = UnityEngine.Random.Range(0, effectDie.Count);
      // In the two joystick tutorial steps, the monster gets 400 HP and 400 max HP, overriding the
      // loaded stats for this life.
      if( GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.TimeUseJoystic|| GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.Joystic)
        {
            currentM.HealthPoint = 400;
            currentM.MaxHealthPoint = 400;
        }
        // Hint scheduling uses a counter shared on TutorialController. At 0 the full hint runs and
        // the counter becomes 1; at 2 the short hint runs and it becomes 3. At 1, or above 2, no
        // hint starts and this code leaves the counter alone.
        if (TutorialController.instance.IsShowTaget)
        {
            if (TutorialController.instance.CountTaget < 1)
            {
                StartCoroutine(ShowHightLightInTus());
                TutorialController.instance.CountTaget += 1;
            }
            else if (TutorialController.instance.CountTaget == 2)
            {
                StartCoroutine(ShowTagetInTus());
                TutorialController.instance.CountTaget += 1;
            }
        }



    }
    /// <summary>
    /// Normal monsters only move and fight after "end_begin". The tutorial hiding below runs
    /// regardless of that.
    /// </summary>
    private void UpdateNormalMonster()
    {
        if (isendbegin)
        {
            CheckTaget();
        }
        // Once the hint is up and the player has switched to Touch input, the highlight and the
        // text are hidden; the target marker is left as it is.
        if (isShowTaget)
        {
            if (PlayerController.instance.currentTouch == TypeJoystick.Touch)
            {
                hightLight.SetActive(false);
                Textaget.SetActive(false);
            }
        }


    }
    /// <summary>
    /// Per-frame logic of the normal monster, a decision tree on three questions: has it reached
    /// its target (isAttacked), is HP at or below zero, and is the player's input Touch. At zero HP
    /// a Touch player gets the kill at once. Any other input stuns the monster once and then lets
    /// it carry on, so it only dies once the input turns to Touch.
    /// </summary>
    private void CheckTaget()
    {
        // Not yet at the target: the monster moves, and it counts as arrived when within 0.2
        // units.
        if (!isAttacked)//Kiem tra den diem then den blom
        {
            if (currentM.HealthPoint <= 0) // Neu monter ma het mau thi ngay lap tuc di toi op hac vat
            {
                //// Set trang thai qua man
                if (isAddGold && !isADdCombo)
                {
                    // The combo counter is raised once per kill, and only for kills that give
                    // gold.
                    isADdCombo = true;
                    UIPlayController.instance.addValueCombo();
                }
                // Killing the monster during the AppearOne step moves the tutorial on to
                // MonsterDie. This happens at zero HP whatever the input mode.
                if (GameManager.instance.currentTut.isCompleteLevel == false 
                    && GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.AppearOne)
                {
                    GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.MonsterDie;
                }
                // Only Touch input finishes the kill here; other input goes to the else branch.
                if (PlayerController.instance.currentTouch == TypeJoystick.Touch)
                {
                    // The first time this runs with a shown combo of 2 or more, isCombo is set
                    // before OnDead, so this kill's gold uses the combo animation. Once isCombo is
                    // set, the else-if runs instead on later frames while the count is at least 1.
                    if (!isCombo && UIPlayController.instance.currentShowCombo >= 2)
                    {
                        isCombo = true;
                        UIPlayController.instance.ScaleCurrentCombo();
                    }
                    else if (UIPlayController.instance.currentShowCombo >= 1)
                    {
                        UIPlayController.instance.ScaleCurrentCombo();
                    }
                    // OnDead guards itself with isDeath, so calling it again on later frames of
                    // the zero-HP branch does nothing more.
                    OnDead(isAddGold);
                }

                else
                {
                    // Other input: the monster is stunned once for the player's TimeStunForDie,
                    // then goes on as if it were alive.
                    if (!isStunBlock)
                    {
                        isStunBlock = true;
                        StunAminMonster(Time.time, currentPlayer.currentCharacter.TimeStunForDie);
                    }
                    else
                    {
                        // After the death stun runs out, the monster walks and attacks again even
                        // at zero HP, until it is killed through the Touch branch.
                        if (!isDeath && Time.time > timeStartStun + timeStunAmin)
                        {
                            OnRun();
                            // While the tutorial level is not complete, the tutorial step decides
                            // the pace. Most scripted steps divide the movement step by 100, the
                            // TimeUseJoystic step doubles it, and any other step moves at normal
                            // speed.
                            if (GameManager.instance.currentTut.isCompleteLevel == false )
                            {
                                if(GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.AppearOne
                                    || GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.MonsterDie
                                    || GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.MonstersExplance
                                    || GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.UseUltymate
                                    || GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.Durring
                                    || GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.PlaySomeSecond
                                    || GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.PressedUlty)
                                {
                                    // Dividing by 100 nearly freezes the monster: at speed 2.5 it
                                    // moves 0.025 units per second, about 0.0004 units per frame
                                    // at 60 fps.
                                    transform.position = Vector3.MoveTowards(transform.position, PotisionLast, currentSpeed * Time.deltaTime * TimeSlowMotion * Time.timeScale / 100f);
                                }
                                else if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.TimeUseJoystic)
                                {
                                    // Double speed for the TimeUseJoystic step on this zero-HP
                                    // path only; the living path below moves at normal speed in
                                    // the same step.
                                    transform.position = Vector3.MoveTowards(transform.position, PotisionLast, (currentSpeed) * Time.deltaTime * TimeSlowMotion * Time.timeScale * 2f);
                                }
                                else if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.AppearMonsters
                                    || GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.AppearApterThen
                                    )
                                {
                                    transform.position = Vector3.MoveTowards(transform.position, PotisionLast, currentSpeed * Time.deltaTime * TimeSlowMotion * Time.timeScale / 100f);
                                }
                                else
                                {
                                    transform.position = Vector3.MoveTowards(transform.position, PotisionLast, (currentSpeed) * Time.deltaTime * TimeSlowMotion * Time.timeScale);
                                }
                            }
                            else
                            {
                                transform.position = Vector3.MoveTowards(transform.position, PotisionLast, (currentSpeed) * Time.deltaTime * TimeSlowMotion * Time.timeScale);
                            }

                            // Arrival is tested with a 0.2 unit tolerance. The first frame inside
                            // it sets isAttacked, after which this whole branch is skipped and
                            // only the attack cycle runs.
                            if (Vector3.Distance(transform.position, PotisionLast) < 0.2f) // Trang thai da den diem
                            {
                                isAttacked = true;
                                // Attack cycle as described at isAttackWWait: attack when the
                                // cooldown has passed, then wait one more AttackSpeed before
                                // rearming.
                                if (!isAttackWWait)
                                {
                                    if (Time.time > timeAttack + currentM.AttackSpeed)
                                    {
                                        OnAttack();
                                        timeAttack = Time.time;
                                        isAttackWWait = true;
                                    }


                                }
                                else
                                {
                                    if (Time.time > timeAttack + currentM.AttackSpeed)
                                    {
                                        isAttackWWait = false;
                                    }
                                }
                            }
                        }
                    }

                }
            }
            else
            {

                // Still alive and not at the target: nothing happens while a stun lasts, then the
                // monster runs toward PotisionLast.
                if (Time.time > timeStartStun + timeStunAmin)
                {
                    OnRun();


                    if (GameManager.instance.currentTut.isCompleteLevel == false)
                    {
                        if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.AppearOne
                                     || GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.MonsterDie
                                    || GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.MonstersExplance
                                    || GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.UseUltymate
                                    || GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.Durring
                                    || GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.PlaySomeSecond
                                    || GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.PressedUlty)
                        {
                            transform.position = Vector3.MoveTowards(transform.position, PotisionLast, currentSpeed * Time.deltaTime * TimeSlowMotion * Time.timeScale / 100f);
                        }
                        else if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.TimeUseJoystic)
                        {
                            transform.position = Vector3.MoveTowards(transform.position, PotisionLast, currentSpeed * Time.deltaTime * TimeSlowMotion * Time.timeScale);
                        }
                        else if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.AppearMonsters
                            || GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.AppearApterThen
                            )
                        {
                            transform.position = Vector3.MoveTowards(transform.position, PotisionLast, currentSpeed * Time.deltaTime * TimeSlowMotion * Time.timeScale / 100f);
                        }
                        else
                        {
                            transform.position = Vector3.MoveTowards(transform.position, PotisionLast, currentSpeed * Time.deltaTime * TimeSlowMotion * Time.timeScale);
                        }
                    }
                    else
                    {
                        transform.position = Vector3.MoveTowards(transform.position, PotisionLast, currentSpeed * Time.deltaTime * TimeSlowMotion * Time.timeScale);
                    }

              

                    // Same arrival test and attack cycle as in the zero-HP branch above.
                    if (Vector3.Distance(transform.position, PotisionLast) < 0.2f) // Trang thai da den diem
                    {
                        isAttacked = true;
                        if (!isAttackWWait)
                        {
                            if (Time.time > timeAttack + currentM.AttackSpeed)
                            {
                                OnAttack();
                                timeAttack = Time.time;
                                isAttackWWait = true;
                            }


                        }
                        else
                        {
                            if (Time.time > timeAttack + currentM.AttackSpeed)
                            {
                                isAttackWWait = false;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Already at the target: the monster no longer moves, and the death and attack rules
            // are the same as before arrival.
            if (currentM.HealthPoint <= 0)//kiem tra hp monter hehe
            {
                if (isAddGold && !isADdCombo)
                {
                    isADdCombo = true;
                    UIPlayController.instance.addValueCombo();

                }
                if (PlayerController.instance.currentTouch == TypeJoystick.Touch)
                {
                    if (!isCombo && UIPlayController.instance.currentShowCombo >= 2)
                    {
                        isCombo = true;
                        UIPlayController.instance.ScaleCurrentCombo();
                    }
                    else if (UIPlayController.instance.currentShowCombo >= 1)
                    {
                        UIPlayController.instance.ScaleCurrentCombo();
                    }
                    OnDead(isAddGold);
                }
                else
                {
                    // Only a monster not yet dead takes the stun, so it is not stunned after its
                    // death clip has begun.
                    if (!isDeath)
                    {
                        if (!isStunBlock)
                        {
                            isStunBlock = true;
                            StunAminMonster(Time.time, currentPlayer.currentCharacter.TimeStunForDie);
                        }
                        else
                        {
                            if (Time.time > timeStartStun + timeStunAmin)
                            {
                                if (!isAttackWWait)
                                {
                                    if (Time.time > timeAttack + currentM.AttackSpeed)
                                    {
                                        OnAttack();
                                        timeAttack = Time.time;
                                        isAttackWWait = true;
                                    }
                                }
                                else
                                {
                                    if (Time.time > timeAttack + currentM.AttackSpeed)
                                    {
                                        isAttackWWait = false;
                                    }
                                }
                            }
                        }

                    }
                }

            }
            else
            {
                // Alive at the target: it attacks on cooldown, paused while stunned.
                if (Time.time > timeStartStun + timeStunAmin)
                {
                    if (!isAttackWWait)
                    {
                        if (Time.time > timeAttack + currentM.AttackSpeed)
                        {
                            OnAttack();
                            timeAttack = Time.time;
                            isAttackWWait = true;
                        }
                    }
                    else
                    {
                        if (Time.time > timeAttack + currentM.AttackSpeed)
                        {
                            isAttackWWait = false;
                        }
                    }
                }
            }



        }

    }





    #endregion

    #region FastMonster
    /// <summary>
    /// Same setup as the normal monster, plus mixes for the teleport clips "in" and "out" and a
    /// first HP baseline for jumps. There are no tutorial overrides.
    /// </summary>
    private void StartFastMonster()
    {
        currentAmin.state.Data.SetMix("begin", "attack", 0.2f);
        currentAmin.state.Data.SetMix("begin", "death", 0.2f);
        currentAmin.state.Data.SetMix("begin", "run", 0.2f);
        currentAmin.state.Data.SetMix("begin", "stun", 0.2f);
        currentAmin.state.Data.SetMix("begin", "idle", 0.2f);


        currentAmin.state.Data.SetMix("idle", "attack", 0.2f);
        currentAmin.state.Data.SetMix("idle", "death", 0.2f);
        currentAmin.state.Data.SetMix("idle", "run", 0.2f);
        currentAmin.state.Data.SetMix("idle", "stun", 0.2f);

        currentAmin.state.Data.SetMix("attack", "idle", 0.2f);
        currentAmin.state.Data.SetMix("attack", "death", 0.2f);
        currentAmin.state.Data.SetMix("attack", "run", 0.2f);
        currentAmin.state.Data.SetMix("attack", "stun", 0.2f);

        currentAmin.state.Data.SetMix("run", "idle", 0.2f);
        currentAmin.state.Data.SetMix("run", "run", 0.2f);
        currentAmin.state.Data.SetMix("run", "death", 0.2f);
        currentAmin.state.Data.SetMix("run", "stun", 0.2f);

        // Teleport mixes: run, idle, stun and attack each blend into "in", "in" blends into "out",
        // and "out" blends back into the regular clips.
        currentAmin.state.Data.SetMix("run", "in", 0.2f);
        currentAmin.state.Data.SetMix("idle", "in", 0.2f);
        currentAmin.state.Data.SetMix("stun", "in", 0.2f);
        currentAmin.state.Data.SetMix("attack", "in", 0.2f);

        currentAmin.state.Data.SetMix("in", "out", 0.2f);

        currentAmin.state.Data.SetMix("out", "idle", 0.2f);
        currentAmin.state.Data.SetMix("out", "run", 0.2f);
        currentAmin.state.Data.SetMix("out", "death", 0.2f);
        currentAmin.state.Data.SetMix("out", "stun", 0.2f);
        currentAmin.state.Data.SetMix("out", "in", 0.2f);

        // Khoi gia tri bat bien anim
        isBegin = false;
        isIdle = false;
        isAttack = false;
        isDeath = false;
        isRoar = false;
        isRun = false;
        isStun = false;
        currentAmin.state.Event += HandleEvent;
        TimeSlowMotion = 1;//variable lam cham
        timeToDie = 9999;
        timeAttack = -currentM.AttackSpeed;
        isHit = false;
        timeStartStun = 0; timeStunAmin = 0;
        isStunAmin = false;
        OnBegin();
        IndexEffDie = UnityEngine.Random.Range(0, effectDie.Count);
        // Baseline for the jump rule: lost HP is measured from here until the first teleport.
        currentHp = currentM.HealthPoint;

    }
    /// <summary>
    /// Same structure as the normal monster without the tutorial speed scaling, plus a teleport
    /// check that runs first on each frame after "end_begin".
    /// </summary>
    private void UpdateFastMonster()
    {
        if (isendbegin)
        {
            // Teleports once HP has dropped by more than PercentHPJump times MaxHealthPoint since
            // the baseline; PercentHPJump is used here as a fraction. With MaxHealthPoint 300 and
            // PercentHPJump 0.2, a drop from 300 to 239 (61 lost) triggers it, and 239 becomes the
            // new baseline. HP healed back counts against the drop.
            if (currentHp - currentM.HealthPoint > currentM.PercentHPJump * currentM.MaxHealthPoint)
            {
                currentHp = currentM.HealthPoint;
                IsBeginJump = true;
                // OnIn only plays "in"; the move itself happens at the "in" event in HandleEvent.
                OnIn();
            }
            if (!isAttacked)//Kiem tra den diem then den blom
            {
                if (currentM.HealthPoint <= 0) // Neu monter ma het mau thi ngay lap tuc di toi op hac vat
                {
                    //// Set trang thai qua man
                    if (isAddGold && !isADdCombo)
                    {
                        isADdCombo = true;
                        UIPlayController.instance.addValueCombo();
                    }

                    if (PlayerController.instance.currentTouch == TypeJoystick.Touch)
                    {
                        if (!isCombo && UIPlayController.instance.currentShowCombo >= 2)
                        {
                            isCombo = true;
                            UIPlayController.instance.ScaleCurrentCombo();
                        }
                        else if (UIPlayController.instance.currentShowCombo >= 1)
                        {
                            UIPlayController.instance.ScaleCurrentCombo();
                        }
                        OnDead(isAddGold);
                    }
                    else
                    {
                        if (!isDeath)
                        {
                            if (!isStunBlock)
                            {
                                isStunBlock = true;
                                StunAminMonster(Time.time, currentPlayer.currentCharacter.TimeStunForDie);
                            }
                            else
                            {
                                if (Time.time > timeStartStun + timeStunAmin)
                                {
                                    OnRun();
                                    // Fast monsters walk at normal pace whatever the tutorial
                                    // step.
                                    transform.position = Vector3.MoveTowards(transform.position, PotisionLast, (currentSpeed) * Time.deltaTime * TimeSlowMotion * Time.timeScale);
                                    if (Vector3.Distance(transform.position, PotisionLast) < 0.2f) // Trang thai da den diem
                                    {
                                        isAttacked = true;
                                        if (!isAttackWWait)
                                        {
                                            if (Time.time > timeAttack + currentM.AttackSpeed)
                                            {
                                                OnAttack();
                                                timeAttack = Time.time;
                                                isAttackWWait = true;
                                            }


                                        }
                                        else
                                        {
                                            if (Time.time > timeAttack + currentM.AttackSpeed)
                                            {
                                                isAttackWWait = false;
                                            }
                                        }
                                    }

                                }
                            }

                        }

                    }
                }
                else
                {

                    if (Time.time > timeStartStun + timeStunAmin)
                    {
                        OnRun();
                        transform.position = Vector3.MoveTowards(transform.position, PotisionLast, (currentSpeed) * Time.deltaTime * TimeSlowMotion * Time.timeScale);
                        if (Vector3.Distance(transform.position, PotisionLast) < 0.2f) // Trang thai da den diem
                        {
                            isAttacked = true;
                            if (!isAttackWWait)
                            {
                                if (Time.time > timeAttack + currentM.AttackSpeed)
                                {
                                    OnAttack();
                                    timeAttack = Time.time;
                                    isAttackWWait = true;
                                }
                            }
                            else
                            {
                                if (Time.time > timeAttack + currentM.AttackSpeed)
                                {
                                    isAttackWWait = false;
                                }
                            }

                        }
                    }
                }
            }
            else
            {
                // At the target it behaves like the normal monster: death in Touch mode, a single
                // death stun otherwise, and the attack cycle whenever it is not stunned.
                if (currentM.HealthPoint <= 0)
                {
                    if (isAddGold && !isADdCombo)
                    {
                        isADdCombo = true;
                        UIPlayController.instance.addValueCombo();
                    }
                    if (PlayerController.instance.currentTouch == TypeJoystick.Touch)
                    {
                        if (!isCombo && UIPlayController.instance.currentShowCombo >= 2)
                        {
                            isCombo = true;
                            UIPlayController.instance.ScaleCurrentCombo();
                        }
                        else if (UIPlayController.instance.currentShowCombo >= 1)
                        {
                            UIPlayController.instance.ScaleCurrentCombo();
                        }
                        OnDead(isAddGold);
                    }
                    else
                    {
                        if (!isDeath)
                        {
                            if (!isStunBlock)
                            {
                                isStunBlock = true;
                                StunAminMonster(Time.time, currentPlayer.currentCharacter.TimeStunForDie);
                            }
                            else
                            {
                                if (Time.time > timeStartStun + timeStunAmin)
                                {
                                    if (!isAttackWWait)
                                    {
                                        if (Time.time > timeAttack + currentM.AttackSpeed)
                                        {
                                            OnAttack();
                                            timeAttack = Time.time;
                                            isAttackWWait = true;
                                        }
                                    }
                                    else
                                    {
                                        if (Time.time > timeAttack + currentM.AttackSpeed)
                                        {
                                            isAttackWWait = false;
                                        }
                                    }
                                }
                            }

                        }

                    }
                }
                else
                {
                    if (Time.time > timeStartStun + timeStunAmin)
                    {
                        if (!isAttackWWait)
                        {
                            if (Time.time > timeAttack + currentM.AttackSpeed)
                            {
                                OnAttack();
                                timeAttack = Time.time;
                                isAttackWWait = true;
                            }
                        }
                        else
                        {
                            if (Time.time > timeAttack + currentM.AttackSpeed)
                            {
                                isAttackWWait = false;
                            }
                        }
                    }
                }



            }
        }

    }








    #endregion

    #region KamikazeMonster
    /// <summary>
    /// Setup for the exploding monster. The "exp" clip takes the place of "attack" in the mixes and
    /// isEXp is cleared; otherwise it matches the normal setup.
    /// </summary>
    private void StartKamikazeMonster()
    {
        currentAmin.state.Data.SetMix("begin", "exp", 0.2f);
        currentAmin.state.Data.SetMix("begin", "death", 0.2f);
        currentAmin.state.Data.SetMix("begin", "run", 0.2f);
        currentAmin.state.Data.SetMix("begin", "stun", 0.2f);
        currentAmin.state.Data.SetMix("begin", "idle", 0.2f);


        currentAmin.state.Data.SetMix("idle", "exp", 0.2f);
        currentAmin.state.Data.SetMix("idle", "death", 0.2f);
        currentAmin.state.Data.SetMix("idle", "run", 0.2f);
        currentAmin.state.Data.SetMix("idle", "stun", 0.2f);

        currentAmin.state.Data.SetMix("exp", "idle", 0.2f);
        currentAmin.state.Data.SetMix("exp", "death", 0.2f);
        currentAmin.state.Data.SetMix("exp", "run", 0.2f);
        currentAmin.state.Data.SetMix("exp", "stun", 0.2f);

        currentAmin.state.Data.SetMix("run", "idle", 0.2f);
        currentAmin.state.Data.SetMix("run", "run", 0.2f);
        currentAmin.state.Data.SetMix("run", "death", 0.2f);
        currentAmin.state.Data.SetMix("run", "stun", 0.2f);


        // Khoi gia tri bat bien anim
        isBegin = false;
        isIdle = false;
        isAttack = false;
        isDeath = false;
        isRoar = false;
        isRun = false;
        isStun = false;
        isEXp = false;
        currentAmin.state.Event += HandleEvent;
        TimeSlowMotion = 1;//variable lam cham
        timeToDie = 9999;
        timeAttack = -currentM.AttackSpeed;
        isHit = false;
        timeStartStun = 0; timeStunAmin = 0;
        isStunAmin = false;
        OnBegin();
        IndexEffDie = UnityEngine.Random.Range(0, effectDie.Count); ;

    }
    /// <summary>
    /// Kamikaze loop after "end_begin": it chases the player's head instead of a fixed point and
    /// explodes on contact. Once isAttacked is set, nothing in here runs again.
    /// </summary>
    private void UpdateKamikazeMonster()
    {
        if (isendbegin)
        {
            if (!isAttacked)//Kiem tra den diem then den blom
            {
                if (currentM.HealthPoint <= 0) // Neu monter ma het mau thi ngay lap tuc di toi op hac vat
                {
                    //// Set trang thai qua man
                    if (isAddGold && !isADdCombo)
                    {
                        isADdCombo = true;
                        UIPlayController.instance.addValueCombo();
                    }
                    if (PlayerController.instance.currentTouch == TypeJoystick.Touch)
                    {
                        if (!isCombo && UIPlayController.instance.currentShowCombo >= 2)
                        {
                            isCombo = true;
                            UIPlayController.instance.ScaleCurrentCombo();
                        }
                        else if (UIPlayController.instance.currentShowCombo >= 1)
                        {
                            UIPlayController.instance.ScaleCurrentCombo();
                        }
                        OnDead(isAddGold);
                    }
                    else
                    {
                        if (!isDeath)
                        {
                            if (!isStunBlock)
                            {
                                isStunBlock = true;
                                StunAminMonster(Time.time, currentPlayer.currentCharacter.TimeStunForDie);
                            }
                            else
                            {
                                if (Time.time > timeStartStun + timeStunAmin)
                                {
                                    OnRun();

                                    // The head position is read every frame, so the kamikaze
                                    // follows a moving player.
                                    transform.position = Vector3.MoveTowards(transform.position, PlayerController.instance.HeadTranform.position, (currentSpeed) * Time.deltaTime * TimeSlowMotion * Time.timeScale);
                                    if (Vector3.Distance(transform.position, PlayerController.instance.HeadTranform.position) < 0.2f) // Trang thai da den diem
                                    {
                                        // Explosion on contact: gold is switched off first because
                                        // OnEXP reads the argument, then the player takes
                                        // AttackDame and HP is forced negative.
                                        isAttacked = true;
                                        isAddGold = false;
                                        OnEXP(isAddGold);
                                        // Forcing HP to -10 stops HealingMonster from healing it
                                        // back, since healing needs HP above zero.
                                        currentM.HealthPoint = -10f;

                                    }
                                }

                            }

                        }

                    }
                }
                else
                {
                    // Alive kamikaze: after any stun it runs at the head and explodes within 0.2
                    // units.
                    if (Time.time > timeStartStun + timeStunAmin)
                    {
                        OnRun();
                        transform.position = Vector3.MoveTowards(transform.position, PlayerController.instance.HeadTranform.position, (currentSpeed) * Time.deltaTime * TimeSlowMotion * Time.timeScale);
                        if (Vector3.Distance(transform.position, PlayerController.instance.HeadTranform.position) < 0.2f) // Trang thai da den diem
                        {
                            isAddGold = false;
                            OnEXP(isAddGold);
                            isAttacked = true;
                            currentM.HealthPoint = -10f;

                        }
                    }

                }
            }
        }
    }




    #endregion

    #region MotherMonster
    /// <summary>
    /// The mother setup matches the normal monster's without the tutorial parts. Her difference
    /// shows at death, in OnDead and at the "end_death" event.
    /// </summary>
    private void StartMotherMonster()
    {
        currentAmin.state.Data.SetMix("begin", "attack", 0.2f);
        currentAmin.state.Data.SetMix("begin", "death", 0.2f);
        currentAmin.state.Data.SetMix("begin", "run", 0.2f);
        currentAmin.state.Data.SetMix("begin", "stun", 0.2f);
        currentAmin.state.Data.SetMix("begin", "idle", 0.2f);


        currentAmin.state.Data.SetMix("idle", "attack", 0.2f);
        currentAmin.state.Data.SetMix("idle", "death", 0.2f);
        currentAmin.state.Data.SetMix("idle", "run", 0.2f);
        currentAmin.state.Data.SetMix("idle", "stun", 0.2f);

        currentAmin.state.Data.SetMix("attack", "idle", 0.2f);
        currentAmin.state.Data.SetMix("attack", "death", 0.2f);
        currentAmin.state.Data.SetMix("attack", "run", 0.2f);
        currentAmin.state.Data.SetMix("attack", "stun", 0.2f);

        currentAmin.state.Data.SetMix("run", "idle", 0.2f);
        currentAmin.state.Data.SetMix("run", "run", 0.2f);
        currentAmin.state.Data.SetMix("run", "death", 0.2f);
        currentAmin.state.Data.SetMix("run", "stun", 0.2f);


        // Khoi gia tri bat bien anim
        isBegin = false;
        isIdle = false;
        isAttack = false;
        isDeath = false;
        isRoar = false;
        isRun = false;
        isStun = false;
        currentAmin.state.Event += HandleEvent;
        TimeSlowMotion = 1;//variable lam cham
        timeToDie = 9999;
        timeAttack = -currentM.AttackSpeed;
        isHit = false;
        timeStartStun = 0; timeStunAmin = 0;
        isStunAmin = false;
        OnBegin();
        IndexEffDie = UnityEngine.Random.Range(0, effectDie.Count);
    }
    /// <summary>
    /// Same flow as the fast monster without the teleport rule. The children are spawned from
    /// HandleEvent at "end_death", not here.
    /// </summary>
    private void UpdateMotherMonster()
    {
        if (isendbegin)
        {
            if (!isAttacked)//Kiem tra den diem then den blom
            {
                if (currentM.HealthPoint <= 0) // Neu monter ma het mau thi ngay lap tuc di toi op hac vat
                {
                    //// Set trang thai qua man
                    if (isAddGold && !isADdCombo)
                    {
                        isADdCombo = true;
                        UIPlayController.instance.addValueCombo();
                    }
                    if (PlayerController.instance.currentTouch == TypeJoystick.Touch)
                    {
                        if (!isCombo && UIPlayController.instance.currentShowCombo >= 2)
                        {
                            isCombo = true;
                            UIPlayController.instance.ScaleCurrentCombo();
                        }
                        else if (UIPlayController.instance.currentShowCombo >= 1)
                        {
                            UIPlayController.instance.ScaleCurrentCombo();
                        }
                        OnDead(isAddGold);
                    }
                    else
                    {
                        if (!isDeath)
                        {
                            if (!isStunBlock)
                            {
                                isStunBlock = true;
                                StunAminMonster(Time.time, currentPlayer.currentCharacter.TimeStunForDie);
                            }
                            else
                            {
                                if (Time.time > timeStartStun + timeStunAmin)
                                {
                                    OnRun();

                                    transform.position = Vector3.MoveTowards(transform.position, PotisionLast, (currentSpeed) * Time.deltaTime * TimeSlowMotion * Time.timeScale);
                                    if (Vector3.Distance(transform.position, PotisionLast) < 0.2f) // Trang thai da den diem
                                    {
                                        isAttacked = true;
                                        if (!isAttackWWait)
                                        {
                                            if (Time.time > timeAttack + currentM.AttackSpeed)
                                            {
                                                OnAttack();
                                                timeAttack = Time.time;
                                                isAttackWWait = true;
                                            }


                                        }
                                        else
                                        {
                                            if (Time.time > timeAttack + currentM.AttackSpeed)
                                            {
                                                isAttackWWait = false;
                                            }
                                        }
                                    }
                                }

                            }

                        }

                    }
                }
                else
                {

                    if (Time.time > timeStartStun + timeStunAmin)
                    {
                        OnRun();


                        transform.position = Vector3.MoveTowards(transform.position, PotisionLast, (currentSpeed) * Time.deltaTime * TimeSlowMotion * Time.timeScale);


                        if (Vector3.Distance(transform.position, PotisionLast) < 0.2f) // Trang thai da den diem
                        {
                            isAttacked = true;
                            if (!isAttackWWait)
                            {
                                if (Time.time > timeAttack + currentM.AttackSpeed)
                                {
                                    OnAttack();
                                    timeAttack = Time.time;
                                    isAttackWWait = true;
                                }


                            }
                            else
                            {
                                if (Time.time > timeAttack + currentM.AttackSpeed)
                                {
                                    isAttackWWait = false;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (currentM.HealthPoint <= 0)
                {
                    if (isAddGold && !isADdCombo)
                    {
                        isADdCombo = true;
                        UIPlayController.instance.addValueCombo();
                    }
                    if (PlayerController.instance.currentTouch == TypeJoystick.Touch)
                    {
                        if (!isCombo && UIPlayController.instance.currentShowCombo >= 2)
                        {
                            isCombo = true;
                            UIPlayController.instance.ScaleCurrentCombo();
                        }
                        else if (UIPlayController.instance.currentShowCombo >= 1)
                        {
                            UIPlayController.instance.ScaleCurrentCombo();
                        }
                        OnDead(isAddGold);
                    }
                    else
                    {
                        if (!isDeath)
                        {
                            if (!isStunBlock)
                            {
                                isStunBlock = true;
                                StunAminMonster(Time.time, currentPlayer.currentCharacter.TimeStunForDie);
                            }
                            else
                            {
                                if (Time.time > timeStartStun + timeStunAmin)
                                {
                                    if (!isAttackWWait)
                                    {
                                        if (Time.time > timeAttack + currentM.AttackSpeed)
                                        {
                                            OnAttack();
                                            timeAttack = Time.time;
                                            isAttackWWait = true;
                                        }
                                    }
                                    else
                                    {
                                        if (Time.time > timeAttack + currentM.AttackSpeed)
                                        {
                                            isAttackWWait = false;
                                        }
                                    }
                                }
                            }

                        }

                    }
                }
                else
                {
                    if (Time.time > timeStartStun + timeStunAmin)
                    {
                        if (!isAttackWWait)
                        {
                            if (Time.time > timeAttack + currentM.AttackSpeed)
                            {
                                OnAttack();
                                timeAttack = Time.time;
                                isAttackWWait = true;
                            }
                        }
                        else
                        {
                            if (Time.time > timeAttack + currentM.AttackSpeed)
                            {
                                isAttackWWait = false;
                            }
                        }
                    }
                }



            }
        }

    }

    /// <summary>
    /// Spawns CountChild children when a mother's death clip ends; a count of zero or less spawns
    /// none. Each child uses the first prefab in GameController.ListMonster, ID 1 and the mother's
    /// level.
    /// </summary>
    private void CallInstanceChild()
    {
        for (int i = 0; i < currentM.CountChild; i++)
        {
            // Children start around the gold anchor and head for the mother's target, each with
            // its own random offset added in InstanceMonster.
            InstanceMonster(GameController.instance.ListMonster[0].gameObject, LevelMonster, 1, tagetGolddrop.transform.position, PotisionLast);
        }
    }

    /// <summary>
    /// Creates one monster and fills in what its Start needs. Unity calls Start later, before the
    /// object's first Update, so the target, player, level and ID set here are in place when the
    /// stats are looked up.
    /// </summary>
    private void InstanceMonster(GameObject go, int level, int id, Vector3 startTran, Vector3 tagetTran)
    {
        // Each axis gets an independent offset in [-1, 1], z included. A start at (2, 1, 0) can
        // land anywhere in the box from (1, 0, -1) to (3, 2, 1).
        startTran = startTran + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
        tagetTran = tagetTran + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
        var currentMonster = Instantiate(go, startTran, transform.rotation);
        currentMonster.transform.parent = GameController.instance.MonsterParen.transform;
        currentMonster.GetComponent<MonterController>().PotisionLast = tagetTran;
        currentMonster.GetComponent<MonterController>().currentPlayer = GameController.instance.currentPlayerGO.GetComponent<PlayerController>();
        currentMonster.GetComponent<MonterController>().LevelMonster = level;
        currentMonster.GetComponent<MonterController>().IdMonster = id;
        // A child that lands left of the player has its x scale negated, matching MonsterRestart,
        // which also mirrors monsters on that side.
        if (currentMonster.transform.position.x < GameController.instance.currentPlayerGO.transform.position.x)
        {
            currentMonster.transform.localScale = new Vector3(currentMonster.transform.localScale.x * -1,
                currentMonster.transform.localScale.y,
                currentMonster.transform.localScale.z);
        }
        // The child joins the living list at once. This lets the mother remove herself afterwards
        // without the list ever passing through empty.
        PlayerController.instance.LstMonsterLiving.Add(currentMonster);
    }
    #endregion

    #region ShootingMonster
    /// <summary>
    /// Setup for the shooting monster: the normal mixes and flags, a first shot held back by one
    /// AttackSpeed, a random first patrol point, and the unmirrored scale saved for facing.
    /// </summary>
    private void StartShootingMonster()
    {
        currentAmin.state.Data.SetMix("begin", "attack", 0.2f);
        currentAmin.state.Data.SetMix("begin", "death", 0.2f);
        currentAmin.state.Data.SetMix("begin", "run", 0.2f);
        currentAmin.state.Data.SetMix("begin", "stun", 0.2f);
        currentAmin.state.Data.SetMix("begin", "idle", 0.2f);


        currentAmin.state.Data.SetMix("idle", "attack", 0.2f);
        currentAmin.state.Data.SetMix("idle", "death", 0.2f);
        currentAmin.state.Data.SetMix("idle", "run", 0.2f);
        currentAmin.state.Data.SetMix("idle", "stun", 0.2f);

        currentAmin.state.Data.SetMix("attack", "idle", 0.2f);
        currentAmin.state.Data.SetMix("attack", "death", 0.2f);
        currentAmin.state.Data.SetMix("attack", "run", 0.2f);
        currentAmin.state.Data.SetMix("attack", "stun", 0.2f);

        currentAmin.state.Data.SetMix("run", "idle", 0.2f);
        currentAmin.state.Data.SetMix("run", "run", 0.2f);
        currentAmin.state.Data.SetMix("run", "death", 0.2f);
        currentAmin.state.Data.SetMix("run", "stun", 0.2f);


        // Khoi gia tri bat bien anim
        isBegin = false;
        isIdle = false;
        isAttack = false;
        isDeath = false;
        isRoar = false;
        isRun = false;
        isStun = false;
        currentAmin.state.Event += HandleEvent;
        TimeSlowMotion = 1;//variable lam cham
        timeToDie = 9999;
        // With the clock starting at now and the wait flag set, the first shot can only come after
        // the wait clears, more than one AttackSpeed after Start.
        timeAttack = Time.time;
        isAttackWWait = true;
        isHit = false;
        timeStartStun = 0; timeStunAmin = 0;
        isStunAmin = false;
        OnBegin();
        IndexEffDie = UnityEngine.Random.Range(0, effectDie.Count);
        // Patrol points are drawn with x in [-13, 13] and y in [0, 8] in world units, keeping the
        // monster's own z.
        float y = UnityEngine.Random.Range(0f, 8f);
        float x = UnityEngine.Random.Range(-13f, 13f);
        potisionEnd = new Vector3(x, y, transform.position.z);
        patrolPlace = PlaceMonsster.First;
        // The spawn flipped a monster left of the player to face right, so its scale is negated
        // back here.
        if(transform.position.x >= GameController.instance.currentPlayerGO.transform.position.x)
        {
            localScaleDefault = transform.localScale; 
        }
        else
        {
            localScaleDefault= new Vector3(-transform.localScale.x ,
            transform.localScale.y,
            transform.localScale.z);
        }
    }
    /// <summary>
    /// Shooting monster loop after "end_begin". It never walks to PotisionLast: it fires a bullet
    /// when the cooldown allows and patrols between random points while waiting. At zero HP the
    /// same Touch-or-stun rule as for the other types applies, and after the stun it goes on
    /// shooting.
    /// </summary>
    private void UpdateShootingMonster()
    {
        if (isendbegin)
        {
            if (currentM.HealthPoint <= 0)
            {
                if (isAddGold && !isADdCombo)
                {
                    isADdCombo = true;
                    UIPlayController.instance.addValueCombo();
                }
                if (PlayerController.instance.currentTouch == TypeJoystick.Touch)
                {
                    if (!isCombo && UIPlayController.instance.currentShowCombo >= 2)
                    {
                        isCombo = true;
                        UIPlayController.instance.ScaleCurrentCombo();
                    }
                    else if (UIPlayController.instance.currentShowCombo >= 1)
                    {
                        UIPlayController.instance.ScaleCurrentCombo();
                    }
                    OnDead(isAddGold);
                }

                else
                {
                    if (!isDeath)
                    {
                        if (!isStunBlock)
                        {
                            isStunBlock = true;
                            StunAminMonster(Time.time, currentPlayer.currentCharacter.TimeStunForDie);
                        }
                        else
                        {
                            if (Time.time > timeStartStun + timeStunAmin)
                            {
                                if (!isAttackWWait)
                                {
                                    if (Time.time > timeAttack + currentM.AttackSpeed)
                                    {
                                        timeAttack = Time.time;
                                        isAttackWWait = true;
                                        // Bullets are created without a parent at the monster's
                                        // position and aimed at the player's head. Their speed
                                        // reuses the monster's MoveSpeed, and their damage its
                                        // AttackDame.
                                        var currentBulet = Instantiate(GameController.instance.BuletShotingMonster, transform.position, Quaternion.identity);
                                        currentBulet.GetComponent<BuletController>().MissileSpeed = currentM.MoveSpeed;
                                        currentBulet.GetComponent<BuletController>().target = PlayerController.instance.HeadTranform.transform;
                                        currentBulet.GetComponent<BuletController>().DameAttack = currentM.AttackDame;
                                    }


                                }
                                else
                                {
                                   



                                    // Patrolling only happens in the wait phase, so the monster
                                    // stands still on the frame a shot is fired.
                                    switch (patrolPlace)
                                    {
                                        case PlaceMonsster.First:
                                            OnRun();
                                            transform.position = Vector3.MoveTowards(transform.position, potisionEnd, (currentSpeed) * Time.deltaTime * TimeSlowMotion * Time.timeScale);
                                            if (Vector3.Distance(transform.position, potisionEnd) < 0.2f)
                                            {
                                                // Within 0.2 units of the point, the next random
                                                // point is drawn and the leg switches.
                                                patrolPlace = PlaceMonsster.Second;
                                                float y = UnityEngine.Random.Range(0f, 8f);
                                                float x = UnityEngine.Random.Range(-13f, 13f);
                                                potisionStart = potisionEnd;
                                                potisionEnd = new Vector3(x, y, transform.position.z);
                                            }
                                            // Faces toward the current point: the negated default
                                            // scale when the point is at or right of the monster,
                                            // and the default scale when it is to the left.
                                            if (potisionEnd.x >= transform.position.x)
                                            {

                                                transform.localScale = new Vector3(-localScaleDefault.x,
                                                localScaleDefault.y,
                                                localScaleDefault.z);
                                            }
                                            else
                                            {
                                                transform.localScale = new Vector3(localScaleDefault.x,
                                                localScaleDefault.y,
                                                localScaleDefault.z);
                                            }
                                            break;
                                        case PlaceMonsster.Second:
                                            OnRun();
                                            transform.position = Vector3.MoveTowards(transform.position, potisionEnd, (currentSpeed) * Time.deltaTime * TimeSlowMotion * Time.timeScale);
                                            if (Vector3.Distance(transform.position, potisionEnd) < 0.2f)
                                            {
                                                patrolPlace = PlaceMonsster.First;
                                                float y = UnityEngine.Random.Range(0f, 8f);
                                                float x = UnityEngine.Random.Range(-13f, 13f);
                                                potisionStart = potisionEnd;
                                                potisionEnd = new Vector3(x, y, transform.position.z);
                                            }
                                            if (potisionEnd.x >= transform.position.x)
                                            {

                                                transform.localScale = new Vector3(-localScaleDefault.x,
                                                localScaleDefault.y,
                                                localScaleDefault.z);
                                            }
                                            else
                                            {
                                                transform.localScale = new Vector3(localScaleDefault.x,
                                                localScaleDefault.y,
                                                localScaleDefault.z);
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                    // The wait ends after the same AttackSpeed. The monster has
                                    // still patrolled on this frame, and the shot fires on the
                                    // next one.
                                    if (Time.time > timeAttack + currentM.AttackSpeed)
                                    {
                                        isAttackWWait = false;
                                    }
                                }

                            }
                        }

                    }

                }
            }
            else
            {
                // Alive: the monster stands still during a stun; otherwise it shoots or patrols as
                // in the branch above.
                if (Time.time > timeStartStun + timeStunAmin)
                {
                    if (!isAttackWWait)
                    {
                        if (Time.time > timeAttack + currentM.AttackSpeed)
                        {
                            var currentBulet = Instantiate(GameController.instance.BuletShotingMonster, transform.position, Quaternion.identity);
                            currentBulet.GetComponent<BuletController>().MissileSpeed = currentM.MoveSpeed;
                            currentBulet.GetComponent<BuletController>().target = PlayerController.instance.HeadTranform.transform;
                            currentBulet.GetComponent<BuletController>().DameAttack = currentM.AttackDame;
                            timeAttack = Time.time;
                            isAttackWWait = true;

                        }


                    }
                    else
                    {
                        switch (patrolPlace)
                        {
                            case PlaceMonsster.First:
                                OnRun();
                                transform.position = Vector3.MoveTowards(transform.position, potisionEnd, (currentSpeed) * Time.deltaTime * TimeSlowMotion * Time.timeScale);
                                if (Vector3.Distance(transform.position, potisionEnd) < 0.2f)
                                {
                                    patrolPlace = PlaceMonsster.Second;
                                    float y = UnityEngine.Random.Range(0f, 8f);
                                    float x = UnityEngine.Random.Range(-13f, 13f);
                                    potisionStart = potisionEnd;
                                    potisionEnd = new Vector3(x, y, transform.position.z);
                                }
                                if (potisionEnd.x >= transform.position.x)
                                {

                                    transform.localScale = new Vector3(-localScaleDefault.x,
                                    localScaleDefault.y,
                                    localScaleDefault.z);
                                }
                                else
                                {
                                    transform.localScale = new Vector3(localScaleDefault.x,
                                    localScaleDefault.y,
                                    localScaleDefault.z);
                                }
                                break;
                            case PlaceMonsster.Second:
                                OnRun();
                                transform.position = Vector3.MoveTowards(transform.position, potisionEnd, (currentSpeed) * Time.deltaTime * TimeSlowMotion * Time.timeScale);
                                if (Vector3.Distance(transform.position, potisionEnd) < 0.2f)
                                {
                                    patrolPlace = PlaceMonsster.First;
                                    float y = UnityEngine.Random.Range(0f, 8f);
                                    float x = UnityEngine.Random.Range(-13f, 13f);
                                    potisionStart = potisionEnd;
                                    potisionEnd = new Vector3(x, y, transform.position.z);
                                }
                                if (potisionEnd.x >= transform.position.x)
                                {

                                    transform.localScale = new Vector3(-localScaleDefault.x,
                                    localScaleDefault.y,
                                    localScaleDefault.z);
                                }
                                else
                                {
                                    transform.localScale = new Vector3(localScaleDefault.x,
                                    localScaleDefault.y,
                                    localScaleDefault.z);
                                }
                                break;
                            default:
                                break;
                        }
                        if (Time.time > timeAttack + currentM.AttackSpeed)
                        {
                            isAttackWWait = false;
                        }
                    }
                }
            }
        }

    }

    #endregion

    #region SupportMonster
    /// <summary>
    /// Regenerates HP for every monster type; it is called first in each Update.
    /// </summary>
    private void HealingMonster()
    {
        // No healing until TimeSkipHealing seconds have passed since the last recorded hit.
        if (Time.time > timeLasteHitDame + currentM.TimeSkipHealing)
        {
            // Monsters at or below zero HP, dead or exploded, are never healed, which keeps death
            // final.
            if (currentM.HealthPoint > 0f)
            {
                if (currentM.HealthPoint < currentM.MaxHealthPoint)
                {
                    // Heals PercentHealing percent of MaxHealthPoint per second, scaled by frame
                    // time. With MaxHealthPoint 200 and PercentHealing 5 that is 10 HP per second,
                    // about 0.17 per frame at 60 fps. Only the value before the step is checked,
                    // so the last step can take HP slightly past the max.
                    currentM.HealthPoint += ((currentM.MaxHealthPoint * currentM.PercentHealing) / 100) * Time.deltaTime ;
                    // The bar is refreshed as a non-hit update, which disables its
                    // MonterHealthTaget.
                    HeathFillAmin(false, Time.time);
                }

            }
        }
    }

    #endregion
    /// <summary>
    /// Shows and refreshes the health bar. isHitDame says whether the update comes from a hit, and
    /// time is when that hit happened. A hit older than 0.5 s disables the MonterHealthTaget on the
    /// bar's first child, a newer hit enables it, and a non-hit update disables it.
    /// </summary>
    public void HeathFillAmin(bool isHitDame, float time)
    {
        FillHeath.SetActive(true);
        if (isHitDame)
        {
            // time < Time.time - 0.5 means the given time is more than half a second in the past.
            // A hit passed in with time equal to Time.time falls into the else branch.
            if (time < Time.time - 0.5f)
            {
                FillHeath.transform.GetChild(0).gameObject.SetActive(true);
                (FillHeath.transform.GetChild(0).GetComponent<MonterHealthTaget>()).enabled = false;
            }
            else
            {
                FillHeath.transform.GetChild(0).gameObject.SetActive(true);
                (FillHeath.transform.GetChild(0).GetComponent<MonterHealthTaget>()).enabled = true;
            }
        }
        else
        {
            (FillHeath.transform.GetChild(0).GetComponent<MonterHealthTaget>()).enabled = false;
        }
     
        // The fill is the fraction of HP missing: MaxHealthPoint 200 and HealthPoint 150 give (200
        // - 150) / 200 = 0.25. Full HP gives 0 and hides the first child, and HP above the max
        // gives a negative value, which also hides it.
        float fillAmount = (currentM.MaxHealthPoint - currentM.HealthPoint) / currentM.MaxHealthPoint;
        if(fillAmount <= 0)
        {
            FillHeath.transform.GetChild(0).gameObject.SetActive(false);
        }
        // Renderer.material returns this renderer's own material instance, so setting "_Fill"
        // changes only this monster's bar.
        FillHeath.GetComponent<Renderer>().material.SetFloat("_Fill", (fillAmount));
    }

    #region Amin
    /// <summary>
    /// Plays the spawn clip once per component life: isBegin is set here and only cleared in the
    /// Start routines.
    /// </summary>
    void OnBegin()
    {
        if (!isBegin)
        {


            currentM.Status = StatusMonster.Begin;//Khoi gia tri monster dau game
            currentAmin.state.SetAnimation(0, "begin", false);
            // The spawn clip runs at twice TimeSlowMotion.
            currentAmin.state.TimeScale = TimeSlowMotion * 2f;
            isAttack = false;
            isDeath = false;
            isRoar = false;
            isRun = false;
            isStun = false;
            isIdle = false;
            isBegin = true;
            isIn = false;
            isOut = false;
            // Spawn sound chosen by monster ID 1 to 12; other IDs play no sound. OnDead and the
            // "attack" event choose their sounds the same way.
            switch (currentM.ID)
            {
                case 1:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monterRun1);
                    break;
                case 2:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monterRun2);
                    break;
                case 3:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monterRun3);
                    break;
                case 4:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monterRun4);
                    break;
                case 5:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monterRun5);
                    break;
                case 6:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monterRun6);
                    break;
                case 7:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monterRun7);
                    break;
                case 8:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monterRun8);
                    break;
                case 9:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monterRun9);
                    break;
                case 10:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monterRun10);
                    break;
                case 11:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monterRun11);
                    break;
                case 12:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monterRun12);
                    break;
                default:
                    break;
            }
        }


    }
    /// <summary>
    /// Switches to the looping idle clip once; later calls only refresh the TimeScale. It is used
    /// after an attack ends, after the spawn clip, after a teleport and on restart.
    /// </summary>
    void OnIdle()
    {
        if (!isIdle)
        {
            currentM.Status = StatusMonster.Idle;//Khoi gia tri monster dau game
            currentAmin.state.SetAnimation(0, "idle", true);
            isAttack = false;
            isDeath = false;
            isRoar = false;
            isRun = false;
            isStun = false;
            isIdle = true;
            isIn = false;
            isOut = false;

        }
        // This line sits outside the guard, so every call keeps the skeleton's TimeScale equal to
        // TimeSlowMotion.
        currentAmin.state.TimeScale = TimeSlowMotion;
    }

    /// <summary>
    /// Looping run clip. It is called every frame while the monster moves, and only the first call
    /// after a different clip actually starts it.
    /// </summary>
    void OnRun()
    {
        if (!isRun)
        {
            currentM.Status = StatusMonster.Run;
            currentAmin.state.SetAnimation(0, "run", true);
            isAttack = false;
            isDeath = false;
            isRoar = false;
            isRun = true;
            isStun = false;
            isIn = false;
            isOut = false;
            isIdle = false;
        }
        currentAmin.state.TimeScale = TimeSlowMotion;
    }

    /// <summary>
    /// One-shot attack clip. The "end_attack" event returns to idle, which clears isAttack so the
    /// next OnAttack can play the clip again.
    /// </summary>
    void OnAttack()
    {
        if (!isAttack)
        {
            currentM.Status = StatusMonster.Attack;//Khoi gia tri monster dau game
            currentAmin.state.SetAnimation(0, "attack", false);
            isAttack = true;
            isDeath = false;
            isRoar = false;
            isRun = false;
            isStun = false;
            isIdle = false;
            isIn = false;
            isOut = false;
        }
        currentAmin.state.TimeScale = TimeSlowMotion;
    }

    /// <summary>
    /// Roar clip, started twice, with the second entry kept and given a TimeScale of 6. Spine
    /// multiplies an entry's TimeScale by the state's, so the roar runs six times faster than the
    /// other clips. Its "end_roam" event leads into an attack.
    /// </summary>
    void OnRoar()
    {
        if (!isRoar)
        {
            currentM.Status = StatusMonster.Roar;
            currentAmin.state.SetAnimation(0, "roam", false);

            myTrackEntry = currentAmin.state.SetAnimation(0, "roam", false);
            myTrackEntry.TimeScale = 6f;
            isAttack = false;
            isDeath = false;
            isRoar = true;
            isRun = false;
            isStun = false;
            isIdle = false;
            isIn = false;
            isOut = false;
        }
        currentAmin.state.TimeScale = TimeSlowMotion;
    }
    /// <summary>
    /// One-shot stun clip, plus the stun effect and the stun sound. Only the first call since
    /// another clip started replays them.
    /// </summary>
    void OnStun()
    {
        if (!isStun)
        {
            currentM.Status = StatusMonster.Stun;//Khoi gia tri monster dau game
            currentAmin.state.SetAnimation(0, "stun", false);
            isAttack = false;
            isDeath = false;
            isRoar = false;
            isRun = false;
            isStun = true;
            isIdle = false;
            isIn = false;
            isOut = false;
            effectStun.SetActive(false);
            effectStun.SetActive(true);
            SoundController.instance.PlayRandomSfx(SoundController.instance.monsterStun);
        }
        currentAmin.state.TimeScale = TimeSlowMotion;
    }

    /// <summary>
    /// Starts a fast monster's teleport: it saves the cooldown progress, plays "in" at four times
    /// speed, locks the other clips, hides the health bar and plays the teleport sound.
    /// </summary>
    void OnIn()
    {
        if (!isIn)
        {
            timeSinceAttack = Time.time - timeAttack;
            currentM.Status = StatusMonster.In;//Khoi gia tri monster dau game
            currentAmin.state.SetAnimation(0, "in", false);
            myTrackEntry = currentAmin.state.SetAnimation(0, "in", false);
            myTrackEntry.TimeScale = 4f;
            // Setting every guard true except isOut makes OnIdle, OnRun, OnAttack, OnStun and
            // OnDead skip their clips during the teleport, while OnOut can still run.
            isAttack = true;
            isDeath = true;
            isRoar = true;
            isRun = true;
            isStun = true;
            isIdle = true;
            isIn = true;
            isOut = false;
            FillHeath.SetActive(false);
            SoundController.instance.PlayRandomSfx(SoundController.instance.monsterTeleport);
        }


    }

    /// <summary>
    /// Second half of the teleport, started from the "in" event. It sets every guard, so clips can
    /// only change again after the "out" event's reset.
    /// </summary>
    void OnOut()
    {
        if (!isOut)
        {
            currentM.Status = StatusMonster.Out;//Khoi gia tri monster dau game
            currentAmin.state.SetAnimation(0, "out", false);

            myTrackEntry = currentAmin.state.SetAnimation(0, "out", false);
            myTrackEntry.TimeScale = 4f;
            isAttack = true;
            isDeath = true;
            isRoar = true;
            isRun = true;
            isStun = true;
            isIdle = true;
            isIn = true;
            isOut = true;
        }


    }
    /// <summary>
    /// Starts the death once: it locks every clip, plays "death", hides the bar and the stun
    /// effect, shows the chosen death effect, grants gold if asked and plays the death sound.
    /// Hiding the skeleton and deactivating the object happen later, at the "end_death" event.
    /// </summary>
    void OnDead(bool isaddGold)
    {
        if (!isDeath)
        {
            isAttack = true;
            isDeath = true;
            isRoar = true;
            isRun = true;
            isStun = true;
            isIdle = true;
            isIn = true;
            isOut = true;
            currentM.Status = StatusMonster.Death;//Khoi gia tri monster dau game
            currentAmin.state.SetAnimation(0, "death", false);
            FillHeath.SetActive(false);
            effectStun.SetActive(false);
            effectDie[IndexEffDie].SetActive(true);
            // isaddGold comes from isAddGold, and isCombo picks the combo version of the gold
            // animation.
            if (isaddGold)
            {
                if (isCombo)
                {
                    UIPlayController.instance.GoldAnimation(tagetGolddrop.transform.position, true);
                }
                else
                {
                    UIPlayController.instance.GoldAnimation(tagetGolddrop.transform.position, false);
                }
            }
            // The monster is taken off the living list when it dies, not when it is disabled. A
            // mother stays on it until her children are on it ("end_death"), so the field never
            // looks clear to GameController.CheckWin in between.
            if (Typemonster != TypeMonster.Mother)
            {
                PlayerController.instance.LstMonsterLiving.Remove(gameObject);
            }
            switch (currentM.ID)
            {
                case 1:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsterDie1);
                    break;
                case 2:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsterDie2);
                    break;
                case 3:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsterDie3);
                    break;
                case 4:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsterDie4);
                    break;
                case 5:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsterDie5);
                    break;
                case 6:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsterDie6);
                    break;
                case 7:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsterDie7);
                    break;
                case 8:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsterDie8);
                    break;
                case 9:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsterDie9);
                    break;
                case 10:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsterDie10);
                    break;
                case 11:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsterDie11);
                    break;
                case 12:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsterDie12);
                    break;
                default:
                    break;
            }
        }

    }
    /// <summary>
    /// Kamikaze explosion: like OnDead, but it plays the "exp" clip and damages the player directly
    /// with AttackDame.
    /// </summary>
    void OnEXP(bool isaddGold)
    {
        // isEXp is cleared at a kamikaze's start and by MonsterRestart.
        if (!isEXp)
        {
            isEXp = true;
            isAttack = true;
            isDeath = true;
            isRoar = true;
            isRun = true;
            isStun = true;
            isIdle = true;
            isIn = true;
            isOut = true;
            currentM.Status = StatusMonster.EXP;//Khoi gia tri monster dau game
            currentAmin.state.SetAnimation(0, "exp", false);
            FillHeath.SetActive(false);
            effectStun.SetActive(false);
            // Damage is dealt here rather than from a Spine event, so it lands even while
            // TimeSlowMotion is not 1.
            currentPlayer.TakeDamageforPlayer(currentM.AttackDame);
            effectDie[IndexEffDie].SetActive(true);
            if (isaddGold)
            {
                if (isCombo)
                {
                    UIPlayController.instance.GoldAnimation(tagetGolddrop.transform.position, true);
                }
                else
                {
                    UIPlayController.instance.GoldAnimation(tagetGolddrop.transform.position, false);
                }
            }

            // The kamikaze leaves the living list at once, as other non-mother monsters do in
            // OnDead.
            PlayerController.instance.LstMonsterLiving.Remove(gameObject);
        }
    }

    /// <summary>
    /// Turns Spine animation events into game actions. Each event name is checked in its own if, so
    /// one event runs only the block for its name.
    /// </summary>
    void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        // After an attack clip the monster goes to idle, which also rearms OnAttack.
        if (e.Data.Name == "end_attack")
        {
            OnIdle();
        }
        // Melee damage lands on the "attack" event, and only at normal speed. While the tutorial
        // level is incomplete each hit does 1 damage; otherwise it does AttackDame.
        if (e.Data.Name == "attack" && TimeSlowMotion == 1)
        {
            if (GameManager.instance.currentTut.isCompleteLevel == false)
            {
                currentPlayer.TakeDamageforPlayer(1);
            }
            else
            {
                currentPlayer.TakeDamageforPlayer(currentM.AttackDame);
            }

            switch (currentM.ID)
            {
                case 1:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsteAttack1);
                    break;
                case 2:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsteAttack2);
                    break;
                case 3:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsteAttack3);
                    break;
                case 4:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsteAttack4);
                    break;
                case 5:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsteAttack5);
                    break;
                case 6:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsteAttack6);
                    break;
                case 7:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsteAttack7);
                    break;
                case 8:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsteAttack8);
                    break;
                case 9:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsteAttack9);
                    break;
                case 10:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsteAttack10);
                    break;
                case 11:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsteAttack11);
                    break;
                case 12:
                    SoundController.instance.PlayRandomSfx(SoundController.instance.monsteAttack12);
                    break;
                default:
                    break;
            }
        }
        // End of the spawn clip: the monster goes to idle, and from now on the Update routines
        // move and fight.
        if (e.Data.Name == "end_begin")
        {
            OnIdle();
            isendbegin = true;
            isEnible = true;




        }
        if (e.Data.Name == "end_roam")
        {
            OnAttack();
        }
        // Death clip done: the skeleton is hidden, kill tasks are counted and the object is
        // deactivated 1.5 s later. A mother spawns her children first and only then leaves the
        // living list.
        if (e.Data.Name == "end_death")
        {
            // Only the skeleton child is hidden here. The root stays active, because a coroutine
            // stops when its game object is deactivated.
            currentAmin.gameObject.SetActive(false);
            StartCoroutine(delayDestroy());
            if (Typemonster == TypeMonster.Mother)
            {
                CallInstanceChild();
                PlayerController.instance.LstMonsterLiving.Remove(gameObject);
            }

        }
        if (e.Data.Name == "in")
        {
            // The sprite is flipped in x as it teleports, so it faces the player from the new
            // side.
            transform.localScale = new Vector3(-transform.localScale.x,
                transform.localScale.y,
                transform.localScale.z);

            // The sign is chosen from the target's x. For a target x above -0.5 the new x is -x -
            // 0.5, otherwise it is -x + 0.5: target x 3 becomes -3.5, and target x -3 becomes 3.5.
            // The monster's own x uses the same formula, so x 2 with target 3 becomes -2.5.
            if (PotisionLast.x > -0.5f)
            {
                PotisionLast = new Vector3(-PotisionLast.x - 0.5f, PotisionLast.y, PotisionLast.z);
                transform.position = new Vector3(-transform.position.x - 0.5f, transform.position.y, transform.position.z);
            }
            else
            {
                PotisionLast = new Vector3(-PotisionLast.x + 0.5f, PotisionLast.y, PotisionLast.z);
                transform.position = new Vector3(-transform.position.x + 0.5f, transform.position.y, transform.position.z);
            }


            // Starts the "out" clip straight away; its "out" event ends the teleport.
            OnOut();

        }
        // Teleport done: all guards are cleared so OnIdle can play, the bar reappears, and attacks
        // are rearmed.
        if (e.Data.Name == "out")
        {
            isAttack = false;
            isDeath = false;
            isRoar = false;
            isRun = false;
            isStun = false;
            isIdle = false;
            isIn = false;
            isOut = false;
            OnIdle();
            FillHeath.SetActive(true);
            IsEndJump = true;
            // Restores the attack clock so the time spent teleporting doesn't count. timeSinceAttack holds
            // how far into the cooldown the monster was when OnIn ran. For example, if it jumped
            // 0.3 s after its last attack, the next attack is due 0.3 s less than a full
            // AttackSpeed from now.
            timeAttack = Time.time - timeSinceAttack;
            // With the wait flag cleared, the next attack fires as soon as the rebuilt clock
            // allows it.
            isAttackWWait = false;

        }
    }

    /// <summary>
    /// Starts a stun only when none is running, and never extends one. If a stun starts at t=10 for
    /// 2 s, a call at t=11 is ignored and a call at t=12.1 starts a new stun.
    /// </summary>
    public void StunAminMonster(float timeStart, float timeStun)
    {
        if (Time.time > timeStartStun + timeStunAmin)
        {
            OnStun();
            timeStartStun = timeStart;
            timeStunAmin = timeStun;
        }
    }


    #endregion

    /// <summary>
    /// Runs once per "end_death": it counts the kill, saves the tasks, then waits 1.5 s of scaled
    /// time and deactivates the object instead of destroying it, which keeps it available to
    /// MonsterRestart.
    /// </summary>
    IEnumerator delayDestroy()
    {
        // Task
        for (int i = 0; i < GameManager.DataDaiLyTask.ListTaskActive.Count; i++)
        {

            // Each time a monster dies, every active KillMonster task goes up by one, and the tasks
            // are saved straight away.
            if (GameManager.DataDaiLyTask.ListTaskActive[i].TypeTask == TypeTask.KillMonster)
            {
                GameManager.DataDaiLyTask.ListTaskActive[i].CurrentValue += 1;
            }

        }
        // The tasks are saved once after the loop, even when no KillMonster task was active.
        StStorageLocal.SetDataDailyTask(GameManager.DataDaiLyTask);
        yield return new WaitForSeconds(1.5f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Reuses a disabled monster with a new start point and target. The stats in currentM are
    /// reloaded at Level from the map's data for its ID.
    /// </summary>
    public void MonsterRestart(int Level, Vector3 startTran, Vector3 tagetTran)
    {
        // Puts a deactivated monster back into play at startTran with new stats for Level. Start
        // is not run again, so the Spine event hook, the death-effect index and currentSpeed carry
        // over from the first life.
        gameObject.transform.position = startTran;
        LevelMonster = Level;
        // Find returns the first map entry with this IdMonster, the same entry Start's loop picks.
        currentM = SaveGetJsonDataFromLocalStorege.ReturnMonsterLevel(GameController.instance.ListDataMonsterInmap.Find(d => d.ID == IdMonster), Level);
        // Facing is set from the scale's size, not toggled, so a scale flipped by an earlier use
        // does not carry over: mirrored left of the player, as spawned, unmirrored right of him.
        if (gameObject.transform.position.x < GameController.instance.currentPlayerGO.transform.position.x)
        {
            gameObject.transform.localScale = new Vector3(-Mathf.Abs(gameObject.transform.localScale.x),
                gameObject.transform.localScale.y,
                gameObject.transform.localScale.z);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(Mathf.Abs(gameObject.transform.localScale.x),
                gameObject.transform.localScale.y,
                gameObject.transform.localScale.z);
        }
        PotisionLast = tagetTran;
        gameObject.SetActive(true);
        // The skeleton was hidden at "end_death", so it has to be shown again along with the root
        // object.
        currentAmin.gameObject.SetActive(true);
        FillHeath.SetActive(true);
        effectStun.SetActive(false);
        // Hides every death effect, since the previous life left one of them active.
        for (int i = 0; i < effectDie.Count; i++)
        {
            effectDie[i].SetActive(false);

        }

        // Clears the animation guards and stun timers so that OnIdle below can play. isBegin stays
        // set, so no spawn clip plays.
        isIdle = false;
        isAttack = false;
        isDeath = false;
        isRoar = false;
        isRun = false;
        isStun = false;
        isHit = false;
        isStunAmin = false;
        timeToDie = 9999;
        // Same attack clock as the Start routines, ready for a first attack at once. The shooting
        // monster's delayed first shot is not set up again here.
        timeAttack = -currentM.AttackSpeed;
        timeStartStun = 0; timeStunAmin = 0;
        // A reused monster starts in idle. OnBegin isn't called again and isendbegin keeps its old
        // value.
        isAttacked = isStunBlock = isCombo = isADdCombo = isEXp = false;
        // isendbegin is still true from the first life, so the Update routines resume moving and
        // attacking on the next frame.
        OnIdle();

        // OnIdle has already copied the previous TimeSlowMotion into the skeleton's TimeScale; the
        // next OnRun or OnIdle call copies 1.
        TimeSlowMotion = 1;
    }
}
