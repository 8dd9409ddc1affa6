/*
 * Drives a minion that starts on the "Boss" sorting layer, steers to a random point inside
 * LocationCheck, waits there, walks to PotisionLast and then attacks the player with its "exp"
 * animation, which also ends it. FixedUpdate runs the movement and the state checks in
 * ChecktagetForCreep, while Update only regenerates health. Health is lowered from outside through
 * public fields by CreepHitColider. OnIdle, OnRun, OnStun, OnAttack and OnDead each switch the
 * Spine animation once, guarded by bool flags. Death or attack removes the object from
 * PlayerController's LstMonsterLiving list and deactivates it rather than destroying it.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreepController : MonoBehaviour, IMonsterStun
{
    [HideInInspector]
    public Vector3 PotisionLast;
    [HideInInspector]
    public PlayerController currentPlayer;
    [HideInInspector]
    public bool isAttacked;
    [HideInInspector]
    public float timeToDie;
    [HideInInspector]
    public bool isHit;
    [HideInInspector]
    public float timeLasteHitDame;
    public Monster currentM;
    [HideInInspector]
    public float TimeSlowMotion;
    /// <summary>
    /// Must carry a BoxCollider2D, because Start picks the first stop from its size around its
    /// position.
    /// </summary>
    [HideInInspector]
    public GameObject LocationCheck;
    [HideInInspector]
    public int IdMonster;
    [Header("Normal")]
    public SkeletonAnimation CurrentAnimation;
    public GameObject currentCreep;
    public GameObject EFMonster;
    public GameObject FillHeath;
    public GameObject effectStun;
    /// <summary>
    /// Start picks one entry at random and it is shown on death or attack, so the list must not be
    /// empty.
    /// </summary>
    public List<GameObject> effectDie;
    [Header("For Creep")]
    public float SpeedMoveToCheck;
    public float SpeedMoveToPlayer;
    public float TimeCheck;
    Vector3 tranStartCreep;
    /// <summary>
    /// Random first stop; its z stays 0 because Start only sets x and y.
    /// </summary>
    Vector3 tranCheck;
    /// <summary>
    /// isRunToCheck stays true until the first stop is reached, and isCheck is set once the minion
    /// has halted there.
    /// </summary>
    bool isRunToCheck;
    bool isCheck;
    bool isRuntoPlayer;
    float timeStart;
    float timeStartCheck;
    float timeStartRunToPlayer;

    /// <summary>
    /// Slerp rate for steering; RunTotaget raises it each step and stops once it is 40 or more.
    /// </summary>
    float turn = 2.5f;
    /// <summary>
    /// Animation guards: each On method runs only while its own flag is false, then sets the flags
    /// for the new state.
    /// </summary>
    bool isIdle;
    bool isExp;
    bool isDeath;
    bool isRun;
    bool isStun;
    bool isStunAmin;
    bool isStunBlock;
    /// <summary>
    /// Stun window start and length; both start at 0, so there is no stun at the outset.
    /// </summary>
    float timeStartStun;
    float timeStunAmin;

    float timeAttack;
    bool isAttackWWait;
    int IndexEffDie;
    TrailRenderer trail;
    float lastTurn;
    private Rigidbody2D rocketRigidbody;
    void Awake()
    {
        rocketRigidbody = GetComponent<Rigidbody2D>();
    }
    void Start()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.CrepBoss1Move);
        if(currentCreep!=null)
        {
            trail = currentCreep.GetComponent<TrailRenderer>();
            // The trail and body start behind other art on the "Boss" layer; RunCheck moves both
            // to "Enemy" with order 0 on landing, with the same null check on currentCreep.
            trail.sortingLayerName = "Boss";
            trail.sortingOrder = -10;
        }
        CurrentAnimation.gameObject.GetComponent<MeshRenderer>().sortingLayerName = "Boss";
        CurrentAnimation.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
        TimeSlowMotion = 1f;
        timeToDie = 9999f;
        // With timeAttack at -AttackSpeed, the cooldown test Time.time > timeAttack + AttackSpeed
        // passes as soon as Time.time is above 0.
        timeAttack = - currentM.AttackSpeed;
        isHit = false;
        timeStartStun = 0;
        timeStunAmin = 0;
        isStunAmin = false;
        OnIdle();
        // Random.Range with int bounds excludes the upper one, so the index runs from 0 to Count -
        // 1.
        IndexEffDie =Random.Range(0, effectDie.Count);
        tranStartCreep = this.gameObject.transform.position;
        timeStart = Time.time;
        isRunToCheck = true;
        // The first stop lies within the collider's width and height, centred on LocationCheck's
        // transform position: a 4 × 2 box at (10, 3) gives x in 8 to 12 and y in 2 to 4.
        float minX, maxX, minY, maxY;
        minX = -LocationCheck.GetComponent<BoxCollider2D>().bounds.size.x / 2;
        maxX = LocationCheck.GetComponent<BoxCollider2D>().bounds.size.x / 2;
        minY = -LocationCheck.GetComponent<BoxCollider2D>().bounds.size.y / 2;
        maxY = LocationCheck.GetComponent<BoxCollider2D>().bounds.size.y / 2;
        tranCheck.x = Random.Range(minX, maxX)+LocationCheck.gameObject.transform.position.x;
        tranCheck.y = Random.Range(minY, maxY) + LocationCheck.gameObject.transform.position.y;

        // 0.2 s crossfades between the listed animation pairs.
        CurrentAnimation.state.Data.SetMix("idle", "run", 0.2f);
        CurrentAnimation.state.Data.SetMix("idle", "exp", 0.2f);
        CurrentAnimation.state.Data.SetMix("idle", "death", 0.2f);
        CurrentAnimation.state.Data.SetMix("run", "exp", 0.2f);
        CurrentAnimation.state.Data.SetMix("run", "death", 0.2f);
        CurrentAnimation.state.Data.SetMix("run", "idle", 0.2f);
        // Spine animation events can switch the minion off; see HandleEvent.
        CurrentAnimation.state.Event += HandleEvent;
    }
    void Update()
    {
        // Healing runs per frame here, while movement and state changes run in FixedUpdate.
        HealingMonster();

    }
    void FixedUpdate()
    {
        // Phase one steers by physics velocity toward tranCheck; within 0.5 units RunCheck halts
        // it, and from the next step ChecktagetForCreep handles everything.
        if(isRunToCheck)
        {
            RunTotaget(tranCheck, SpeedMoveToCheck);
            if(Vector3.Distance(this.gameObject.transform.position,tranCheck)<0.5f)
            {
                isRunToCheck = false;
                RunCheck();
            }    
        }
        else
        {
            ChecktagetForCreep();
        }    
        
    }
    /// <summary>
    /// The look rotation is cut to its z part so the turn stays in the 2D plane, eased in by Slerp
    /// at rate turn, and the body then moves along transform.up at the given speed.
    /// </summary>
    void RunTotaget(Vector3 target, float speed)
    {
        OnRun();
        Quaternion rot = Quaternion.LookRotation(transform.position - target, Vector3.forward);
        rot.x = 0;
        rot.y = 0;
        transform.rotation = Quaternion.Slerp (transform.rotation, rot, Time.deltaTime * turn);  
        rocketRigidbody.velocity = transform.up * speed;
        if(turn<40)
        {
            // lastTurn grows by dt² × 50 each step and is added to turn, so steering speeds up
            // quadratically: with a 0.02 s step each step adds 0.02 to lastTurn, and turn climbs
            // from 2.5 past 40 after 61 steps, about 1.2 s.
            lastTurn += Time.deltaTime * Time.deltaTime * 50;
            turn += lastTurn;
        }
    }
    /// <summary>
    /// The body runs once, guarded by isCheck: it halts the Rigidbody2D, moves the art to the
    /// "Enemy" layer, starts the TimeCheck wait and faces the player.
    /// </summary>
    void RunCheck()
    {
        if (!isCheck)
        {
            OnRun();
            if (currentCreep != null)
            {
                trail.sortingLayerName = "Enemy";
                trail.sortingOrder = 0;
            }
            CurrentAnimation.gameObject.GetComponent<MeshRenderer>().sortingLayerName = "Enemy";
            CurrentAnimation.gameObject.GetComponent<MeshRenderer>().sortingOrder = 0;
            timeStartCheck = Time.time;
            isCheck = true;
            rocketRigidbody.velocity = Vector2.zero;
            // A localScale x of -1 mirrors the minion when the player is to its left.
            if (this.transform.position.x > GameController.instance.currentPlayerGO.transform.position.x)
            {
                this.transform.localScale = new Vector3(-1, 1, 1);
                this.transform.rotation = new Quaternion(0, 0, 0, 0);
            }
            else
            {
                this.transform.rotation = new Quaternion(0, 0, 0, 0);
                this.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }
    /// <summary>
    /// Moves the transform directly, not the Rigidbody2D, by SpeedMoveToPlayer per second toward
    /// PotisionLast and faces the player each step; within 0.1 units it sets isAttacked, so the
    /// attack branch takes over.
    /// </summary>
    void RunToPlayer()
    {
        if (this.transform.position.x > GameController.instance.currentPlayerGO.transform.position.x)
        {
            this.transform.localScale = new Vector3(-1, 1, 1);
            this.transform.rotation = new Quaternion(0, 0, 0, 0);
        }
        else
        {
            this.transform.rotation = new Quaternion(0, 0, 0, 0);
            this.transform.localScale = new Vector3(1, 1, 1);
        }
        isRuntoPlayer = true;
        this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, PotisionLast, SpeedMoveToPlayer * Time.deltaTime);
        OnRun();
        if (Vector3.Distance(this.gameObject.transform.position, PotisionLast) < 0.1f)
        {
            isRuntoPlayer = false;
            isAttacked = true;
        }
    }
    void HealingMonster()
    {
        // Healing only starts TimeSkipHealing seconds after the last hit, and never on a dead,
        // exploding or full-health minion.
        if(Time.time> timeLasteHitDame+currentM.TimeSkipHealing&&currentM.HealthPoint>0&& currentM.HealthPoint< currentM.MaxHealthPoint&&!isExp)
        {
            // Regains PercentHealing percent of the maximum per second: a maximum of 200 at 5
            // percent gives 10 points a second.
            currentM.HealthPoint += currentM.MaxHealthPoint * currentM.PercentHealing / 100 * Time.deltaTime;
            HeathFillAmin(false, Time.time);
            
        }    
    }
    /// <summary>
    /// Shows the bar and sets its shader's _Fill to the fraction of health lost. On hits child 0 is
    /// shown, and its MonterHealthTaget is enabled only when time is within 0.5 s of now; calls
    /// from healing disable it.
    /// </summary>
    public void HeathFillAmin( bool isHitDame, float time)
    {
        FillHeath.SetActive(true);
        if (isHitDame)
        {
            if(time < Time.time - 0.5f)
            {
                FillHeath.transform.GetChild(0).gameObject.SetActive(true);
                FillHeath.transform.GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
            }   
            else
            {
                FillHeath.transform.GetChild(0).gameObject.SetActive(true);
                FillHeath.transform.GetChild(0).GetComponent<MonterHealthTaget>().enabled = true;
            }    
            
        }    
        else
        {
            FillHeath.transform.GetChild(0).GetComponent<MonterHealthTaget>().enabled = false;
        }    
        // A maximum of 200 with health 150 gives (200 - 150) / 200 = 0.25; at or above full health
        // the value is 0 or less and child 0 is hidden.
        float fillAmout = (currentM.MaxHealthPoint - currentM.HealthPoint) / currentM.MaxHealthPoint;
        if (fillAmout <= 0)
        {
            FillHeath.transform.GetChild(0).gameObject.SetActive(false);
        }
        FillHeath.GetComponent<Renderer>().material.SetFloat("_Fill", fillAmout);
    }    
    /// <summary>
    /// Called each physics step after the first stop. Run and attack steps are skipped while a stun
    /// runs. Before isAttacked the minion plays "run" in place for TimeCheck seconds after landing
    /// and then moves at the player; after isAttacked it attacks on the AttackSpeed cooldown.
    /// </summary>
    void ChecktagetForCreep()
    {
        if (!isAttacked)
        {
            // At zero health, while the stick is held the minion dies at once; otherwise it is
            // stunned a single time, using isStunBlock, and then keeps going.
            if (currentM.HealthPoint <= 0)
            {
                if (PlayerController.instance.currentTouch == TypeJoystick.Touch)
                {
                    OnDead();
                }    
                else if (!isStunBlock)
                {
                    isStunBlock = true;
                    StunAminMonster(Time.time, currentPlayer.currentCharacter.TimeStunForDie);
                }
                else if (Time.time > timeStartStun + timeStunAmin)
                {
                    OnRun();
                    if (isCheck && Time.time > timeStartCheck + TimeCheck)
                    {
                        RunToPlayer();
                    }    
                }

            }
            else if (Time.time > timeStartStun + timeStunAmin)
            {
                OnRun();
                if (isCheck && Time.time > timeStartCheck + TimeCheck)
                {
                    RunToPlayer();
                }    
            }    
        }
        else
        {
            if (currentM.HealthPoint <= 0)
            {
                // The same zero-health rule as in the approach branch applies once the minion has
                // arrived.
                if (PlayerController.instance.currentTouch == TypeJoystick.Touch)
                {
                    OnDead();
                }
                else if (!isStunBlock)
                {
                    isStunBlock = true;
                    StunAminMonster(Time.time, currentPlayer.currentCharacter.TimeStunForDie);
                }
                else if (Time.time > timeStartStun + timeStunAmin)
                {
                    if (!isAttackWWait)
                    {   if(Time.time> timeAttack+currentM.AttackSpeed)
                        {
                            OnAttack();
                            timeAttack = Time.time;
                            isAttackWWait = true;
                        }    
                        
                    }
                    else
                    {
                        if(Time.time> timeAttack+currentM.AttackSpeed)
                        {
                            isAttackWWait = false;
                        }    
                    }    

                }

            }
            else if (Time.time > timeStartStun + timeStunAmin)
            {
                // OnAttack's isExp guard ends the minion after its first attack, so this cooldown
                // in practice only gates when that attack fires.
                if (!isAttackWWait)
                {
                    if(Time.time > timeAttack + currentM.AttackSpeed)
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
    void OnIdle()
    {
        if(!isIdle)
        {
            CurrentAnimation.state.SetAnimation(0, "idle", true);
            currentM.Status = StatusMonster.Idle;
            isExp = false;
            isDeath = false;
            isRun = false;
            isStun = false;
            isIdle = true;
        }    
    }    
    void OnRun()
    {  
        if (!isRun)
        {
            CurrentAnimation.state.SetAnimation(0, "run", true);
            currentM.Status = StatusMonster.Run;
            isExp = false;
            isDeath = false;
            isRun = true;
            isStun = false;
            isIdle = false;
        }
    }
    /// <summary>
    /// Plays "exp" once, deals AttackDame to the player, hides the body, bar and stun effect, shows
    /// the chosen death effect and takes the minion out of the living list before deactivating it
    /// 0.5 s later.
    /// </summary>
    void OnAttack()
    {
        if(!isExp)
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.CrepBoss1Attack);
            CurrentAnimation.state.SetAnimation(0, "exp", false);
            currentM.Status = StatusMonster.Attack;
            // Setting every state flag to true blocks all five On methods from running again, so
            // the final animation is never replaced.
            isExp = true;
            isDeath = true;
            isRun = true;
            isStun = true;
            isIdle = true;
            currentPlayer.TakeDamageforPlayer(currentM.AttackDame);
            if(currentCreep!=null)
            {
                currentCreep.gameObject.SetActive(false);
            }    
            if (EFMonster != null)
            {
                EFMonster.gameObject.SetActive(false);
            }    
            FillHeath.SetActive(false);
            effectStun.SetActive(false);
            effectDie[IndexEffDie].SetActive(true);
            PlayerController.instance.LstMonsterLiving.Remove(gameObject);
            StartCoroutine(delayDestroy());
        }    

    }
    /// <summary>
    /// Plays "idle" without looping and marks the monster stunned.
    /// </summary>
    void OnStun()
    {
        if (!isStun)
        {
            CurrentAnimation.state.SetAnimation(0, "idle", false);
            currentM.Status = StatusMonster.Stun;
            isExp = false;
            isDeath = false;
            isRun = false;
            isStun = true;
            isIdle = false;
            // Switching the effect off before on re-runs its enable step even when it was already
            // active.
            effectStun.SetActive(false);
            effectStun.SetActive(true);
        }
    }
    /// <summary>
    /// Same teardown as OnAttack, with the "death" animation and no damage to the player.
    /// </summary>
    void OnDead()
    {
        if(!isDeath)
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.CrepBoss1Die);
            CurrentAnimation.state.SetAnimation(0, "death", false);
            isExp = true;
            isDeath = true;
            isRun = true;
            isStun = true;
            isIdle = true;
            isDeath = true;
            if (currentCreep != null)
            {
                currentCreep.gameObject.SetActive(false);
            }
            if (EFMonster != null)
            {
                EFMonster.gameObject.SetActive(false);
            }
            FillHeath.SetActive(false);
            effectStun.SetActive(false);
            effectDie[IndexEffDie].SetActive(true);
            PlayerController.instance.LstMonsterLiving.Remove(gameObject);
            StartCoroutine(delayDestroy());
        }    
    }
    /// <summary>
    /// The "end_death" and "end_exp" events deactivate the minion, which may come before
    /// delayDestroy's 0.5 s; both paths only deactivate, never destroy.
    /// </summary>
    void HandleEvent(Spine.TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name == "end_death")
        {
            this.gameObject.SetActive(false);
        }
        if (e.Data.Name == "end_exp")
        {
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Ignores calls while a stun is still running; otherwise starts one lasting timeStun seconds
    /// from timeStart, and ChecktagetForCreep skips its run and attack steps until it ends.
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
    IEnumerator delayDestroy()
    {
        yield return new WaitForSeconds(0.5f);
        this.gameObject.SetActive(false);
    }
}
