// The tutorial's jobs, each played through the start's lines from a fresh save, then the
// branches they rest on. Waits poll frame by frame ("wait 0.02" is one frame), noting each new step
// of GameManager.instance.currentTut, so one-frame steps are seen too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{

    static LevelTutorial Step { get { return GameManager.instance.currentTut.currentLevelTutorial; } }
    static PlayerController Hero { get { return PlayerController.instance; } }
    static Tutorial Saved { get { return StStorageLocal.GetCompleteTutorial(); } }
    static bool On(string name) { return EngineHost.Objects.Any(g => g.name == name && g.activeInHierarchy); }

    readonly List<LevelTutorial> seen = new List<LevelTutorial>();

    void Note()
    {
        if (seen.Count == 0 || seen[seen.Count - 1] != Step) seen.Add(Step);
    }

    /// <summary>Runs frame by frame, `each` before every frame, until done holds; fails after `frames`.</summary>
    void Until(Func<bool> done, int frames, Action<int> each = null)
    {
        for (int i = 0; !done(); i++)
        {
            Assert.True(i < frames, "timed out at step " + Step);
            if (each != null) each(i);
            Play("wait 0.02");
            Note();
        }
    }

    /// <summary>The player's thumb: holds the stick from the beam's origin toward the nearest living
    /// monster, else toward `target` when given, else lets go.</summary>
    static void Aim(GameObject target = null)
    {
        Vector3 from = Hero.Laser.transform.position;
        var m = Hero.LstMonsterLiving.Where(g => g.activeInHierarchy).OrderBy(g => (g.transform.position - from).sqrMagnitude).FirstOrDefault();
        Vector3? to = m != null ? m.transform.position + new Vector3(0f, 0.6f, 0f) : target != null ? target.transform.position : (Vector3?)null;
        if (to == null) Play("release");
        else HoldToward(to.Value);
    }

    /// <summary>Plays the level as the lessons ask: the stick on the monsters (let go when none is
    /// left), the ultimate tapped while the lesson waits for it (Durring) when `ulty`.</summary>
    void Fight(Func<bool> stop, bool ulty = true, int frames = 120 * 60)
    {
        Until(stop, frames, i =>
        {
            if (i % 6 == 0) Aim();
            if (ulty && Step == LevelTutorial.Durring) { Play("tap BtnUlty"); Note(); }
        });
    }

    /// <summary>A fresh save: the level waits for the first touch, which the stick gives.</summary>
    void FirstTouch()
    {
        Start();
        Until(() => Time.timeScale == 0f, 5 * 60);
        Play("hold right", "wait 0.1", "release");
        Note();
    }

    static readonly LevelTutorial[] LevelSteps =
    {
        LevelTutorial.None, LevelTutorial.Joystic, LevelTutorial.TimeUseJoystic, LevelTutorial.AppearOne, LevelTutorial.MonsterDie,
        LevelTutorial.Joystic, LevelTutorial.AppearOne, LevelTutorial.MonsterDie, LevelTutorial.AppearMonsters,
        LevelTutorial.AppearApter, LevelTutorial.AppearApterThen, LevelTutorial.MonstersExplance, LevelTutorial.UseUltymate,
        LevelTutorial.Durring, LevelTutorial.PressedUlty, LevelTutorial.PlaySomeSecond, LevelTutorial.BossAppear, LevelTutorial.BossTalking,
    };

    // ---------- 1. the level ----------

    // Time stands still on the hint until the first touch; then a monster, a second after letting go,
    // a flock, the ultimate, three waves and boss 1, nothing saved on the way.
    [Fact]
    public void Level_WaitsForTheFirstTouchThenLeadsStepByStepToTheBossTalk()
    {
        Start();
        Until(() => Step == LevelTutorial.Joystic, 2 * 60);
        Play("wait 1.5");
        Assert.Equal(0f, Time.timeScale);
        float t = Time.time;
        string screen = Play("wait 5", "show");
        Assert.Equal(t, Time.time);
        Assert.Contains("HintHoldText: Hold the stick", screen);
        Assert.Empty(Hero.LstMonsterLiving);
        Play("hold right", "wait 0.05");
        Assert.Equal(LevelTutorial.TimeUseJoystic, Step);
        Assert.Equal(1f, Time.timeScale);
        Play("release");
        Fight(() => Step == LevelTutorial.BossTalking);
        Assert.Equal(LevelSteps, seen);
        Assert.IsType<Boss1Controller>(BossController.instance);
        Assert.Equal("[3]GamePlay", EngineHost.ActiveScene);
        Assert.Equal(LevelTutorial.None, Saved.currentLevelTutorial);
        Assert.False(Saved.isCompleteLevel);
    }

    // ---------- 2. the death ----------

    // Turn 0: time stops on the boss's head until a touch; the head (600) is shot down in the charge.
    // Turn 1: a head of 4000 charges a beam as strong as the hero's health, which kills him; then the
    // "must upgrade" panel, whose button saves PlayerDie and opens the menu pointing at the heroes.
    [Fact]
    public void Death_BossTurnsKillTheHeroThenThePanelOpensTheMenuAtPlayerDie()
    {
        FirstTouch();
        Fight(() => Step == LevelTutorial.BossTalking);
        var boss = (Boss1Controller)BossController.instance;
        Until(() => Time.timeScale == 0f, 30 * 60, i => { if (i % 6 == 0) Aim(); });
        Assert.True(boss.TextTagetBoss.activeSelf);
        Assert.Equal(600f, boss.currentLaser.MaxHealHead);
        var heads = new List<float>();
        Until(() => Hero.currentCharacter.StatusPlayer == StatusPlayer.Death, 40 * 60, i =>
        {
            if (i % 6 == 0) Aim(boss.BoxHit);
            if (boss.currentLaser != null && !heads.Contains(boss.currentLaser.MaxHealHead)) heads.Add(boss.currentLaser.MaxHealHead);
            if (boss.currentLaser != null && boss.currentLaser.MaxHealHead == 600f) Assert.NotEqual(BossAction.PlayerDie, boss.currentActionBoss);
        });
        Assert.Equal(new[] { 600f, 4000f }, heads);
        Assert.True(boss.curentBoss.HealthPoint > 0);
        Assert.True(Hero.currentCharacter.HealthPoint <= 0);
        Assert.Equal(BossAction.PlayerDie, boss.currentActionBoss);
        Play("release", "wait 1.8");
        Assert.False(On("PanelDieInTutorial"));
        Play("wait 0.4");
        Assert.Contains("PanelDieInTutorialTitle: Your hero is too weak", Play("show"));
        Assert.Equal(0f, Time.timeScale);
        Play("tap BtnConfirm", "wait 1");
        Assert.Equal("[2]MainMenu", EngineHost.ActiveScene);
        Assert.Equal(LevelTutorial.PlayerDie, Step);
        Assert.Equal(LevelTutorial.PlayerDie, Saved.currentLevelTutorial);
        Assert.False(Saved.isCompleteLevel);
        Assert.True(On("HeroPointer"));
    }

    // ---------- 3. the menu ----------

    // Pointed at the heroes, then at Upgrade; the upgrade moves on to clickBack, then ClickCampain with
    // Back and the campaign pointed at; the campaign opens the maps and saves the tutorial complete,
    // so the next start goes from the loading screen to the menu.
    [Fact]
    public void Menu_HeroUpgradeBackCampaignCompleteTheTutorial()
    {
        // The level left at the boss talk, the die panel's button pressed (job 2 plays it out).
        Start();
        Play("wait 0.1");
        GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.BossTalking;
        Play("tap UIPlayController._btnConfirm", "wait 1");
        Assert.Equal("[2]MainMenu", EngineHost.ActiveScene);
        Assert.True(On("HeroPointer"));
        Play("tap BtnHero", "wait 1");
        Assert.False(On("HeroPointer"));
        Assert.True(On("UpgradePointer"));
        Assert.Equal(LevelTutorial.PlayerDie, Step);
        Play("tap BtnUpgrade");
        Assert.Equal(LevelTutorial.clickBack, Step);
        Assert.Equal(2, GameManager.gameInfo.ListChapHad[0].Level);
        Assert.False(On("UpgradePointer"));
        Play("wait 1.1");
        Assert.Equal(LevelTutorial.ClickCampain, Step);
        Assert.True(On("BackPointer"));
        Play("tap BtnBack", "wait 1");
        Assert.True(On("MainContent"));
        Assert.True(On("CampainPointer"));
        Assert.False(Saved.isCompleteLevel);
        Play("tap BtnCampain", "wait 1");
        Assert.True(On("ListMapContent"));
        Assert.False(On("CampainPointer"));
        Assert.Equal(LevelTutorial.End, Saved.currentLevelTutorial);
        Assert.True(Saved.isCompleteLevel);
        Restart();
        Play("wait 0.1");
        Assert.Equal("[1]Loading", EngineHost.ActiveScene);
        Play("wait 4");
        Assert.Equal("[2]MainMenu", EngineHost.ActiveScene);
        Assert.False(On("HeroPointer"));
    }

    // ---------- 4. the branches ----------

    // The stick is off while the hint comes in, so a hold from before it does not count as the first
    // touch: time waits for a new one.
    [Fact]
    public void AHoldFromBeforeTheHintIsDroppedAndTimeWaitsForANewTouch()
    {
        Start();
        Play("wait 0.5", "hold left", "wait 3");
        Assert.Equal(LevelTutorial.Joystic, Step);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(TypeJoystick.None, Hero.currentTouch);
        Play("hold left", "wait 0.05");
        Assert.Equal(LevelTutorial.TimeUseJoystic, Step);
        Assert.Equal(1f, Time.timeScale);
    }

    // A head left whole: turn 0's beam hits for its damage and the lesson ends at the panel all the
    // same, the hero alive.
    [Fact]
    public void AHeadLeftWholeStillEndsTheLessonAtThePanel()
    {
        FirstTouch();
        Fight(() => Step == LevelTutorial.BossTalking);
        var boss = (Boss1Controller)BossController.instance;
        Play("release");
        Until(() => Time.timeScale == 0f, 30 * 60);
        Until(() => boss.currentActionBoss == BossAction.PlayerDie, 20 * 60, i => Play("hold down"));
        Assert.Equal(600f, boss.currentLaser.MaxHealHead);
        Assert.Equal(Hero.currentCharacter.MaxHealthPoint - boss.currentLaser.DameLaser, Hero.currentCharacter.HealthPoint);
        Play("release", "wait 2.2");
        Assert.True(On("PanelDieInTutorial"));
        Assert.Equal(StatusPlayer.EnableAttack, Hero.currentCharacter.StatusPlayer);
    }

    // The ultimate counts only while the lesson asks for it: pressed earlier it moves nothing, and a
    // flock cleared without it comes again; the press moves Durring on to PressedUlty, then the waves.
    [Fact]
    public void OnlyTheUltimatePressedInDurringMovesTheLessonOn()
    {
        FirstTouch();
        Fight(() => Step == LevelTutorial.MonstersExplance, false);
        float mana = Hero.currentCharacter.MagicPoint;
        Play("tap BtnUlty");
        Assert.True(Hero.currentCharacter.MagicPoint < mana);
        Assert.Equal(LevelTutorial.MonstersExplance, Step);
        Fight(() => Step == LevelTutorial.Durring, false);
        seen.Clear();
        Fight(() => Step == LevelTutorial.Durring && seen.Contains(LevelTutorial.AppearMonsters), false);
        Assert.Equal(new[] { LevelTutorial.Durring, LevelTutorial.AppearMonsters, LevelTutorial.MonstersExplance, LevelTutorial.UseUltymate, LevelTutorial.Durring }, seen);
        Until(() => Hero.currentCharacter.MagicPoint >= Hero.currentCharacter.ManaUsed && Hero.LstMonsterLiving.Count > 0, 20 * 60);
        Play("tap BtnUlty");
        Assert.Equal(LevelTutorial.PressedUlty, Step);
        Assert.True(TutorialController.instance.IsTapUlty);
        Play("wait 0.1");
        Assert.Equal(LevelTutorial.BossAppear, Step);
    }
}
