/*
 * Drives the player's Spine skeleton from game events and feeds animation end markers back into
 * the game flow. Start caches the child skeleton, subscribes each player event ID to a handler,
 * sets 0.2 second crossfades between the idle and aiming clips, hooks Spine's keyframe callback
 * and then posts the appear event. Most handlers switch track 0 to one clip and rewrite a shared
 * set of is-flags. A guarded handler ignores its event while its own flag is set, until another
 * handler clears that flag. HandleEvent reacts to end_death, end_appear and end_skill to decide
 * revival, losing, the return to idle and monster spawning through the game's singleton
 * controllers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;

public class PlayerEvent : MonoBehaviour
{
    /// <summary>
    /// The first child object, which carries the SkeletonAnimation driven on track 0 by every
    /// handler.
    /// </summary>
    private GameObject currentGO;
    private SkeletonAnimation currentAmin;
    /// <summary>
    /// One flag per animation state: a guarded handler runs only while its own flag is false, and
    /// each handler sets or clears the whole set so exactly which events stay blocked is decided
    /// here.
    /// </summary>
    private bool isIdle = false;
    private bool isShoot = false;
    private bool isShootUp = false;
    private bool isShootDown = false;
    private bool isHit = false;
    private bool isDeath = false;
    private bool isAppear = false;
    private bool isSkill = false;
    private bool isAiming01 = false;
    private bool isAiming02 = false;
    /// <summary>
    /// Character record taken from PlayerController; handlers and end markers write its
    /// StatusPlayer to enable or disable attacking.
    /// </summary>
    private Character infoPlayer;

    /// <summary>
    /// Playback speed copied onto the skeleton's TimeScale whenever a handler changes clip, so a
    /// slowed factor carries into the next clip; Start resets it to 1.
    /// </summary>
    [HideInInspector]
    public float TimeSlowMotion = 1;

    //--------------------- event -------------------
    #region Unity events
    // Use this for initialization
    void Start()
    {
        // GetChild(0) needs at least one child, and that child must hold the SkeletonAnimation or
        // later state calls fail.
        currentGO = transform.GetChild(0).gameObject;
        currentAmin = currentGO.GetComponent<SkeletonAnimation>();

        // Read once here, so the handlers keep working on the character that was current at Start.
        infoPlayer = PlayerController.instance.currentCharacter;

        //register event
        this.RegisterListener(EventIDPlayer.OnPlayerIdle, (sender, param) => OnPlayerIdle());
        this.RegisterListener(EventIDPlayer.OnPlayerShootUp, (sender, param) => OnPlayerShootUp());
        this.RegisterListener(EventIDPlayer.OnPlayerShootDown, (sender, param) => OnPlayerShootDown());
        this.RegisterListener(EventIDPlayer.OnPlayerHit, (sender, param) => OnPlayerHit());

        // Ulty, death and appear play one-shot clips whose end markers are handled in HandleEvent.
        this.RegisterListener(EventIDPlayer.OnPlayerUseUlty, (sender, param) => OnPlayerUseUlty());
        this.RegisterListener(EventIDPlayer.OnPlayerDead, (sender, param) => OnPlayerDead());
        this.RegisterListener(EventIDPlayer.OnPlayerAppear, (sender, param) => OnPlayerAppear());

        // These two events change no clip or flag; they only refresh the magic and health
        // displays.
        this.RegisterListener(EventIDPlayer.OnAddEnergyforPlayer, (sender, param) => OnAddEnergyforPlayer());
        this.RegisterListener(EventIDPlayer.OnrecoverHP, (sender, param) => OnrecoverHP());

        this.RegisterListener(EventIDPlayer.OnPlayerAiming01, (sender, param) => OnPlayerAiming01());
        this.RegisterListener(EventIDPlayer.OnPlayerAiming02, (sender, param) => OnPlayerAiming02());

        // Crossfade lengths in seconds for each listed clip pair; a pair not listed uses the
        // skeleton data's default mix, and appear to appear lets a repeated intro blend into
        // itself.
        currentAmin.state.Data.SetMix("appear", "idle", .2f );
        currentAmin.state.Data.SetMix("appear", "appear", .2f );
        currentAmin.state.Data.SetMix("idle", "aiming_up", .2f );
        currentAmin.state.Data.SetMix("idle", "aiming_down", .2f );
        currentAmin.state.Data.SetMix("aiming_up", "idle", .2f );
        currentAmin.state.Data.SetMix("aiming_up", "aiming_down", .2f );
        currentAmin.state.Data.SetMix("aiming_down", "idle", .2f );
        currentAmin.state.Data.SetMix("aiming_down", "aiming_up", .2f );

        currentAmin.state.Data.SetMix("idle", "aiming", .2f );
        currentAmin.state.Data.SetMix("idle", "aiming2", .2f );
        currentAmin.state.Data.SetMix("idle", "aiming_up", .2f );
        currentAmin.state.Data.SetMix("idle", "aiming_down", .2f );

        currentAmin.state.Data.SetMix("aiming", "idle", .2f );
        currentAmin.state.Data.SetMix("aiming", "aiming2", .2f );
        currentAmin.state.Data.SetMix("aiming", "aiming_up", .2f );
        currentAmin.state.Data.SetMix("aiming", "aiming_down", .2f );

        currentAmin.state.Data.SetMix("aiming2", "idle", .2f );
        currentAmin.state.Data.SetMix("aiming2", "aiming", .2f );
        currentAmin.state.Data.SetMix("aiming2", "aiming_up", .2f );
        currentAmin.state.Data.SetMix("aiming2", "aiming_down", .2f );

        currentAmin.state.Data.SetMix("aiming_up", "idle", .2f );
        currentAmin.state.Data.SetMix("aiming_up", "aiming_down", .2f );
        currentAmin.state.Data.SetMix("aiming_up", "aiming", .2f );
        currentAmin.state.Data.SetMix("aiming_up", "aiming2", .2f );

        currentAmin.state.Data.SetMix("aiming_down", "aiming", .2f );
        currentAmin.state.Data.SetMix("aiming_down", "aiming_up", .2f );
        currentAmin.state.Data.SetMix("aiming_down", "idle", .2f );
        currentAmin.state.Data.SetMix("aiming_down", "aiming2", .2f );

        // Keyframe events raised by the playing clips reach HandleEvent, which only acts on the
        // three end markers.
        currentAmin.state.Event += HandleEvent;
        // Status stays Start until end_appear (or an idle event) sets EnableAttack.
        infoPlayer.StatusPlayer = StatusPlayer.Start;
        TimeSlowMotion = 1;
        // Posting appear starts the intro clip; its end_appear marker later moves the player to
        // idle and may start monster spawning.
        this.PostEvent(EventIDPlayer.OnPlayerAppear);
    }

    /// <summary>
    /// Loops idle and enables attacking; a repeated idle event is ignored until another handler
    /// clears isIdle.
    /// </summary>
    private void OnPlayerIdle()
    {
        if (this.isIdle == false)
        {
            infoPlayer.StatusPlayer = StatusPlayer.EnableAttack;
            currentAmin.state.SetAnimation(0, "idle", true);
            currentAmin.state.TimeScale = TimeSlowMotion;
            isShoot = false;
            isAiming01 = false;
            isAiming02 = false;
            isShootDown = false;
            isShootUp = false;
            isHit = false;
            isIdle = true;
            isDeath = false;
            isAppear = false;
            isSkill = false;
        }
    }

    /// <summary>
    /// Plays no clip: it shakes the camera, shows the hit effect, checks health and refreshes the
    /// health display, and the isHit guard drops further hits until another handler clears the
    /// flag.
    /// </summary>
    private void OnPlayerHit()
    {
        if (this.isHit == false)
        {
            isAiming01 = false;
            isAiming02 = false;
            isShoot = false;
            isShootDown = false;
            isShootUp = false;
            isHit = true;
            isIdle = false;
            isDeath = false;
            isAppear = false;
            isSkill = false;
            // Clears PlayerController's isBeingAttacked before the hit effects run.
            PlayerController.instance.isBeingAttacked = false;
            //camera shake
            CameraFollow.SakeCamera(0.1f, 0.2f);
            PlayerController.instance.OnEffectHit();

            // Health at or below zero posts death and clamps the stored value, so -15 becomes 0
            // before the health display refreshes below.
            if(PlayerController.instance.currentCharacter.HealthPoint <= 0)
            {
                this.PostEvent(EventIDPlayer.OnPlayerDead);
                PlayerController.instance.currentCharacter.HealthPoint = 0;
                //dừng tạo quái
                GameController.instance.StopCreateM();
            }

            UIPlayController.instance.ShowValueHealChange();
        }
    }

    /// <summary>
    /// Loops the same aiming clip as OnPlayerAiming01 but tracks it under isShoot instead of
    /// isAiming01.
    /// </summary>
    private void OnPlayerShoot()
    {
        if(this.isShoot == false)
        {
            currentAmin.state.SetAnimation(0, "aiming", true);
            currentAmin.state.TimeScale = TimeSlowMotion;
            this.isShoot = true;
            isAiming01 = false;
            isAiming02 = false;
            isShootDown = false;
            isShootUp = false;
            isHit = false;
            isIdle = false;
            isDeath = false;
            isAppear = false;
            isSkill = false;
            
        }
    }

    /// <summary>
    /// Aiming01 and Aiming02 loop aiming and aiming2; switching between them crossfades over the
    /// 0.2 second mixes set in Start.
    /// </summary>
    private void OnPlayerAiming01()
    {
        if(this.isAiming01 == false)
        {
            currentAmin.state.SetAnimation(0, "aiming", true);
            currentAmin.state.TimeScale = TimeSlowMotion;
            this.isAiming01 = true;
            isAiming02 = false;
            isShoot = false;
            isShootDown = false;
            isShootUp = false;
            isHit = false;
            isIdle = false;
            isDeath = false;
            isAppear = false;
            isSkill = false;
            
        }
    }

    private void OnPlayerAiming02()
    {
        if(this.isAiming02 == false)
        {
            currentAmin.state.SetAnimation(0, "aiming2", true);
            currentAmin.state.TimeScale = TimeSlowMotion;
            isAiming01 = false;
            this.isAiming02 = true;
            isShoot = false;
            isShootDown = false;
            isShootUp = false;
            isHit = false;
            isIdle = false;
            isDeath = false;
            isAppear = false;
            isSkill = false;
            
        }
    }

    /// <summary>
    /// Up and down each clear the other's flag, so alternating aiming_up and aiming_down always
    /// restarts the looping clip.
    /// </summary>
    private void OnPlayerShootUp()
    {
        if(this.isShootUp == false)
        {
            currentAmin.state.SetAnimation(0, "aiming_up", true);
            currentAmin.state.TimeScale = TimeSlowMotion;
            isAiming01 = false;
            isAiming02 = false;
            isShoot = false;
            isShootDown = false;
            isShootUp = true;
            isHit = false;
            isIdle = false;
            isDeath = false;
            isAppear = false;
            isSkill = false;
        }
    }
    private void OnPlayerShootDown()
    {
        if(this.isShootDown == false)
        {
            currentAmin.state.SetAnimation(0, "aiming_down", true);
            currentAmin.state.TimeScale = TimeSlowMotion;
            isAiming01 = false;
            isAiming02 = false;
            isShoot = false;
            isShootDown = true;
            isShootUp = false;
            isHit = false;
            isIdle = false;
            isDeath = false;
            isAppear = false;
            isSkill = false;
        }
    }

    /// <summary>
    /// Has no guard, so every ulty event restarts the one-shot skill clip and disables attacking.
    /// Setting every flag except the two aiming ones blocks the idle, hit, death, appear and shot
    /// handlers until end_skill clears them; aiming events still get through.
    /// </summary>
    private void OnPlayerUseUlty()
    {
        infoPlayer.StatusPlayer = StatusPlayer.Disable;
        currentAmin.state.SetAnimation(0, "skill", false);
        currentAmin.state.TimeScale = TimeSlowMotion;
        isAiming01 = false;
        isAiming02 = false;
        isShoot = true;
        isShootDown = true;
        isShootUp = true;
        isHit = true;
        isIdle = true;
        isDeath = true;
        isAppear = true;
        isSkill = true;
        UIPlayController.instance.ShowValueMagicChange();
    }

    /// <summary>
    /// Plays the one-shot death clip and marks status Death, leaving isAppear false so a later
    /// appear, such as after a revival, can still run while idle, hit and shot handlers stay
    /// blocked.
    /// </summary>
    private void OnPlayerDead()
    {
        if(isDeath == false)
        {
            infoPlayer.StatusPlayer = StatusPlayer.Death;
            currentAmin.state.SetAnimation(0, "death", false);
            currentAmin.state.TimeScale = TimeSlowMotion;
            isAiming01 = false;
            isAiming02 = false;
            isShoot = true;
            isShootDown = true;
            isShootUp = true;
            isHit = true;
            isIdle = true;
            isDeath = true;
            isAppear = false;
            isSkill = true;

            // IDChapSelect counts from 1: chapter 1 gives case 0 and playerDie1, chapter 4 gives
            // playerDie4, and chapter 5 or any other value plays no death sound.
            switch((GameManager.gameInfo.IDChapSelect - 1))
            {
                case 0: 
                    {
                        SoundController.instance.PlayRandomSfx(SoundController.instance.playerDie1);
                        break;
                    }
                case 1:
                    {
                        SoundController.instance.PlayRandomSfx(SoundController.instance.playerDie2);
                        break;
                    }
                case 2:
                    {
                        SoundController.instance.PlayRandomSfx(SoundController.instance.playerDie3);
                        break;
                    }
                case 3:
                    {
                        SoundController.instance.PlayRandomSfx(SoundController.instance.playerDie4);
                        break;
                    }
                case 4:
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Starts the one-shot intro clip and sets every flag but the aiming ones; a second appear is
    /// ignored until some handler that clears isAppear runs, such as OnPlayerIdle or OnPlayerDead.
    /// </summary>
    private void OnPlayerAppear()
    {
        if(isAppear == false)
        {
            currentAmin.state.SetAnimation(0, "appear", false);
            currentAmin.state.TimeScale = TimeSlowMotion;
            isAiming01 = false;
            isAiming02 = false;
            isShoot = true;
            isShootDown = true;
            isShootUp = true;
            isHit = true;
            isIdle = true;
            isDeath = true;
            isAppear = true;
            isSkill = true;
            
            SoundController.instance.PlayRandomSfx(SoundController.instance.playerAppear);
        }
    }

/// <summary>
/// First-spawn path: waits GameController's configured delay, then starts spawning and creates a
/// new wave.
/// </summary>
IEnumerator DelayStartCreateMonster()
{
    yield return new WaitForSeconds (GameController.instance.TimeDelayStartCreateMonster);
    
    GameController.instance.StartCreateMonster();
    GameController.instance.CreateMonsterWareNew();
    
}
 /// <summary>
 /// Revival path: after a 0.1 second wait, resumes spawning through CreateMonsterAgain.
 /// </summary>
 IEnumerator DelayStartCreateAgain()
{
    yield return new WaitForSeconds (0.1f);
    
    GameController.instance.CreateMonsterAgain();
    
}
    //------------- event animate khi chạy xong hàm
    void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        // Markers are matched by name in three separate checks; any other keyframe event is
        // ignored.
        if (e.Data.Name == "end_death")
        {
            // The reborn-by-video offer is switched off as soon as it is shown, so the next death
            // takes the else branch unless the stored flag is enabled again.
            if (StStorageLocal.GetEnableWatchVideoToReborn())
            {
                
                UIPlayController.instance.ShowPanelVideoReborn();
                StStorageLocal.SetEnableWatchVideoToReborn(false);
            }
            else
            {
                // While the current tutorial level is incomplete, death goes to the boss
                // controller as PlayerDie instead of the lose screen.
                if(GameManager.instance.currentTut.isCompleteLevel == false)
                {
                    BossController.instance.currentActionBoss = BossAction.PlayerDie;
                }
                else
                {
                    UIPlayController.instance.ShowLose();
                }
                
            }
        }
        if (e.Data.Name == "end_appear")
        {
            // Clears every flag except isAppear, so the idle event posted next is accepted while
            // another appear stays blocked.
            isAiming01 = false;
            isAiming02 = false;
            isShoot = false;
            isShootDown = false;
            isShootUp = false;
            isHit = false;
            isIdle = false;
            isDeath = false;
            isAppear = true;
            isSkill = false;
            currentAmin.state.TimeScale = TimeSlowMotion;
            this.PostEvent(EventIDPlayer.OnPlayerIdle);
            infoPlayer.StatusPlayer = StatusPlayer.EnableAttack;
            // Spawning starts only once the tutorial level is complete. After a revival it resumes
            // through DelayStartCreateAgain, except on a boss stage whose boss is already enabled;
            // without a revival the first wave starts through DelayStartCreateMonster.
            if(GameManager.instance.currentTut.isCompleteLevel)
            {
                if(GameController.instance.isRevice)
                {
                    if(GameController.instance.IsHaveBoss == true)
                    {
                        if(BossManager.instance.isEnibleBoss == false)
                        {
                            StartCoroutine(DelayStartCreateAgain());
                        }
                    }
                    else
                    {
                        StartCoroutine(DelayStartCreateAgain());
                    }
                }
                else
                {
                    StartCoroutine(DelayStartCreateMonster());
                }
                
            }
            
        }
        if (e.Data.Name == "end_skill")
        {
            // Leaves isSkill set and clears the rest, so the idle posted next is accepted before
            // attacking is restored.
            isAiming01 = false;
            isAiming02 = false;
            isShoot = false;
            isShootDown = false;
            isShootUp = false;
            isHit = false;
            isIdle = false;
            isDeath = false;
            isAppear = false;
            isSkill = true;
            infoPlayer.StatusPlayer = StatusPlayer.EnableAttack;
            this.PostEvent(EventIDPlayer.OnPlayerIdle);
            CameraFollow.SetPotisionTagetBoss();
            // Every living monster's TimeSlowMotion goes back to 1; each entry must carry a
            // MonterController or the assignment throws.
            for (int i = 0; i < PlayerController.instance.LstMonsterLiving.Count; i++)
            {
                PlayerController.instance.LstMonsterLiving[i].GetComponent<MonterController>().TimeSlowMotion = 1;
            }
        }
    }

    /// <summary>
    /// Refreshes the magic display only, with no clip or flag change.
    /// </summary>
    private void OnAddEnergyforPlayer()
    {
        UIPlayController.instance.ShowValueMagicChange();
    }

    private void OnrecoverHP()
    {
        UIPlayController.instance.ShowValueHealChange();
    }

    #endregion
}
