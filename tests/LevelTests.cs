// The level's jobs, each played through the start's lines on a save made for it, then the
// rules they rest on. Waits poll frame by frame, so exact amounts are read at the frame they change.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{

    static PlayerController Hero { get { return PlayerController.instance; } }
    static Character Stats { get { return Hero.currentCharacter; } }
    static UIPlayController UI { get { return UIPlayController.instance; } }
    static GameController Game { get { return GameController.instance; } }
    /// <summary>
    /// Read from PlayerPrefs, not GameManager.gameInfo, so an assert proves the game wrote the
    /// value.
    /// </summary>
    static GameInfo Saved { get { return JsonUtility.FromJson<GameInfo>(PlayerPrefs.GetString("Autosave")); } }
    /// <summary>
    /// activeInHierarchy, so an object under an inactive parent counts as off.
    /// </summary>
    static bool On(string name) { return EngineHost.Objects.Any(g => g.name == name && g.activeInHierarchy); }
    static MonterController[] Monsters { get { return Hero.LstMonsterLiving.Select(g => g.GetComponent<MonterController>()).ToArray(); } }
    /// <summary>
    /// Single throws unless there is exactly one task of the type, which Level's save provides.
    /// </summary>
    static int Task(TypeTask type) { return GameManager.DataDaiLyTask.ListTaskActive.Single(t => t.TypeTask == type).CurrentValue; }

    /// <summary>Makes a save whose tutorial is done, map `map` (from 0) chosen and one daily task of each
    /// type, lets edit change GameInfo, then starts and presses the menu's Play. Returns as the hero
    /// appears, before the first wave.</summary>
    void Level(int map, Action<GameInfo> edit = null)
    {
        Start();
        Play("wait 0.1");
        // Without the finished tutorial, start would go to the tutorial level instead of the menu.
        StStorageLocal.SetCompleteTutorial(new Tutorial { currentLevelTutorial = LevelTutorial.End, isCompleteLevel = true });
        StStorageLocal.SetValueIDMap(map);
        // A target of 99 keeps every task unfinished, so a count reads as a plain number.
        GameManager.DataDaiLyTask.ListTaskActive = Enum.GetValues(typeof(TypeTask)).Cast<TypeTask>()
            .Select(t => new TaskActive { ID = (int)t + 1, TypeTask = t, TargetValuer = 99 }).ToList();
        StStorageLocal.SetDataDailyTask(GameManager.DataDaiLyTask);
        // edit sees the loaded GameInfo and runs before SaveData, so its changes are in what the
        // restart reads.
        if (edit != null) edit(GameManager.gameInfo);
        GameManager.SaveData();
        Restart();
        // 5 s covers the loading bar, which opens the menu at about 3.8 s.
        Play("wait 5", "tap MainMenuController._btnPlay", "wait 1.5");
        Assert.Equal("[3]GamePlay", EngineHost.ActiveScene);
    }

    /// <summary>Runs frame by frame until done holds; fails after `seconds` of frames.</summary>
    static void Until(Func<bool> done, float seconds = 60f)
    {
        for (int frame = 0; !done(); frame++)
        {
            // seconds × 60 polls of about a frame each: the default 60 s allows 3600.
            Assert.True(frame < seconds * 60, "timed out");
            Play("wait 0.0167");
        }
    }

    /// <summary>Holds the stick from the beam's origin at the monster's body, as a player aims.</summary>
    static void AimAt(MonterController m)
    {
        HoldToward(m.transform.position + new Vector3(0f, 0.6f, 0f));
    }

    /// <summary>Aims at the nearest monster still standing, again every quarter second (after
    /// meanwhile), until the last wave is out and none is left.</summary>
    static void FightToTheEnd(Action meanwhile = null)
    {
        // Loop off means no wave is still to come, and only then does an empty list mean the map
        // is cleared.
        for (int i = 0; !(!Game.Loop && Monsters.Length == 0); i++)
        {
            if (meanwhile != null) meanwhile();
            // 480 rounds of 0.25 s make the 2 minutes.
            Assert.True(i < 480, "the map was not cleared in 2 minutes");
            Vector3 from = Hero.Laser.transform.position;
            // Monsters at 0 can stay up (see the combo test), and skipping them keeps the beam on
            // one that still takes damage.
            MonterController target = Monsters.Where(m => m.currentM != null && m.currentM.HealthPoint > 0)
                .OrderBy(m => (m.transform.position - from).sqrMagnitude).FirstOrDefault();
            if (target != null) AimAt(target);
            Play("wait 0.25");
        }
    }

    /// <summary>Map 7 holds every monster id; no waves come (Loop off before they start), one monster of
    /// that id is brought in from a spawn box as GameController does, and the hero's health does not regrow.</summary>
    MonterController Alone(int id, int box, int stop)
    {
        Level(7);
        // Set before any wave starts, so the only monster is the one brought in below.
        Game.Loop = false;
        Until(() => Game.ListDataMonsterInmap != null && Game.ListDataMonsterInmap.Count > 0 && Stats.StatusPlayer == StatusPlayer.EnableAttack);
        // No regrowth, so the first loss of health is exactly one hit.
        Stats.HealthingPercent = 0;
        Game.instaneMonsterForLv1(box, stop, id);
        MonterController m = Monsters.Single();
        // Waits past Begin, since the map-wide skill spares a monster still appearing.
        Until(() => m.currentM != null && m.currentM.Status == StatusMonster.Run);
        return m;
    }

    // ---------- 1. level start ----------

    [Fact]
    public void LevelStartBringsTheChosenHeroAndTheMapsWavesWhichWalkUpAndHitHim()
    {
        Level(2, g => { g.ListChapHad.Add(new CharaterHave { ID = 2, Level = 1 }); g.IDChapSelect = 2; });
        Assert.Equal("Hero2(Clone)", Game.currentPlayerGO.name);
        Until(() => Hero.Laser != null);
        Assert.Equal("Laser2(Clone)", Hero.Laser.name);
        // Hero 2's health at level 1, as the hero panel shows it.
        Assert.Contains("HealthText: 480", Play("wait 0.1", "show"));
        Until(() => Monsters.Length == 1);
        Assert.Equal(9f, Game.MaxCountCreep);                                 // Map3: three waves of 3
        Assert.Equal(new[] { 1, 2, 4 }, Game.ListDataMonsterInmap.Select(d => d.ID));
        Vector3 at = Monsters[0].transform.position;                         // a ground box at an edge
        Assert.True(Mathf.Abs(at.x) > 8.5f && at.y < -0.4f);
        Until(() => Monsters.Length == 3);
        Assert.All(Monsters, m => Assert.Equal(1, m.IdMonster));              // first wave: crawlers
        // Stops regrowth, so the loss below is one crawler's AttackDame.
        Stats.HealthingPercent = 0;
        Until(() => Stats.HealthPoint < Stats.MaxHealthPoint);
        MonterController hitter = Monsters.First(m => m.currentM.Status == StatusMonster.Attack);
        Assert.Equal(Stats.MaxHealthPoint - hitter.currentM.AttackDame, Stats.HealthPoint);
        // The hitter stands 1 to 2.5 units from the hero along x, not on top of him.
        Assert.InRange(Mathf.Abs(hitter.transform.position.x - Game.currentPlayerGO.transform.position.x), 1f, 2.5f);
    }

    // ---------- 2. shooting and monster types ----------

    [Fact]
    public void HeldStickBurnsAMonsterAtTheHerosRateUntilItDiesForACoinOf97Points()
    {
        Level(2);
        Until(() => Monsters.Any(m => m.currentM != null && m.currentM.Status == StatusMonster.Run));
        MonterController first = Monsters.First(m => m.currentM != null && m.currentM.Status == StatusMonster.Run);
        AimAt(first);
        Play("wait 0.5");
        Assert.True(Hero.Laser.activeSelf && Hero.currentTouch == TypeJoystick.Touch);
        // 100 a second from 0.1 s after the touch: about 36 of its 120 in the first half second
        Assert.InRange(first.currentM.HealthPoint, 75f, 90f);
        // The rest, about 84, needs under a second at 100 a second.
        Until(() => first.currentM.Status == StatusMonster.Death, 1.5f);
        Play("release", "wait 3");                              // the coin flies to the counter
        Assert.Equal(97, UI.ValuePoint);
        Assert.Contains("PointsText: 97", Play("show"));
        Assert.Equal(1, Task(TypeTask.KillMonster));
    }

    [Fact]
    public void FastMonsterJumpsAcrossOutOfTheBeamWhenHurt()
    {
        MonterController m = Alone(3, 4, 3);
        AimAt(m);
        Until(() => m.transform.position.x < 0, 3f);
        Assert.Equal(StatusMonster.Out, m.currentM.Status);
        // With its collider off, the beam cannot touch it while it is out.
        Assert.False(m.GetComponent<PolygonCollider2D>().enabled);
        Assert.True(m.currentM.HealthPoint > 0);
    }

    [Fact]
    public void MotherKilledLastSplitsIntoTwoCrawlersOfHerLevelWhoMustFallBeforeTheWin()
    {
        MonterController mother = Alone(4, 4, 3);
        Game.IsTurnLate = true;                                  // as if hers were the last wave
        AimAt(mother);
        // Gives 10 s for the beam to kill her and for the two to appear in her place.
        Until(() => Monsters.Length == 2 && !Monsters.Contains(mother), 10f);
        Assert.All(Monsters, c => Assert.True(c.IdMonster == 1 && c.LevelMonster == mother.LevelMonster));
        Assert.True(Hero.joystick.enabled);                      // no win started while she died
        FightToTheEnd();
        Until(() => On("PanelWin"), 4f);
    }

    [Fact]
    public void KamikazeFliesIntoTheHeadAndExplodesForItsDamageWithoutCoin()
    {
        MonterController m = Alone(5, 1, 0);
        Until(() => Stats.HealthPoint < Stats.MaxHealthPoint, 10f);
        Assert.Equal(StatusMonster.EXP, m.currentM.Status);
        Assert.Equal(Stats.MaxHealthPoint - m.currentM.AttackDame, Stats.HealthPoint);
        Assert.Empty(Monsters);
        Play("wait 2");
        // By now any coin would have reached the counter, and there is none.
        Assert.Equal(0, UI.ValuePoint);
    }

    [Fact]
    public void ShooterFiresBulletsThatHurtOnTouchingTheHead()
    {
        MonterController m = Alone(6, 1, 0);
        Until(() => EngineHost.Find<BuletController>() != null, 5f);
        BuletController bullet = EngineHost.Find<BuletController>();
        Until(() => Stats.HealthPoint < Stats.MaxHealthPoint, 10f);
        Assert.Equal(Stats.MaxHealthPoint - m.currentM.AttackDame, Stats.HealthPoint);
        Assert.True(bullet.Explo.activeSelf && !bullet.GO.activeSelf);
    }

    [Fact]
    public void MonstersBroughtToZeroTogetherPayTheCombo194EachWhenTheStickTakesThem()
    {
        Level(2);
        // All three must be past Begin, since the map-wide skill spares monsters still appearing.
        Until(() => Monsters.Length == 3 && Monsters.All(m => m.currentM != null && m.currentM.Status != StatusMonster.Begin));
        Play("tap BtnUltyAllMap", "wait 2.5");                  // no touch: at 0 they stay up
        Assert.All(Monsters, m => Assert.True(m.currentM.HealthPoint <= 0));
        Assert.Equal(3, UI.currentShowCombo);
        Play("hold up", "wait 0.1", "release", "wait 2");
        // 194 each, twice the 97 that a single kill pays.
        Assert.Equal(3 * 194, UI.ValuePoint);
    }

    // ---------- 3. skills ----------

    [Fact]
    public void UltimatesSpendEnergyFireTheBeamAndHitEveryMonsterAndCountTheSkillTask()
    {
        Level(2);
        Until(() => Monsters.Any(m => m.currentM != null && m.currentM.Status == StatusMonster.Run));
        MonterController first = Monsters.First(m => m.currentM != null && m.currentM.Status == StatusMonster.Run);
        AimAt(first);
        Play("wait 0.05", "release", "tap BtnUlty");            // aim, let go, then the skill
        Assert.Equal(new[] { 50f, 1f }, new[] { Stats.MagicPoint, Task(TypeTask.UseSkill) });
        Assert.True(Hero.isRunUlty);
        Play("wait 0.6");                                         // 250 a second, no stick held
        // 0.6 s at 250 a second is 150, more than a crawler's 120, yet it stays up, stunned.
        Assert.True(Hero.Laser.activeSelf && first.currentM.HealthPoint <= 0 && first.currentM.Status == StatusMonster.Stun);
        Play("wait 1.5");
        Assert.False(Hero.isRunUlty || Hero.Laser.activeSelf);
        Play("wait 8");
        // 10.1 s of waits at 5 a second regrows more than the 50 that is missing.
        Assert.Equal(Stats.MaxMagicPoint, Stats.MagicPoint);    // 5 a second
        var standing = Monsters.Where(m => m.currentM != null).ToDictionary(m => m, m => m.currentM.HealthPoint);
        Play("tap BtnUltyAllMap");
        Assert.Equal(new[] { 0f, 2f }, new[] { Stats.MagicPoint, Task(TypeTask.UseSkill) });
        // Monsters already at 0 or below keep their value, and the rest lose DameOfSkillAll.
        Assert.All(standing, p => Assert.Equal(p.Value > 0 ? p.Value - Stats.DameOfSkillAll : p.Value, p.Key.currentM.HealthPoint, 0));
        Assert.All(standing.Keys, m => Assert.Equal(StatusMonster.Stun, m.currentM.Status));
    }

    [Fact]
    public void UltimateOnAllSparesAMonsterStillAppearingWhichThenFallsForTheWin()
    {
        // Level 16 is the top hero level, which keeps the fight to the end short.
        Level(2, g => g.ListChapHad[0].Level = 16);
        Until(() => Monsters.Length == 1 && Monsters[0].currentM != null && Stats.StatusPlayer == StatusPlayer.EnableAttack);
        MonterController appearing = Monsters[0];
        Assert.Equal(StatusMonster.Begin, appearing.currentM.Status);
        float health = appearing.currentM.HealthPoint;
        Play("tap BtnUltyAllMap");
        Assert.Equal(1, Task(TypeTask.UseSkill));
        // The task counted the use, yet the appearing monster was left untouched.
        Assert.Equal(health, appearing.currentM.HealthPoint);
        Assert.Equal(StatusMonster.Begin, appearing.currentM.Status);
        FightToTheEnd();
        Until(() => On("PanelWin"), 4f);
    }

    [Fact]
    public void UltimateIsRefusedDuringItsCoolDownAndWithoutEnergy()
    {
        Level(2);
        Until(() => Stats.StatusPlayer == StatusPlayer.EnableAttack);
        Play("tap BtnUlty", "wait 2.5");                        // skill over, 5 s cool-down not
        Assert.True(Stats.MagicPoint >= Stats.ManaUsed);
        float energy = Stats.MagicPoint;
        Play("tap BtnUlty");
        // Refused, so energy and the task count are unchanged.
        Assert.Equal(new[] { energy, 1f }, new[] { Stats.MagicPoint, Task(TypeTask.UseSkill) });
        // 2.5 + 2.6 = 5.1 s since the first use, past the 5 s cool-down.
        Play("wait 2.6", "tap BtnUlty");
        Assert.Equal(2, Task(TypeTask.UseSkill));
        Play("wait 2.5");
        // Too little energy for the map-wide skill, so its refusal below comes from energy, not
        // cool-down.
        Assert.True(Stats.MagicPoint < Stats.ManaUsedAll);
        energy = Stats.MagicPoint;
        Play("tap BtnUltyAllMap");
        Assert.Equal(new[] { energy, 2f }, new[] { Stats.MagicPoint, Task(TypeTask.UseSkill) });
    }

    // ---------- 4. items ----------

    [Fact]
    public void ItemsHealGiveEnergyAndShieldOncePerLevelEachTakingOneFromTheSave()
    {
        Level(2, g => { g.CountHealth = 2; g.CountMana = 2; g.CountShield = 2; });
        Until(() => Stats.StatusPlayer == StatusPlayer.EnableAttack);
        // Set low so the gains are not capped by the maximums.
        Stats.HealthPoint = 100;
        Stats.MagicPoint = 0;
        Play("tap ItemHealth", "tap ItemEnergy", "tap ItemShield");
        Assert.Equal(new[] { 200f, 50f }, new[] { Stats.HealthPoint, Stats.MagicPoint });   // +20% of 500, +50% of 100
        Hero.TakeDamageforPlayer(50);
        Assert.Equal(200f, Stats.HealthPoint);                   // shielded
        Play("wait 1");                                          // a second's regrowth as the data says
        Assert.Equal(new[] { 200 + Stats.MaxHealthPoint * Stats.HealthingPercent / 100, 50 + Stats.ManaRegenOnSeconds }, new[] { Stats.HealthPoint, Stats.MagicPoint });
        // Second presses, by button and by key, are refused, because each item works once per
        // level.
        Play("tap ItemHealth", "tap ItemEnergy", "tap ItemShield", "key Alpha1", "wait 0.1");
        Assert.Equal(new[] { 1, 1, 1 }, new[] { Task(TypeTask.UseHealth), Task(TypeTask.UseEnergy), Task(TypeTask.UseShield) });
        Assert.False(On("Available"));
        Play("wait 10.1");                                        // the shield lasts TimeNotSubjectDame
        float health = Stats.HealthPoint;
        Hero.TakeDamageforPlayer(50);
        // Once the shield is over, the whole 50 lands.
        Assert.Equal(health - 50, Stats.HealthPoint);
        // Leaving saves the counts, each 2 less the one used.
        Play("tap BtnPause", "tap BtnLobby");
        Assert.Equal(new[] { 1, 1, 1 }, new[] { Saved.CountHealth, Saved.CountMana, Saved.CountShield });
    }

    // ---------- 5. win ----------

    // Quests of Map3: complete 100, health >= 70% 250, points >= 400 150 coins.
    [Theory]
    [InlineData(false, false, 2150 + 400 + 500, 3)]   // first clear: InComeFirst and every quest's coins
    [InlineData(false, true, 2150 + 400 + 250, 2)]    // ended at half health: no star for it, though health grows back
    [InlineData(true, false, 2150 + 100, 3)]          // replay with every star: InComeLater only
    public void ClearingTheLastWavePassesTheMapOpensTheNextAndPaysTheWin(bool replay, bool hurt, float gold, int stars)
    {
        Level(2, g =>
        {
            g.ListChapHad[0].Level = 16;
            if (!replay) return;
            // A replay: already passed with its first income paid, 3 stars, and the next map open.
            g.ListMap.ListAllMap[2].IsPast = g.ListMap.ListAllMap[2].IsInComeFirst = true;
            g.ListMap.ListAllMap[2].Star = 3;
            g.ListMap.ListAllMap[3].IsDuringPlay = true;
            // All three quests are saved as done, so none pays again.
            StStorageLocal.SetString("StarMap2", JsonUtility.ToJson(new StarLevel { LevelComplete = true, HealthPlayer = true, PointBattal = true }));
        });
        // Holds health at half every quarter second, below the 70% quest.
        FightToTheEnd(() => { if (hurt) Stats.HealthPoint = Stats.MaxHealthPoint / 2; });
        Play("release");
        Until(() => On("PanelWin"), 4f);
        // Read as the panel opens, before regrowth during the wait changes it.
        int health = (int)(Stats.HealthPoint / Stats.MaxHealthPoint * 100);
        Play("wait 10");
        SelectMap map = Saved.ListMap.ListAllMap[2];
        Assert.True(map.IsPast && !map.IsDuringPlay && Saved.ListMap.ListAllMap[3].IsDuringPlay);
        Assert.Equal(stars, map.Star);
        StarLevel star = JsonUtility.FromJson<StarLevel>(PlayerPrefs.GetString("StarMap2"));
        Assert.True(star.LevelComplete && star.HealthPlayer == !hurt && star.PointBattal);
        Assert.Equal(gold, Saved.Gold);
        string screen = Play("show");
        // WinGoldText is this level's pay: the saved gold less the starting 2150.
        Assert.Contains("WinHealthText: " + health + "%\nWinLevelText: 3\nWinPointsText: " + UI.ValuePoint + "\nWinGoldText: " + (gold - 2150), screen);
        Assert.Equal(stars, EngineHost.Objects.Count(g => g.name == "Lit" && g.activeInHierarchy));   // stars lit
        // The bonus is the number after "+", up to the first space.
        int bonus = int.Parse(screen.Split("X2GoldBonusText: +")[1].Split(' ')[0]);
        Play("tap BtnX2Gold", "wait 1.5");
        Assert.Equal(gold + bonus, Saved.Gold);
        Assert.False(On("BtnX2Gold"));
    }

    // The map won (from 0) with no waves left, and the map that Next then plays: after the last, itself.
    [Theory]
    [InlineData(2, 3)]
    [InlineData(30, 30)]
    public void WinOpensTheNextMapWhenThereIsOneAndNextPlaysIt(int map, int next)
    {
        Level(map);
        // Loop off with IsTurnLate on lets the level count as won with no monsters.
        Game.Loop = false;
        Game.IsTurnLate = true;
        Until(() => On("PanelWin"), 4f);
        Play("wait 3");
        Assert.Contains("WinLevelText: " + (map + 1) + "\n", Play("show"));
        Assert.True(Saved.ListMap.ListAllMap[map].IsPast);
        // The last map opens nothing new, so it is not marked in play twice.
        Assert.Equal(next != map, Saved.ListMap.ListAllMap[next].IsDuringPlay);
        Play("tap BtnNext", "wait 1.5");
        // Next loads a fresh level, which needs the same setting again.
        Game.Loop = false;
        Game.IsTurnLate = true;
        Until(() => On("PanelWin"), 4f);
        Play("wait 3");
        Assert.Contains("WinLevelText: " + (next + 1) + "\n", Play("show"));
    }

    // ---------- 6. lose and revive ----------

    [Fact]
    public void DeathOffersReviveOnceByVideoThenTheNextDeathShowsTheLosePanel()
    {
        Level(2);
        // Nothing is aimed, so the waves kill the hero and the revive offer appears.
        Until(() => On("PanelVideoToReBorn"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("ReviveGoldPrice: 2000", Play("show"));
        Play("tap BtnReviveVideo", "wait 0.1");
        Assert.True(Time.timeScale == 1 && !On("PanelVideoToReBorn") && Stats.HealthPoint == Stats.MaxHealthPoint);
        // A revive puts every monster at -10.
        Assert.All(Monsters, m => Assert.Equal(-10f, m.currentM.HealthPoint));
        // isRevice records that the one revive is used.
        Until(() => Stats.StatusPlayer == StatusPlayer.EnableAttack && Game.isRevice);
        Until(() => Monsters.Any(m => m.currentM != null && m.currentM.HealthPoint > 0));   // the waves go on
        Until(() => Stats.StatusPlayer == StatusPlayer.Death);
        Until(() => On("PanelLose"), 3f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("LoseHealthText: 0%", Play("show"));
        // The starting 2150: losing pays nothing.
        Assert.Equal(2150f, Saved.Gold);
    }

    // The waves that come again after a revive stop at the next death as the first ones did: a death
    // just after a wave's first monster brings none of the wave's others before the lose panel.
    [Fact]
    public void TheNextDeathAfterAReviveStopsTheWavesThatCameAgain()
    {
        Level(2);
        Until(() => On("PanelVideoToReBorn"));
        Play("tap BtnReviveVideo");
        Stats.HealthingPercent = 0;
        // FindAll(true) counts inactive ones too, so every monster made since shows in the count.
        int made = EngineHost.FindAll<MonterController>(true).Count;
        Until(() => EngineHost.FindAll<MonterController>(true).Count > made && Stats.StatusPlayer == StatusPlayer.EnableAttack, 10f);
        made = EngineHost.FindAll<MonterController>(true).Count;
        Hero.TakeDamageforPlayer(Stats.HealthPoint);
        Until(() => On("PanelLose"), 4f);
        // No monster was made between the death and the panel.
        Assert.Equal(made, EngineHost.FindAll<MonterController>(true).Count);
    }

    [Fact]
    public void LosePanelCountsUpTheMapAndThePointsWhileTimeIsStopped()
    {
        Level(2);
        Until(() => Monsters.Any(m => m.currentM != null && m.currentM.Status == StatusMonster.Run));
        MonterController first = Monsters.First(m => m.currentM != null && m.currentM.Status == StatusMonster.Run);
        AimAt(first);
        Until(() => first.currentM.Status == StatusMonster.Death, 3f);
        // ShowLose is called with no death, and the 3 s lets its counters run up.
        Play("release", "wait 3", "tap UIPlayController.ShowLose", "wait 3");
        Assert.True(UI.ValuePoint > 0 && Time.timeScale == 0);
        Assert.Contains("LoseLevelText: 3\nLosePointsText: " + UI.ValuePoint + "\n", Play("show"));
    }

    [Theory]
    [InlineData(2000f, false)]
    [InlineData(2001f, true)]
    public void RevivalForGoldNeedsMoreThan2000(float gold, bool revived)
    {
        Level(2, g => g.Gold = gold);
        Until(() => On("PanelVideoToReBorn"));
        Play("tap BtnReviveGold", "wait 0.1");
        Assert.Equal(!revived, On("PanelVideoToReBorn"));
        Assert.Equal(revived, Stats.HealthPoint == Stats.MaxHealthPoint);
        // 2001 less the 2000 price leaves 1, while 2000 is refused and kept.
        Assert.Equal(revived ? 1f : 2000f, Saved.Gold);
    }

    [Fact]
    public void ReviveOfferRunsOutAfterSixRealSecondsIntoTheLosePanel()
    {
        Level(2);
        Until(() => On("PanelVideoToReBorn"));
        // Time is stopped, so the offer counts real time, and at 5.5 s it still shows.
        Play("wait 5.5");
        Assert.True(On("PanelVideoToReBorn"));
        Until(() => On("PanelLose"), 3f);
        Assert.False(On("PanelVideoToReBorn"));
    }

    // ---------- 7. pause and leave ----------

    [Fact]
    public void PauseStopsTimeAndResumeRestartsIt()
    {
        Level(2);
        Play("wait 3", "tap BtnPause");
        float time = Time.time;
        Play("wait 2");
        Assert.True(On("PanelPause") && Time.timeScale == 0 && Time.time == time);
        Play("tap BtnResume", "wait 1");
        Assert.True(!On("PanelPause") && Time.timeScale == 1 && Time.time > time + 0.9f);
    }

    // How the panel is reached, the exit pressed, the scene and menu panel it leads to.
    [Theory]
    [InlineData("tap BtnPause", "BtnReplay", "[3]GamePlay", null)]
    [InlineData("tap BtnPause", "BtnLobby", "[2]MainMenu", "MainContent")]
    [InlineData("tap UIPlayController.ShowLose", "BtnMapList", "[2]MainMenu", "ListMapContent")]
    [InlineData("tap UIPlayController.ShowLose", "BtnUpgradeHero", "[2]MainMenu", "CharacterContent")]
    [InlineData("tap UIPlayController.ShowWin 0", "BtnNext", "[3]GamePlay", null)]
    public void ExitsLoadTheirSceneAndPanelSavingThatThePassedMapPaidItsFirstIncome(string open, string exit, string scene, string panel)
    {
        Level(2, g =>
        {
            // Passed, but its first income not yet flagged, so each exit must save that flag.
            g.ListMap.ListAllMap[2].IsPast = true;
            StStorageLocal.SetString("StarMap2", JsonUtility.ToJson(new StarLevel { LevelComplete = true }));
        });
        Play(open, "wait 3.5", "tap " + exit, "wait 5");
        Assert.Equal(scene, EngineHost.ActiveScene);
        if (panel != null) Assert.True(On(panel));
        Assert.True(Saved.ListMap.ListAllMap[2].IsInComeFirst);
        // Every exit restores the time that the panel stopped.
        Assert.Equal(1f, Time.timeScale);
    }
}
