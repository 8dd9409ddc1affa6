// The bosses' jobs: the three bosses and their creeps, each played through the start's lines on a boss
// map (tutorial done, hero 1 at level 16, his health regen off so every drop is a hit), then the
// rules they rest on. Random is seeded per test; the stick is aimed at a target with `hold X Y`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{

    static PlayerController Hero { get { return PlayerController.instance; } }
    static float HeroHp { get { return Hero.currentCharacter.HealthPoint; } }
    static UIPlayController Ui { get { return UIPlayController.instance; } }

    /// <summary>Starts map `map` (9, 19, 29: bosses 1, 2, 3) from the menu, as a player with the
    /// tutorial done, hero 1 at level 16 and a KillBoss daily task at 0.</summary>
    void OpenBossMap(int map)
    {
        UnityEngine.Random.InitState(map);
        Start();
        Play("wait 0.1");
        StStorageLocal.SetCompleteTutorial(new Tutorial { currentLevelTutorial = LevelTutorial.End, isCompleteLevel = true });
        StStorageLocal.SetValueIDMap(map);
        GameManager.gameInfo.ListChapHad[0].Level = 16;
        GameManager.SaveData();
        var task = GameManager.DataDaiLyTask.ListTaskActive[0];
        task.TypeTask = TypeTask.KillBoss;
        task.CurrentValue = 0;
        StStorageLocal.SetDataDailyTask(GameManager.DataDaiLyTask);
        Restart();
        Play("wait 5", "tap MainMenuController._btnPlay", "wait 2");
        Assert.Equal("[3]GamePlay", EngineHost.ActiveScene);
        Hero.currentCharacter.HealthingPercent = 0;
    }

    /// <summary>Shoots the map's waves until the boss is called, then waits for its entrance to end.</summary>
    static T MeetBoss<T>() where T : BossController
    {
        Until(() => BossController.instance != null, Enemy, 90);
        Until(() => Ui.PanelBoss.activeSelf, null, 20);
        return (T)BossController.instance;
    }

    /// <summary>Holds the stick from the beam's origin toward the target's box (raised by dy), or
    /// lets it go when there is none.</summary>
    static void AimAt(GameObject target, float dy = 0)
    {
        if (target == null) { Play("release"); return; }
        var box = target.GetComponent<Collider2D>();
        HoldToward((box != null ? box.bounds.center : target.transform.position) + new Vector3(0, dy));
    }

    /// <summary>Plays in steps, aiming at what target gives each step, until done holds; fails
    /// after max seconds of frames (game time stops while the game is frozen).</summary>
    static void Until(Func<bool> done, Func<GameObject> target = null, float max = 60, float step = 0.25f)
    {
        float end = Time.realtimeSinceStartup + max;
        while (!done())
        {
            Assert.True(Time.realtimeSinceStartup < end, "timed out at t=" + Time.time + ", hero health " + HeroHp);
            var t = target == null ? null : target();
            // Boss 3's middle turret sits behind the lower one from the hero: aim at its top.
            AimAt(t, t != null && t.name == "HitBoxTurret2" ? 0.45f : 0);
            Play("wait " + step.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>The living wave monster or creep nearest the hero, or null.</summary>
    static GameObject Enemy()
    {
        var all = EngineHost.FindAll<MonterController>().Where(m => m.currentM != null && m.currentM.HealthPoint > 0).Select(m => m.gameObject)
            .Concat(Creeps().Where(c => c.currentM.HealthPoint > 0).Select(c => c.gameObject));
        return all.OrderBy(g => Vector3.Distance(g.transform.position, Hero.transform.position)).FirstOrDefault();
    }

    static IEnumerable<CreepController> Creeps()
    {
        return EngineHost.FindAll<CreepController>().Where(c => c.currentM.Status != StatusMonster.Attack);
    }

    /// <summary>A creep that has reached its check box (out of the line of Boss 1's head), or null.</summary>
    static GameObject LandedCreep()
    {
        return Creeps().FirstOrDefault(c => c.GetComponent<Rigidbody2D>().velocity == Vector2.zero)?.gameObject;
    }

    /// <summary>The boss died into a won level: win panel, KillBoss task counted and saved, the map
    /// passed and the next one opened in the save.</summary>
    void AssertWon(int map, Func<GameObject> target)
    {
        var boss = BossController.instance.curentBoss;
        boss.HealthPoint = Mathf.Min(boss.HealthPoint, 100);
        Until(() => Ui.PanelWin.activeInHierarchy, target, 20);
        Assert.Contains("VICTORY", Play("show"));
        Assert.Equal(1, StStorageLocal.GetDataDailyTask().ListTaskActive[0].CurrentValue);
        var saved = JsonUtility.FromJson<GameInfo>(PlayerPrefs.GetString("Autosave"));
        Assert.True(saved.ListMap.ListAllMap[map].IsPast);
        Assert.True(saved.ListMap.ListAllMap[map + 1].IsDuringPlay);
    }

    /// <summary>Every drop of the hero's health while done is awaited (regen is off, so each is a hit).</summary>
    static List<float> Hits(Func<List<float>, bool> done, Func<GameObject> target, float max, float step = 1 / 60f)
    {
        var hits = new List<float>();
        float hp = HeroHp;
        Until(() => { if (HeroHp < hp) hits.Add((float)Math.Round(hp - HeroHp)); hp = HeroHp; return done(hits); }, target, max, step);
        return hits;
    }

    // ---------- 1. Boss 1 ----------

    [Fact]
    public void Boss1_AfterTheWavesWarnsWalksInFollowsTheBeamOnItsBarAndDiesForTheWin()
    {
        OpenBossMap(9);
        Until(() => BossController.instance != null, Enemy, 90);
        var b = (Boss1Controller)BossController.instance;
        Play("wait 0.1");
        Assert.True(Ui.PanelBossWarning.activeSelf);
        Assert.False(b.BossGO.activeSelf);
        Until(() => b.BossGO.activeSelf, null, 5);
        Assert.True(BossController.shakeTimer > 0);
        Until(() => Ui.PanelBoss.activeSelf, null, 20);
        Assert.False(Ui.PanelBossWarning.activeSelf);
        Assert.InRange(b.BossGO.transform.position.x, -0.3f, 0.3f);
        // The camera goes to its target raised toward the boss; the target itself stays put.
        Play("wait 0.5");
        Assert.Equal(new Vector3(0, 1), CameraFollow.Target.transform.position);
        float aimY = 1 + CameraFollow.TargetBoss.transform.position.y;
        Assert.InRange(CameraFollow.instance.transform.position.y, aimY - 0.3f, aimY + 0.3f);
        Until(() => b.curentBoss.HealthPoint < 2500, () => Enemy() ?? b.BoxHit, 30);
        Assert.Equal(b.curentBoss.HealthPoint / b.curentBoss.MaxHealthPoint, Ui.slideBoss.fillAmount, 3);
        Until(() => b.curentBoss.HealthPoint <= 0, () => Enemy() ?? b.BoxHit, 60);
        AssertWon(9, null);
    }

    // The health band picks the laser (head health 150 / 200 / 250); a head emptied during the charge
    // stuns the boss and no beam comes, otherwise the beam hits the hero for its damage.
    [Theory]
    [InlineData(0.9f, true, 150f)]
    [InlineData(0.45f, false, 200f)]
    [InlineData(0.2f, true, 250f)]
    public void Boss1_HealthBandPicksTheLaserWhichAHeadStunCancels(float health, bool shootHead, float head)
    {
        OpenBossMap(9);
        var b = MeetBoss<Boss1Controller>();
        b.curentBoss.HealthPoint = health * b.curentBoss.MaxHealthPoint;
        // A laser comes on one turn in five; the seed moves on each minute so that no one stream
        // of draws, taken in step with the turns, keeps it away.
        float reseed = Time.time + 60;
        Until(() => { if (Time.time > reseed) UnityEngine.Random.InitState((int)(reseed += 60)); return b.isBossTuLaser; }, LandedCreep, 300);
        Assert.Equal(head, b.currentLaser.MaxHealHead);
        float dame = b.currentLaser.DameLaser;
        if (shootHead)
        {
            Until(() => b.currentLaser.HealHead <= 0, () => b.BoxHit, 3);
            Play("wait 0.1");
            Assert.True(b.bossStun.activeSelf);
        }
        var hits = Hits(h => !b.isBossTuLaser && b.currentLaser == null, null, 8);
        Assert.Equal(!shootHead, hits.Contains(dame));
    }

    // ---------- 2. Boss 2 ----------

    // Above 60% health turn after turn every head charges, each stunned through its own hit box: the
    // laser head shot in every charge never fires its beam, the melee head shot in its first charge
    // does not strike but strikes for its damage in the next, the creep head sends creeps that
    // explode on the hero.
    [Fact]
    public void Boss2_EachHeadChargesInTurnIsStunnedThroughItsOwnBoxOrActsThenDiesForTheWin()
    {
        OpenBossMap(19);
        var b = MeetBoss<Boss2Controller>();
        float meleeDame = b.AttackLv1[0].GetComponent<Boss2AttackController>().current.Dame;
        int melee = 0;
        bool charging = false, meleeStunned = false, laserStunned = false, create = false;
        Hits(h =>
        {
            if (b.isAttaclAction && !charging && ++melee == 2) Assert.DoesNotContain(meleeDame, h);
            charging = b.isAttaclAction;
            meleeStunned |= melee == 1 && b.currentAttack.HealHead <= 0;
            laserStunned |= b.isLaserAction && b.currentLaser.HealHead <= 0;
            create |= b.isCreateAction;
            bool exploded = b.LissCrepp.Any(g => g.GetComponent<CreepController>().currentM.Status == StatusMonster.Attack);
            return laserStunned && !b.isRunlazer && meleeStunned && h.Contains(meleeDame) && create && exploded;
        }, () => b.isLaserAction && b.currentLaser.HealHead > 0 ? b.BoxHitLaser
            : melee == 1 && b.isAttaclAction && b.currentAttack.HealHead > 0 ? b.BoxHitAttack : null, 150);
        Assert.True(b.curentBoss.HealthPoint / b.curentBoss.MaxHealthPoint > 0.6f);
        Assert.Equal(1, b.TranEFLaser.transform.childCount); // its charge effect only: no beam was ever made
        AssertWon(19, () => b.BoxHitCreate);
    }

    // ---------- 3. Boss 3 ----------

    // Below 30% the body and all three turrets charge together; each is stunned through its own hit
    // box, and with all four stunned the boss teleports to the other side with one creep wave (the
    // next wave waits for its next turn), then dies for the win.
    [Fact]
    public void Boss3_AllFourPartsChargeAndStunnedTeleportOnceWithAWaveThenDieForTheWin()
    {
        OpenBossMap(29);
        var b = MeetBoss<Boss3Controller>();
        // Held in the last tier while its creep waves are shot, until a laser turn begins.
        Until(() => { b.curentBoss.HealthPoint = 0.25f * b.curentBoss.MaxHealthPoint; return b.isLaserAction; }, Enemy, 120, 1 / 60f);
        float turnDue = Time.time - 0.55f + 5f; // the turn began with "begin_attack" (0.55 s); the next is 5 s on
        Assert.True(b.isLaserVoi1Action && b.isLaserVoi2Action && b.isLaserVoi3Action);
        bool side = b.isRight;
        int creeps = b.LissCrepp.Count;
        Func<GameObject> head = () =>
            b.currentLaser.HealHead > 0 ? b.BoxHitBody : b.currentLaserVoi1.HealHead > 0 ? b.BoxHitVoi1
            : b.currentLaserVoi2.HealHead > 0 ? b.BoxHitVoi2 : b.BoxHitVoi3;
        Until(() => b.isRunCreate, head, 3, 0.05f);
        Assert.True(b.currentLaser.HealHead <= 0 && b.currentLaserVoi1.HealHead <= 0 && b.currentLaserVoi2.HealHead <= 0 && b.currentLaserVoi3.HealHead <= 0);
        Until(() => !b.isRunCreate, Enemy, 3, 1 / 60f);
        Assert.NotEqual(side, b.isRight);
        Assert.True(Time.time < turnDue - 0.2f, "the wave ended too late to see the gap");
        Until(() => Time.time >= turnDue - 0.1f, () => { Assert.False(b.isRunCreate); return Enemy(); }, 5, 1 / 60f);
        Assert.Equal(b.CreateCreepLv3[0].GetComponent<Boss3CreateController>().current.CountCreep, b.LissCrepp.Count - creeps);
        AssertWon(29, () => Enemy() ?? b.BoxHitBody);
    }

    // The health tier decides how many parts fire together: body and one turret above 60%, body and
    // two between 30% and 60%.
    [Theory]
    [InlineData(0.9f, 1)]
    [InlineData(0.45f, 2)]
    public void Boss3_HealthTierDecidesHowManyTurretsChargeWithTheBody(float health, int turrets)
    {
        OpenBossMap(29);
        var b = MeetBoss<Boss3Controller>();
        Until(() => { b.curentBoss.HealthPoint = health * b.curentBoss.MaxHealthPoint; return b.isLaserAction; }, Enemy, 120, 0.1f);
        Assert.Equal(turrets, new[] { b.isLaserVoi1Action, b.isLaserVoi2Action, b.isLaserVoi3Action }.Count(x => x));
    }

    // Shot dead while a turret charges, the boss fires none of its parts afterwards.
    [Fact]
    public void Boss3_DyingWhileATurretChargesFiresNoBeam()
    {
        OpenBossMap(29);
        var b = MeetBoss<Boss3Controller>();
        Until(() => b.isLaserVoi1Action || b.isLaserVoi2Action || b.isLaserVoi3Action, Enemy, 120, 0.1f);
        b.curentBoss.HealthPoint = 1;
        Until(() => b.curentBoss.HealthPoint <= 0, () => b.BoxHitBody, 2, 1 / 60f);
        var beams = new[] { b.TranEFLasserVoi1, b.TranEFLasserVoi2, b.TranEFLasserVoi3 }.Select(t => t.transform.GetChild(0).gameObject);
        float end = Time.time + 4;
        Until(() => { Assert.DoesNotContain(beams, g => g.activeSelf); return Time.time > end; }, null, 10, 1 / 60f);
    }

    // ---------- 4. Creeps ----------

    // A creep of Boss 1's wave flies to a point of its check box, waits, homes in on the hero's head
    // and explodes there for its damage; under the held beam it dies instead (through ICreep).
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Creep_FliesToItsBoxWaitsAndExplodesOnTheHeroOrDiesUnderTheBeam(bool shoot)
    {
        OpenBossMap(9);
        var b = MeetBoss<Boss1Controller>();
        Until(() => b.LissCrepp.Count > 0, null, 90);
        var c = b.LissCrepp[0].GetComponent<CreepController>();
        var box = c.LocationCheck.GetComponent<BoxCollider2D>().bounds;
        if (shoot)
        {
            Until(() => !c.gameObject.activeSelf, () => c.gameObject, 10);
            Assert.True(c.currentM.HealthPoint <= 0);
            Assert.NotEqual(StatusMonster.Attack, c.currentM.Status);
            return;
        }
        var body = c.GetComponent<Rigidbody2D>();
        Until(() => body.velocity != Vector2.zero, null, 2, 1 / 60f);
        Until(() => body.velocity == Vector2.zero, null, 10, 1 / 60f);
        Assert.InRange(c.transform.position.x, box.min.x - 0.5f, box.max.x + 0.5f);
        Assert.InRange(c.transform.position.y, box.min.y - 0.5f, box.max.y + 0.5f);
        Vector3 stop = c.transform.position;
        Play("wait 1.4");
        Assert.Equal(stop, c.transform.position);
        // Creeps that explode in the same frame (it happens) each hit the hero for their damage.
        int before = 0, now = 0;
        var hits = Hits(h =>
        {
            before = now;
            now = b.LissCrepp.Count(g => g.GetComponent<CreepController>().currentM.Status == StatusMonster.Attack);
            return c.currentM.Status == StatusMonster.Attack;
        }, null, 10);
        Assert.Equal(c.currentM.AttackDame * (now - before), hits.Last());
        Assert.True(Vector3.Distance(c.transform.position, c.PotisionLast) < 0.1f);
        Play("wait 0.6");
        Assert.False(c.gameObject.activeSelf);
    }
}
