// Prefabs of the level scene "[3]GamePlay": heroes, lasers, monsters, bullets, coins, bosses and creeps.
// They stand in for the game's prefab assets: the objects, components, colliders, layers and inspector
// values the level's scripts read. Art is left out (blank placeholders fill what is not set).
using System.Collections.Generic;
using CnControls;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Prefabs
{
    // Physics layer of everything the hero's beam can hit (monsters, boss hit boxes, creeps);
    // the lasers' mask is this layer alone, so spawn boxes, bullets and the hero's head are never hit.
    public const int LayerEnemy = 8;
    public static int EnemyMask { get { return 1 << LayerEnemy; } }

    // ---------- small builders ----------

    public static GameObject Child(Transform parent, string name, float x = 0f, float y = 0f, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0f);
        if (!active) go.SetActive(false);
        return go;
    }

    public static BoxCollider2D Box(GameObject go, float w, float h)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        return box;
    }

    public static PolygonCollider2D Polygon(GameObject go, float w, float h, float oy = 0f)
    {
        var poly = go.AddComponent<PolygonCollider2D>();
        poly.points = new Vector2[]
        {
            new Vector2(-w / 2, oy - h / 2), new Vector2(w / 2, oy - h / 2),
            new Vector2(w / 2, oy + h / 2), new Vector2(-w / 2, oy + h / 2),
        };
        return poly;
    }

    public static SkeletonAnimation Skeleton(Transform parent, string dataName, string childName = "Skeleton")
    {
        var go = Child(parent, childName);
        go.AddComponent<MeshRenderer>();
        var sk = go.AddComponent<SkeletonAnimation>();
        sk.skeletonDataAsset = SkeletonDataAsset.Load(dataName);
        return sk;
    }

    // A health/charge bar as the scripts read it: a Renderer whose material takes "_Fill", and a
    // first child with MonterHealthTaget (the hit pulse).
    public static GameObject FillBar(Transform parent, string name, float x, float y, bool active = true)
    {
        var bar = Child(parent, name, x, y, active);
        bar.AddComponent<MeshRenderer>();
        var pulse = Child(bar.transform, "HitPulse", 0, 0, false);
        var mh = pulse.AddComponent<MonterHealthTaget>();
        mh.MinScale = 1f; mh.MaxScale = 1.2f; mh.timeDown = 0.1f; mh.timeComplete = 0.1f;
        return bar;
    }

    public static Text Label(Transform parent, string name, string text, bool active = true)
    {
        var go = Child(parent, name, 0, 0, active);
        var t = go.AddComponent<Text>();
        t.text = text;
        return t;
    }

    // ---------- heroes and lasers ----------

    // One hero per hero id (1..5): the hero's Spine skeleton is child 0 (PlayerEvent reads it there);
    // "Head" carries the trigger box tagged "Head" that monster bullets hit, and is what monsters,
    // creeps and bullets aim at.
    public static GameObject Hero(int id, SimpleJoystick stick)
    {
        var root = EngineHost.Prefab("Hero" + id);
        Skeleton(root.transform, "Hero");
        var head = Child(root.transform, "Head", 0f, 1.1f);
        head.tag = "Head";
        var headBox = Box(head, 0.6f, 0.6f);
        headBox.isTrigger = true;

        var pc = root.AddComponent<PlayerController>();
        pc.joystick = stick;
        pc.HeadTranform = head.transform;
        pc.EFRecoverHeal = Child(root.transform, "EFRecoverHeal", 0, 0.5f, false);
        pc.EFRecoverMana = Child(root.transform, "EFRecoverMana", 0, 0.5f, false);
        pc.EFShield = Child(root.transform, "EFShield", 0, 0.5f, false);
        pc.EFHit = Child(root.transform, "EFHit", 0, 0.5f, false);
        root.AddComponent<PlayerEvent>();
        return root;
    }

    // One laser per hero id: LaserController on the beam, which turns with the aim (transform.right),
    // casting its hit box along the beam against the enemy layer.
    public static GameObject Laser(int id)
    {
        var root = EngineHost.Prefab("Laser" + id);
        var lc = root.AddComponent<LaserController>();
        var core = Child(root.transform, "LaserCore");
        lc.laserLineRender = core.AddComponent<LineRenderer>();
        lc.laserLineRender.positionCount = 2;
        lc.laserTexOffsetSpeed = 2f;
        lc.BoxHit = new Rect(0f, 0f, 0.2f, 0.4f);
        lc.mask = EnemyMask;
        lc.sortLayer = "Player";
        lc.sortOrder = 5;
        lc.PaticalHit = Child(root.transform, "PaticalHit");
        lc.ListPaticalBlock = new List<GameObject> { Child(root.transform, "PaticalBlock") };
        if (id % 2 == 0)
        {
            // The even heroes' beams carry the crackling arc line.
            var arc = Child(root.transform, "ArcLaser");
            lc.ArcLaser = arc.AddComponent<LineRenderer>();
            lc.laserArcMaxYDown = -0.3f;
            lc.laserArcMaxYUp = 0.3f;
        }
        return root;
    }

    // ---------- monsters ----------

    // Monster ids 1..6 (Monster/Monster{id} data, TypeEnemy): 1 crawler (walks), 2 wasp (flies),
    // 3 jumper (fast, walks), 4 brood mother (walks, splits into crawlers), 5 bomber (kamikaze,
    // flies), 6 spitter (shooter, flies, fires bullets at the hero's head).
    public static readonly TypeMonster[] MonsterTypes =
    {
        TypeMonster.Normal, TypeMonster.Normal, TypeMonster.Fast, TypeMonster.Mother, TypeMonster.Kamikaze, TypeMonster.Sooting,
    };
    public const int MonsterCount = 6;
    public static readonly int[] FlyIds = { 2, 5, 6 };
    public static readonly int[] RunIds = { 1, 3, 4 };

    public static GameObject Monster(int id)
    {
        var root = EngineHost.Prefab("Monster" + id);
        root.layer = LayerEnemy;
        root.tag = "Monster";
        var mc = root.AddComponent<MonterController>();
        mc.Typemonster = MonsterTypes[id - 1];
        mc.currentAmin = Skeleton(root.transform, "Monster_" + mc.Typemonster);
        mc.tagetGolddrop = Child(root.transform, "GoldDropPoint", 0f, 0.6f);
        mc.FillHeath = FillBar(root.transform, "HealthBar", 0f, 1.4f);
        mc.effectStun = Child(root.transform, "EFStun", 0f, 1.2f, false);
        mc.effectDie = new List<GameObject> { Child(root.transform, "EFDie1", 0, 0.5f, false), Child(root.transform, "EFDie2", 0, 0.5f, false) };
        mc.hightLight = Child(root.transform, "HightLight", 0, 0.5f, false);
        mc.tagetTutorial = Child(root.transform, "TagetTutorial", 0, 0.5f, false);
        mc.Textaget = Label(root.transform, "TextKillThatMonster", "Kill that monster!", false).gameObject;
        mc.LocationCheck = Box(Child(root.transform, "LocationCheck"), 1f, 1f);
        mc.LocationCheck.enabled = false;

        // The beam's target: the hit box (its collider starts off and the monster turns it on at
        // "end_begin"). Bigger for the mother.
        float w = id == 4 ? 1.4f : 1.0f, h = id == 4 ? 1.6f : 1.2f;
        var hit = root.AddComponent<MonterHitColider>();
        hit.currenttMC = mc;
        Polygon(root, w, h, h / 2);
        return root;
    }

    // The shooter's bullet: a homing body (Rigidbody2D) whose trigger box hurts on touching the
    // hero's "Head".
    public static GameObject Bullet()
    {
        var root = EngineHost.Prefab("BuletShotingMonster");
        root.AddComponent<Rigidbody2D>().gravityScale = 0f; // steered by its velocity alone
        var box = Box(root, 0.3f, 0.3f);
        box.isTrigger = true;
        var b = root.AddComponent<BuletController>();
        b.GO = Child(root.transform, "Bullet");
        b.Explo = Child(root.transform, "Explosion", 0, 0, false);
        return root;
    }

    // A dropped coin: it falls, flies to the gold counter, shows child 1 and adds the points.
    public static GameObject GoldDrop()
    {
        var root = EngineHost.Prefab("GoldDrop");
        root.AddComponent<TrailRenderer>();
        Child(root.transform, "Coin");
        Child(root.transform, "CoinFlash", 0, 0, false);
        root.AddComponent<GoldropController>();
        return root;
    }

    // ---------- backgrounds ----------

    // One background per page of ten maps (Earth, Mars, Saturn, Jupiter), with parallax layers.
    public static GameObject Background(int page)
    {
        string[] names = { "Earth", "Mars", "Saturn", "Jupiter" };
        var root = EngineHost.Prefab("BG" + names[page]);
        var sky = Child(root.transform, "Sky");
        var far = Child(root.transform, "FarLayer");
        var bf = far.AddComponent<BackgroundController>();
        bf.paralaxSpeed = 0.3f; bf.hightBg = 0.3f;
        var near = Child(root.transform, "NearLayer");
        var bn = near.AddComponent<BackgroundController>();
        bn.paralaxSpeed = 0.1f; bn.hightBg = 0.1f;
        Child(root.transform, "Ground", 0f, -1.6f);
        return root;
    }

    // ---------- creeps (boss minions) ----------

    // A creep flies (Rigidbody2D) to a point in its check box, waits, homes on the hero's head and
    // explodes there; its hit box on the enemy layer takes the beam through ICreep.
    public static GameObject Creep(string name, string skeleton, float hp, float dame)
    {
        var root = EngineHost.Prefab(name);
        root.layer = LayerEnemy;
        root.AddComponent<Rigidbody2D>().gravityScale = 0f; // flies: steered by its velocity alone
        var cc = root.AddComponent<CreepController>();
        cc.currentM = new Monster
        {
            ID = 100, Name = name, Level = 1, HealthPoint = hp, MaxHealthPoint = hp, AttackDame = dame,
            AttackSpeed = 1f, MoveSpeed = 3f, TimeSkipHealing = 3f, PercentHealing = 5f,
        };
        cc.SpeedMoveToCheck = 5f;
        cc.SpeedMoveToPlayer = 3f;
        cc.TimeCheck = 1.5f;
        cc.CurrentAnimation = Skeleton(root.transform, skeleton);
        var body = Child(root.transform, "Trail");
        body.AddComponent<TrailRenderer>();
        cc.currentCreep = body;
        cc.EFMonster = Child(root.transform, "EFMonster");
        cc.FillHeath = FillBar(root.transform, "HealthBar", 0f, 0.8f, false);
        cc.effectStun = Child(root.transform, "EFStun", 0, 0.5f, false);
        cc.effectDie = new List<GameObject> { Child(root.transform, "EFDie", 0, 0, false) };
        var hit = root.AddComponent<CreepHitColider>();
        hit.currentt = cc;
        Polygon(root, 0.8f, 0.8f);
        return root;
    }
}

// Stands in for an animation clip with an event at its end, where the scene's Animator would call a
// script function (Unity's AnimationEvent): when the object is switched on the clip starts, and after
// Length seconds (game time, or real time for a clip that plays while the game is frozen) the
// function is sent to Receiver.
public class ClipEndEvent : MonoBehaviour
{
    public float Length = 1f;
    public bool UnscaledTime;
    public GameObject Receiver;
    public string Function;
    float started;
    bool done;

    float Now { get { return UnscaledTime ? Time.realtimeSinceStartup : Time.time; } }

    void OnEnable() { started = Now; done = false; }

    void Update()
    {
        if (!done && Now - started >= Length)
        {
            done = true;
            Receiver.SendMessage(Function);
        }
    }
}

// The three bosses (BossManager brings in boss index = map number / 10 - 1) and their creeps.
public static class BossPrefabs
{
    // A boss laser: four stages as children (0 charge, 1 focus, 2 big beam, 3 fade), all hidden.
    static GameObject BossLaser(string name)
    {
        var root = EngineHost.Prefab(name);
        Prefabs.Child(root.transform, "Charge", 0, 0, false);
        Prefabs.Child(root.transform, "Focus", 0, 0, false);
        var beam = Prefabs.Child(root.transform, "BigBeam", 0, 0, false);
        var lb = beam.AddComponent<LaserBossController>();
        lb.laserLineRender = beam.AddComponent<LineRenderer>();
        lb.laserLineRender.positionCount = 2;
        lb.laserTexOffsetSpeed = 2f;
        lb.mask = 0; // drawn only: the boss's beam hurts the hero through the boss's own code
        lb.sortLayer = "Boss";
        lb.PaticalHit = Prefabs.Child(beam.transform, "PaticalHit");
        lb.ListPaticalBlock = new List<GameObject>();
        Prefabs.Child(root.transform, "Fade", 0, 0, false);
        return root;
    }

    // A boss's hit box on the enemy layer: the beam reaches it through IBoss. Child 0 is the head's
    // charge bar (a Renderer with "_Fill" and the hit pulse as its child 0).
    static GameObject HitBox(Transform parent, string name, float x, float y, float w, float h)
    {
        var go = Prefabs.Child(parent, name, x, y);
        go.layer = Prefabs.LayerEnemy;
        Prefabs.Box(go, w, h);
        Prefabs.FillBar(go.transform, "HeadBar", 0f, h / 2 + 0.3f);
        return go;
    }

    static GameObject Holder(Transform parent, string name)
    {
        return Prefabs.Child(parent, name);
    }

    static BoxCollider2D CheckBox(Transform parent, string name, float x, float y, float w, float h)
    {
        var go = Prefabs.Child(parent, name, x, y);
        var b = Prefabs.Box(go, w, h);
        b.isTrigger = true;
        return b;
    }

    // ---------- Boss 1: one head, a charged laser (broken by shooting the head) or creep waves ----------
    public static GameObject Boss1(GameObject creep)
    {
        var root = EngineHost.Prefab("Boss1");
        var info = root.AddComponent<InfoBoss>();
        info.currentBoss = new BossRoot { ID = 1, Name = "Boss1", HealthPoint = 3000, MaxHealthPoint = 3000, TimeDelayAppear = 3f, TimeAppear = 3f, SpeedAppear = 4f };
        var b = root.AddComponent<Boss1Controller>();
        var body = Prefabs.Child(root.transform, "Boss1Body", 10f, 3.5f);
        b.BossGO = body;
        b.StartPosBoss = new Vector3(10f, 3.5f, 0f);
        b.EndPosBoss = new Vector3(0f, 3.5f, 0f);
        b.tagetCamera = Prefabs.Child(root.transform, "BossCameraTarget", 0f, 1.5f).transform;
        b.currentAmin = Prefabs.Skeleton(body.transform, "Boss1");
        b.BuletTran = Prefabs.Child(body.transform, "Muzzle", -0.6f, 0.6f).transform;
        b.BoxHit = HitBox(body.transform, "HeadHitBox", 0f, 0.8f, 2.2f, 2.2f);
        var hit = b.BoxHit.AddComponent<BossHitColider>();
        hit.currenttBoss = b;
        b.LstTranCrep = new List<Transform>
        {
            Prefabs.Child(body.transform, "CreepSpawnRight", 1.5f, 0.5f).transform,
            Prefabs.Child(body.transform, "CreepSpawnLeft", -1.5f, 0.5f).transform,
        };
        b.LstBoxLocation = new List<GameObject>
        {
            CheckBox(root.transform, "CreepCheckRight", 3f, 1.8f, 2.5f, 1.5f).gameObject,
            CheckBox(root.transform, "CreepCheckLeft", -4f, 1.8f, 2.5f, 1.5f).gameObject,
        };
        b.bossStun = Prefabs.Child(root.transform, "EFBossStun", 0, 0, false);
        b.EFBossDie = Prefabs.Child(root.transform, "EFBossDie", 0, 0, false);
        b.HightLightCentre = Prefabs.Child(root.transform, "TutHighLight", 0, 0, false);
        b.TagetHight = Prefabs.Child(root.transform, "TutTargetRing", 0, 0, false);
        var text = Prefabs.Child(root.transform, "TutTextShootHead", 0, 0, false);
        text.AddComponent<Text>().text = "Shoot its head to stop the laser!";
        text.AddComponent<EventEndTagetBoss>();
        var clip = text.AddComponent<ClipEndEvent>();
        clip.Length = 1f;
        clip.UnscaledTime = true;
        clip.Receiver = text;
        clip.Function = "EndEven";
        b.TextTagetBoss = text;

        var laser = BossLaser("Boss1Laser");
        b.LaserBoss = laser;
        // Health bands 100-60, 60-30, 30-0: a laser with a tougher head and more damage each band,
        // or a creep wave.
        // The first band's charge is long enough for the tutorial's first head (600) to fall to a
        // level-1 beam (100/s).
        b.LaserBossLv1 = new List<GameObject> { Laser1(root, "LaserLv1", laser, 80f, 150f, 7f) };
        b.LaserBossLv2 = new List<GameObject> { Laser1(root, "LaserLv2", laser, 110f, 200f) };
        b.LaserBossLv3 = new List<GameObject> { Laser1(root, "LaserLv3", laser, 140f, 250f) };
        b.CreateCreepLv1 = new List<GameObject> { Creeps1(root, "CreepLv1", creep, 4, 2) };
        b.CreateCreepLv2 = new List<GameObject> { Creeps1(root, "CreepLv2", creep, 6, 2) };
        b.CreateCreepLv3 = new List<GameObject> { Creeps1(root, "CreepLv3", creep, 6, 3) };
        return root;
    }

    static GameObject Laser1(GameObject root, string name, GameObject laser, float dame, float head, float charge = 3f)
    {
        var go = Holder(root.transform, name);
        go.AddComponent<InfoLaserBoss>().current = new LaserSkill
        {
            TimeWaitNext = 2f, DameLaser = dame, HealHead = head, MaxHealHead = head, LaserGO = laser,
            TimeTuStart = charge, TimeTuFising = 1.8f, TimeBigLaser = 1.2f, TimeLaserEnd = 1f,
        };
        return go;
    }

    static GameObject Creeps1(GameObject root, string name, GameObject creep, int count, int perSecond)
    {
        var go = Holder(root.transform, name);
        go.AddComponent<InfoCreateCrep>().current = new CreateCreep
        {
            TimeRunEF = 1f, TimeWaitNext = 3f, CountCrep = count, CountCrepOnSecond = perSecond,
            LocationCreep = LocationCreateBoss.All, Level = 1, CreepGO = creep,
        };
        return go;
    }

    // ---------- Boss 2: three dragon heads (laser, creep spawner, melee), each its own hit box ----------
    public static GameObject Boss2(GameObject creep)
    {
        var root = EngineHost.Prefab("Boss2");
        var info = root.AddComponent<InfoBoss>();
        info.currentBoss = new BossRoot { ID = 2, Name = "Boss2", HealthPoint = 5000, MaxHealthPoint = 5000, TimeDelayAppear = 3f, TimeAppear = 3f, SpeedAppear = 4f };
        var b = root.AddComponent<Boss2Controller>();
        var body = Prefabs.Child(root.transform, "Boss2Body", 0f, 12f);
        b.BossGO = body;
        b.StartPosBoss = new Vector3(0f, 12f, 0f);
        b.EndPosBoss = new Vector3(0f, 4f, 0f);
        b.tagetCamera = Prefabs.Child(root.transform, "BossCameraTarget", 0f, 1.5f).transform;
        b.Dra1 = Prefabs.Skeleton(body.transform, "Boss2_Head", "HeadLaser");
        b.Dra2 = Prefabs.Skeleton(body.transform, "Boss2_Head", "HeadCreep");
        b.Dra3 = Prefabs.Skeleton(body.transform, "Boss2_Head", "HeadAttack");
        b.Dra1.transform.localPosition = new Vector3(-2.5f, 0.3f, 0f);
        b.Dra2.transform.localPosition = new Vector3(0f, 1f, 0f);
        b.Dra3.transform.localPosition = new Vector3(2.5f, 0.3f, 0f);
        b.EFDragon = Prefabs.Skeleton(b.Dra2.transform, "Boss2_Effect", "EFDragon");

        b.BoxHitLaser = HitBox(body.transform, "HitBoxLaserHead", -2.5f, 0.3f, 1.6f, 1.6f);
        b.BoxHitLaser.AddComponent<Boss2HitLazer>().currenttBoss = b;
        b.BoxHitCreate = HitBox(body.transform, "HitBoxCreepHead", 0f, 1f, 1.6f, 1.6f);
        b.BoxHitCreate.AddComponent<Boss2HitCreate>().currenttBoss = b;
        b.BoxHitAttack = HitBox(body.transform, "HitBoxAttackHead", 2.5f, 0.3f, 1.6f, 1.6f);
        b.BoxHitAttack.AddComponent<Boss2HitAttack>().currenttBoss = b;

        b.TranEFLaser = Prefabs.Child(body.transform, "EFLaser", -2.5f, -0.3f);
        Prefabs.Child(b.TranEFLaser.transform, "EFChargeLaser", 0, 0, false);
        b.TranEFCreate = Prefabs.Child(body.transform, "EFCreate", 0f, 0.4f);
        Prefabs.Child(b.TranEFCreate.transform, "EFChargeCreate", 0, 0, false);
        Prefabs.Child(b.TranEFCreate.transform, "EFSummon", 0, 0, false);
        b.TranEFAttack = Prefabs.Child(body.transform, "EFAttack", 2.5f, -0.3f);
        Prefabs.Child(b.TranEFAttack.transform, "EFChargeAttack", 0, 0, false);
        b.LstTranCrep = new List<Transform> { Prefabs.Child(body.transform, "CreepSpawn", 0f, 0.5f).transform };
        b.LstBoxLocation = new List<GameObject> { CheckBox(root.transform, "CreepCheck", 1f, 1.8f, 5f, 1.5f).gameObject };
        b.bossStun = Prefabs.Child(root.transform, "EFBossStun", 0, 0, false);
        b.EFBossDie = Prefabs.Child(root.transform, "EFBossDie", 0, 0, false);

        var laser = EngineHost.Prefab("Boss2Laser");
        Prefabs.Child(laser.transform, "Beam");
        b.LaserBoss = laser;
        float[] dame = { 80f, 110f, 140f };
        var lasers = new List<GameObject>[3];
        var creeps = new List<GameObject>[3];
        var attacks = new List<GameObject>[3];
        for (int lv = 0; lv < 3; lv++)
        {
            var l = Holder(root.transform, "LaserLv" + (lv + 1));
            l.AddComponent<Boss2LaserController>().current = new Boss2LaserSkill
            {
                TimeWaitNext = 2f, DameLaser = dame[lv], HealHead = 150f + 50f * lv, MaxHealHead = 150f + 50f * lv, LaserGO = laser,
                TimeTuStart = 3f, TimeTuFising = 1.8f, TimeBigLaser = 1.2f, TimeLaserEnd = 1f,
            };
            lasers[lv] = new List<GameObject> { l };
            var c = Holder(root.transform, "CreepLv" + (lv + 1));
            c.AddComponent<Boss2CreateController>().current = new Boss2CreateSkill
            {
                TimeWaitNext = 2f, HealHead = 150f + 50f * lv, MaxHealHead = 150f + 50f * lv, Creep = creep, CountCreep = 8 + 4 * lv, TimeTuStart = 3f,
            };
            creeps[lv] = new List<GameObject> { c };
            var a = Holder(root.transform, "AttackLv" + (lv + 1));
            a.AddComponent<Boss2AttackController>().current = new Boss2AttackSkill
            {
                TimeWaitNext = 2f, Dame = dame[lv] * 0.8f, HealHead = 150f + 50f * lv, MaxHealHead = 150f + 50f * lv, EFAttack = b.TranEFAttack, TimeTuStart = 3f,
            };
            attacks[lv] = new List<GameObject> { a };
        }
        b.LaserBossLv1 = lasers[0]; b.LaserBossLv2 = lasers[1]; b.LaserBossLv3 = lasers[2];
        b.CreateCreepLv1 = creeps[0]; b.CreateCreepLv2 = creeps[1]; b.CreateCreepLv3 = creeps[2];
        b.AttackLv1 = attacks[0]; b.AttackLv2 = attacks[1]; b.AttackLv3 = attacks[2];
        return root;
    }

    // ---------- Boss 3: a body and three turrets (BossGO children 0..3), each charging its own laser ----------
    public static GameObject Boss3(GameObject creep)
    {
        var root = EngineHost.Prefab("Boss3");
        var info = root.AddComponent<InfoBoss>();
        info.currentBoss = new BossRoot { ID = 3, Name = "Boss3", HealthPoint = 8000, MaxHealthPoint = 8000, TimeDelayAppear = 3f, TimeAppear = 2f, SpeedAppear = 4f };
        var b = root.AddComponent<Boss3Controller>();
        var bossGo = Prefabs.Child(root.transform, "Boss3", 0f, 12f);
        b.BossGO = bossGo;
        b.StartPosBoss = new Vector3(0f, 12f, 0f);
        b.EndPosBoss = new Vector3(0f, 4.5f, 0f);
        b.tagetCamera = Prefabs.Child(root.transform, "BossCameraTarget", 0f, 1.5f).transform;

        // Turrets hide behind the right edge and slide out to fire (x mirrored on the left side).
        b.isRight = true;
        b.positionVoi1Start = new Vector3(8.5f, 6f, 0f); b.positionVoi1End = new Vector3(4.5f, 5.5f, 0f);
        b.positionVoi2Start = new Vector3(8.5f, 3.5f, 0f); b.positionVoi2End = new Vector3(5f, 3.5f, 0f);
        b.positionVoi3Start = new Vector3(8.5f, 1f, 0f); b.positionVoi3End = new Vector3(4.5f, 1.5f, 0f);

        var body = Prefabs.Child(bossGo.transform, "Body");
        b.BodyBoss = Prefabs.Skeleton(body.transform, "Boss3_Body");
        b.BoxHitBody = HitBox(body.transform, "HitBoxBody", 0f, 0.5f, 2.5f, 2.5f);
        b.TranEFLaser = Prefabs.Child(body.transform, "EFLaserBody", -0.5f, 0f);
        var turrets = new GameObject[3];
        var hits = new GameObject[3];
        var efs = new GameObject[3];
        var skels = new SkeletonAnimation[3];
        for (int i = 0; i < 3; i++)
        {
            turrets[i] = Prefabs.Child(bossGo.transform, "Turret" + (i + 1));
            skels[i] = Prefabs.Skeleton(turrets[i].transform, "Boss3_Turret");
            hits[i] = HitBox(turrets[i].transform, "HitBoxTurret" + (i + 1), 0f, 0f, 1.4f, 1.4f);
            efs[i] = Prefabs.Child(turrets[i].transform, "EFLaserTurret" + (i + 1), -0.5f, 0f);
        }
        b.Voi1 = skels[0]; b.Voi2 = skels[1]; b.Voi3 = skels[2];
        b.BoxHitVoi1 = hits[0]; b.BoxHitVoi2 = hits[1]; b.BoxHitVoi3 = hits[2];
        b.TranEFLasserVoi1 = efs[0]; b.TranEFLasserVoi2 = efs[1]; b.TranEFLasserVoi3 = efs[2];
        Boss3HitBoxes(b);

        b.TranCheckRight = CheckBox(root.transform, "CreepCheckRight", 3.5f, 2f, 3f, 1.5f).gameObject;
        b.TranCheckLeft = CheckBox(root.transform, "CreepCheckLeft", -4.5f, 2f, 3f, 1.5f).gameObject;
        b.bossStun = Prefabs.Child(root.transform, "EFBossStun", 0, 0, false);
        b.EFBossDie = Prefabs.Child(root.transform, "EFBossDie", 0, 0, false);
        b.LaserGO = BossLaser("Boss3LaserBody");
        b.LaserGOVoi1 = BossLaser("Boss3LaserTurret1");
        b.LaserGOVoi2 = BossLaser("Boss3LaserTurret2");
        b.LaserGOVoi3 = BossLaser("Boss3LaserTurret3");

        // Parts firing together per health band: body + 1 turret, + 2, + all 3.
        b.CountLaserLevel1 = 2; b.CountLaserLevel2 = 3; b.CountLaserLevel3 = 4;
        b.TimeNextRunTeleLv1 = 10f; b.TimeNextRunTeleLv2 = 8f; b.TimeNextRunTeleLv3 = 6f;
        float[] dame = { 80f, 110f, 140f };
        float[] head = { 150f, 200f, 250f };
        var lasers = new List<GameObject>[3];
        var v1 = new List<GameObject>[3];
        var v2 = new List<GameObject>[3];
        var v3 = new List<GameObject>[3];
        var creeps = new List<GameObject>[3];
        for (int lv = 0; lv < 3; lv++)
        {
            var l = Holder(root.transform, "LaserBodyLv" + (lv + 1));
            l.AddComponent<Boss3LaserBodyController>().current = new Boss3LaserSkill
            { TimeWaitNext = 2f, DameLaser = dame[lv], HealHead = head[lv], MaxHealHead = head[lv], TimeTuStart = 3f, TimeTuFising = 1f, TimeBigLaser = 1f, TimeLaserEnd = 1f };
            lasers[lv] = new List<GameObject> { l };
            var a = Holder(root.transform, "LaserTurret1Lv" + (lv + 1));
            a.AddComponent<Boss3LaserVoi1Controller>().current = new Boss3LaserSkillVoi1
            { TimeWaitNext = 2f, DameLaser = dame[lv] / 2, HealHead = head[lv] / 2, MaxHealHead = head[lv] / 2, TimeTuStart = 3f, TimeTuFising = 1f, TimeBigLaser = 1f, TimeLaserEnd = 1f };
            v1[lv] = new List<GameObject> { a };
            var c2 = Holder(root.transform, "LaserTurret2Lv" + (lv + 1));
            c2.AddComponent<Boss3LaserVoi2Controller>().current = new Boss3LaserSkillVoi2
            { TimeWaitNext = 2f, DameLaser = dame[lv] / 2, HealHead = head[lv] / 2, MaxHealHead = head[lv] / 2, TimeTuStart = 3f, TimeTuFising = 1f, TimeBigLaser = 1f, TimeLaserEnd = 1f };
            v2[lv] = new List<GameObject> { c2 };
            var c3 = Holder(root.transform, "LaserTurret3Lv" + (lv + 1));
            c3.AddComponent<Boss3LaserVoi3Controller>().current = new Boss3LaserSkillVoi3
            { TimeWaitNext = 2f, DameLaser = dame[lv] / 2, HealHead = head[lv] / 2, MaxHealHead = head[lv] / 2, TimeTuStart = 3f, TimeTuFising = 1f, TimeBigLaser = 1f, TimeLaserEnd = 1f };
            v3[lv] = new List<GameObject> { c3 };
            var cr = Holder(root.transform, "CreepLv" + (lv + 1));
            cr.AddComponent<Boss3CreateController>().current = new Boss3CreateSkill
            { TimeWaitNext = 2f, HealHead = head[lv], MaxHealHead = head[lv], Creep = creep, CountCreep = 3 + lv, TimeTuStart = 3f, TimeBetweenCreeps = 0.5f };
            creeps[lv] = new List<GameObject> { cr };
        }
        b.LaserBossLv1 = lasers[0]; b.LaserBossLv2 = lasers[1]; b.LaserBossLv3 = lasers[2];
        b.LaserVoi1BossLv1 = v1[0]; b.LaserVoi1BossLv2 = v1[1]; b.LaserVoi1BossLv3 = v1[2];
        b.LaserVoi2BossLv1 = v2[0]; b.LaserVoi2BossLv2 = v2[1]; b.LaserVoi2BossLv3 = v2[2];
        b.LaserVoi3BossLv1 = v3[0]; b.LaserVoi3BossLv2 = v3[1]; b.LaserVoi3BossLv3 = v3[2];
        b.CreateCreepLv1 = creeps[0]; b.CreateCreepLv2 = creeps[1]; b.CreateCreepLv3 = creeps[2];
        return root;
    }

    // The beam reaches Boss 3's parts through IBoss on their hit boxes (BoxHitBody, BoxHitVoi1..3,
    // on the enemy layer): Boss3HitColider, Part 0 the body and 1..3 the turrets.
    static void Boss3HitBoxes(Boss3Controller b)
    {
        var boxes = new[] { b.BoxHitBody, b.BoxHitVoi1, b.BoxHitVoi2, b.BoxHitVoi3 };
        for (int i = 0; i < 4; i++)
        {
            var hit = boxes[i].AddComponent<Boss3HitColider>();
            hit.currenttBoss = b;
            hit.Part = i;
        }
    }

    // BossManager with Boss1, Boss2, Boss3 (index = map number / 10 - 1; the tutorial calls 0).
    public static void BuildManager()
    {
        var creep1 = Prefabs.Creep("CreepBoss1", "Creep", 100f, 30f);
        var creep2 = Prefabs.Creep("CreepBoss2", "Creep", 150f, 40f);
        var creep3 = Prefabs.Creep("CreepBoss3", "Creep", 200f, 50f);
        var go = new GameObject("BossManager");
        var bm = go.AddComponent<BossManager>();
        bm.ListBoss = new List<GameObject> { Boss1(creep1), Boss2(creep2), Boss3(creep3) };
    }
}
