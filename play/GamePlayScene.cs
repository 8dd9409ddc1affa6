// Builds the level scene "[3]GamePlay" as the Unity scene held it: the camera, GameController with its
// prefab lists, the seven spawn boxes and four target boxes, the HUD and panels of UIPlayController,
// the joystick, the tutorial's objects and BossManager with the three bosses.
// World layout (units): the hero stands at (-0.5, -0.8) on the floor (y about -1.2); flyers come in
// from the top corners and top centre, walkers from both edges at floor height.
using System.Collections.Generic;
using CnControls;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each call builds a complete new set of objects. The class keeps no state between calls, so
/// building twice gives two independent sets that share nothing.
/// </summary>
public static class GamePlayScene
{
    /// <summary>
    /// Objects are created before anything that takes a reference to them. The joystick exists
    /// before the heroes that receive it. The HUD pieces exist before the tutorial that points at
    /// them. The boxes exist before GameController takes the same two lists.
    /// </summary>
    public static void Build()
    {
        // ---------- camera ----------
        var camGo = new GameObject("Main Camera");
        // Camera.main finds a camera by this tag, so the tag must be set for code that looks the
        // camera up that way.
        camGo.tag = "MainCamera";
        // The camera sits one unit above the origin and in front of the z = 0 plane that the world
        // objects use.
        camGo.transform.position = new Vector3(0f, 1f, -12.35f);
        var cam = camGo.AddComponent<Camera>();
        // As an orthographic view, size 5 spans 10 units vertically, from y -4 to y 6 at this
        // camera height. The TopCenter spawn box at y 6.5 therefore lies above the top edge.
        cam.orthographicSize = 5f;
        var follow = camGo.AddComponent<CameraFollow>();
        // The cloud layer is made a child of the camera, so it moves with the camera rather than
        // with the world.
        follow.bgmap1 = Prefabs.Child(camGo.transform, "BgMap1Clouds");

        // ---------- the hero's spawn root: child 0 camera target, child 1 boss camera target ----------
        var playerRoot = new GameObject("PlayerRoot");
        // The order of these two calls fixes which target is child 0 and which is child 1.
        // Swapping them swaps the normal and boss camera targets.
        Prefabs.Child(playerRoot.transform, "CameraTarget", 0f, 1f);
        Prefabs.Child(playerRoot.transform, "CameraTargetBoss", 0f, 0f);

        // An empty root that GameController receives as MonsterParen.
        var monsters = new GameObject("Monsters");

        // ---------- spawn boxes (AddBoxForIM hands them to GameController at Start) ----------
        var boxesGo = new GameObject("SpawnBoxes");
        // AddBoxForIM and GameController end up holding the same two List instances. A box added
        // to one list is seen through the other.
        var addBox = boxesGo.AddComponent<AddBoxForIM>();
        // A box's list index is its creation order here: 0 TopLeft, 1 TopCenter, 2 TopRight, 3
        // Left, 4 Right, 5 BotLeft, 6 BotRight. Inserting a box shifts every later index.
        addBox.ListTransformInsMonter = new List<BoxCollider2D>
        {
            SpawnBox(boxesGo, "TopLeft", -7.5f, 5.5f, 3f, 1.5f),
            SpawnBox(boxesGo, "TopCenter", 0f, 6.5f, 6f, 1f),
            SpawnBox(boxesGo, "TopRight", 7.5f, 5.5f, 3f, 1.5f),
            SpawnBox(boxesGo, "Left", -10f, -0.7f, 1f, 0.4f),
            SpawnBox(boxesGo, "Right", 10f, -0.7f, 1f, 0.4f),
            SpawnBox(boxesGo, "BotLeft", -9.5f, -1.2f, 1f, 0.4f),
            SpawnBox(boxesGo, "BotRight", 9.5f, -1.2f, 1f, 0.4f),
        };
        // Where monsters stop to attack: 0 upper left, 1 upper right (flyers), 2 ground left,
        // 3 ground right (walkers), around the hero.
        addBox.ListPositionLastMonster = new List<GameObject>
        {
            SpawnBox(boxesGo, "LastTopLeft", -3f, 1.8f, 1.5f, 1f).gameObject,
            SpawnBox(boxesGo, "LastTopRight", 2f, 1.8f, 1.5f, 1f).gameObject,
            SpawnBox(boxesGo, "LastGroundLeft", -2.3f, -0.9f, 0.8f, 0.3f).gameObject,
            SpawnBox(boxesGo, "LastGroundRight", 1.3f, -0.9f, 0.8f, 0.3f).gameObject,
        };

        // ---------- UI ----------
        var uiGo = new GameObject("UIPlay");
        // Every button handler below is a method group bound to this one UIPlayController, so all
        // clicks reach the same instance.
        var ui = uiGo.AddComponent<UIPlayController>();
        // The HUD is the tutorial's RootUI. Its children's sibling order therefore matters.
        var hud = Prefabs.Child(uiGo.transform, "HUD");

        // HUD children in sibling order: the tutorial puts the joystick back at index 3.
        var btnPause = UIButton(hud.transform, "BtnPause", ui._btnPause);
        // The pause button gets an Animator but no other extra component. Its Button and Image
        // come from UIButton.
        btnPause.AddComponent<Animator>();

        // PanelHealth is HUD child 1. Each bar is an Image paired with a red Image, and both texts
        // start empty for the controller to fill.
        var panelHeath = Prefabs.Child(hud.transform, "PanelHealth");
        ui.txtHealpoint = Prefabs.Label(panelHeath.transform, "HealthText", "");
        ui.txtMana = Prefabs.Label(panelHeath.transform, "EnergyText", "");
        ui.slideHealPoint = Img(panelHeath.transform, "SlideHealth");
        ui.slideHealthRed = Img(panelHeath.transform, "SlideHealthRed");
        ui.slideMana = Img(panelHeath.transform, "SlideEnergy");
        ui.slideManaRed = Img(panelHeath.transform, "SlideEnergyRed");

        // Coins fly to this panel; its text shows the level's points.
        var panelGold = Prefabs.Child(hud.transform, "PanelPoints", 6f, 5f);
        // PanelPoints is HUD child 2. Its label starts at "0", so `show` prints "PointsText: 0"
        // before any coin lands.
        panelGold.AddComponent<Animator>();
        ui.PanelGold = panelGold;
        ui.TextGold = Prefabs.Label(panelGold.transform, "PointsText", "0");

        // The Joystick becomes HUD child 3, after BtnPause, PanelHealth and PanelPoints. A new HUD
        // child added before it moves the joystick away from index 3.
        var joy = Prefabs.Child(hud.transform, "Joystick");
        joy.AddComponent<Animator>();
        // The base and the knob are created before SimpleJoystick is added, so both children exist
        // when the component arrives.
        var joyBase = Prefabs.Child(joy.transform, "JoystickBase");
        joyBase.AddComponent<CanvasGroup>();
        Prefabs.Child(joy.transform, "JoystickKnob");
        // This one stick is given to all five heroes. It is also the object the `hold` and
        // `release` commands find by type.
        var stick = joy.AddComponent<SimpleJoystick>();

        // The dim layer the tutorial uses, kept as a HUD sibling of the buttons it covers.
        var layerFuzzy = Prefabs.Child(hud.transform, "LayerFuzzy");

        var btnUlty = Prefabs.Child(hud.transform, "BtnUlty");
        btnUlty.AddComponent<Animator>();
        // Neither ultimate button gets a listener here. Listeners are attached at the end of
        // Build, once PlayerController.instance can be read at click time.
        btnUlty.AddComponent<Button>();
        // The object named BtnUltyAllMap is the one handed to tut.btnFight.
        var btnFight = Prefabs.Child(hud.transform, "BtnUltyAllMap");
        btnFight.AddComponent<Animator>();
        btnFight.AddComponent<Button>();

        // The item slots take ListItem indices 0 Health, 1 Energy, 2 Shield. The tutorial only
        // receives the health and shield slots.
        var itemHealth = Item(hud.transform, "ItemHealth", ui._btnHeath);
        var itemMana = Item(hud.transform, "ItemEnergy", ui._btnMana);
        var itemShield = Item(hud.transform, "ItemShield", ui._btnSheld);
        ui.ListItem = new List<GameObject> { itemHealth, itemMana, itemShield };

        var panelCreep = Prefabs.Child(hud.transform, "PanelCreep");
        panelCreep.AddComponent<Animator>();
        ui.PanelCreep = panelCreep;
        ui.slideCreep = Img(panelCreep.transform, "SlideCreep");
        // Only the marker's Transform is kept, so the controller moves it rather than toggling it.
        ui.imCreep = Prefabs.Child(panelCreep.transform, "CreepMarker").transform;
        // The boss marker is kept as a GameObject under the creep panel.
        ui.isHaveBoss = Prefabs.Child(panelCreep.transform, "BossMarker");

        var panelBoss = Prefabs.Child(hud.transform, "PanelBoss");
        panelBoss.AddComponent<Animator>();
        ui.PanelBoss = panelBoss;
        ui.slideBoss = Img(panelBoss.transform, "SlideBossHealth");
        ui.slideBossRed = Img(panelBoss.transform, "SlideBossHealthRed");
        Prefabs.Label(panelBoss.transform, "BossLabel", "BOSS");

        // The warning panel is created inactive, so it shows nothing until the controller
        // activates it.
        ui.PanelBossWarning = Prefabs.Child(hud.transform, "PanelBossWarning", 0, 0, false);
        Prefabs.Label(ui.PanelBossWarning.transform, "WarningText", "WARNING! BOSS APPROACHING");
        // The warning's clip hides the panel when it ends (the bosses wait TimeDelayAppear = 3 s).
        var warningClip = ui.PanelBossWarning.AddComponent<ClipEndEvent>();
        warningClip.Length = 3f;
        // The clip's receiver is the UIPlay object, which carries UIPlayController.
        warningClip.Receiver = uiGo;
        warningClip.Function = "HideBossWarning";

        var combo = Prefabs.Child(hud.transform, "Combo");
        // Combo gets a Text with no text set. `show` skips empty Texts, so the combo stays
        // unlisted until something writes to it.
        combo.AddComponent<Text>();
        combo.AddComponent<Animator>();
        ui.ComboGO = combo;

        // ---------- panels (all under the popup canvas) ----------
        var canvas = Prefabs.Child(uiGo.transform, "Canvas");
        // Every popup panel below hangs under this canvas.
        ui.Canvas = canvas;

        // Panel gives each panel an Animator and a title label named after it, for example
        // "PanelPauseTitle".
        var pause = Panel(canvas.transform, "PanelPause", "PAUSED");
        ui.PanelPause = pause;
        // BtnReplay, BtnLobby and BtnMapList appear on several panels with the same handlers. A
        // name-based `tap` clicks the first active match in object order, so only one of the
        // panels should be active at a time.
        UIButton(pause.transform, "BtnResume", ui._btnResume);
        UIButton(pause.transform, "BtnReplay", ui._btnReplay);
        UIButton(pause.transform, "BtnLobby", ui._btnLobby);
        UIButton(pause.transform, "BtnMusic", ui._btnMusic);
        UIButton(pause.transform, "BtnSound", ui._btnSound);
        // Four state icons sit beside the buttons, one on and one off image each for music and
        // sound.
        ui.imgMusicOn = Prefabs.Child(pause.transform, "MusicOn");
        ui.imgMusicOff = Prefabs.Child(pause.transform, "MusicOff");
        ui.imgSoundOn = Prefabs.Child(pause.transform, "SoundOn");
        ui.imgSoundOff = Prefabs.Child(pause.transform, "SoundOff");

        var win = Panel(canvas.transform, "PanelWin", "VICTORY");
        ui.PanelWin = win;
        // Each star slot starts with its lit child hidden.
        ui.Star1 = Star(win.transform, "Star1");
        ui.Star2 = Star(win.transform, "Star2");
        ui.Star3 = Star(win.transform, "Star3");
        ui.TxtHealthPlayerW = Prefabs.Label(win.transform, "WinHealthText", "");
        ui.TxtLevelWin = Prefabs.Label(win.transform, "WinLevelText", "");
        ui.TxtPointWin = Prefabs.Label(win.transform, "WinPointsText", "");
        ui.TxtGoldReviceW = Prefabs.Label(win.transform, "WinGoldText", "");
        UIButton(win.transform, "BtnNext", ui._btnNextMatch);
        UIButton(win.transform, "BtnReplay", ui._btnReplay);
        UIButton(win.transform, "BtnMapList", ui._btnConfirm);
        var x2 = UIButton(win.transform, "BtnX2Gold", ui._btnX2Gold);
        // X2Gold keeps the button object, and its child label is the bonus text the controller
        // writes.
        ui.X2Gold = x2;
        ui.TextRandom = Prefabs.Label(x2.transform, "X2GoldBonusText", "");
        var winFx = Prefabs.Child(win.transform, "WinFireworks");
        // The ParticleSystem is added before TimeScalePatical, so the particle component already
        // exists when the second component is attached.
        winFx.AddComponent<ParticleSystem>();
        winFx.AddComponent<TimeScalePatical>();

        var lose = Panel(canvas.transform, "PanelLose", "DEFEAT");
        ui.PanelLose = lose;
        ui.TxtHealthPlayerL = Prefabs.Label(lose.transform, "LoseHealthText", "");
        ui.TxtLevelLose = Prefabs.Label(lose.transform, "LoseLevelText", "");
        ui.TxtPointL = Prefabs.Label(lose.transform, "LosePointsText", "");
        ui.TxtGoldReviceL = Prefabs.Label(lose.transform, "LoseGoldText", "");
        UIButton(lose.transform, "BtnReplay", ui._btnReplay);
        UIButton(lose.transform, "BtnLobby", ui._btnLobby);
        UIButton(lose.transform, "BtnMapList", ui._btnConfirm);
        // Only the lose panel offers the hero upgrade button.
        UIButton(lose.transform, "BtnUpgradeHero", ui._btnUpgradeHero);

        var revive = Panel(canvas.transform, "PanelVideoToReBorn", "CONTINUE?");
        ui.PanelVideoToReBorn = revive;
        ui.txtTimeRevice = Prefabs.Label(revive.transform, "ReviveTimeText", "");
        ui.imSliderRevice = Img(revive.transform, "ReviveSlider");
        var reviveGold = UIButton(revive.transform, "BtnReviveGold", ui._btnUseGoldToReBorn);
        // The price "2000" is fixed display text that nothing in Build changes.
        Prefabs.Label(reviveGold.transform, "ReviveGoldPrice", "2000");
        UIButton(revive.transform, "BtnReviveVideo", ui._btnWatchVideoToReborn);

        var dieTut = Panel(canvas.transform, "PanelDieInTutorial", "Your hero is too weak: upgrade him!");
        // This is the only panel deactivated in Build. The others keep the active state Panel gave
        // them.
        dieTut.SetActive(false);
        ui.panelDieInTut = dieTut;
        UIButton(dieTut.transform, "BtnConfirm", ui._btnConfirm);

        // The coin prefab used by the HUD.
        ui.GoldDrop = Prefabs.GoldDrop();

        // ---------- GameController ----------
        var gcGo = new GameObject("GameController");
        var gc = gcGo.AddComponent<GameController>();
        gc.ListPlayer = new List<GameObject>();
        gc.ListLaser = new List<GameObject>();
        for (int id = 1; id <= 5; id++)
        {
            // Hero id n sits at ListPlayer index n-1, for example hero 1 at index 0. Every hero
            // receives the same joystick.
            gc.ListPlayer.Add(Prefabs.Hero(id, stick));
            // Each hero's laser shares its index, so ListLaser[i] belongs to ListPlayer[i].
            gc.ListLaser.Add(Prefabs.Laser(id));
        }
        gc.ListBG = new List<GameObject>();
        // Backgrounds 0 to 3 fill indices 0 to 3.
        for (int page = 0; page < 4; page++) gc.ListBG.Add(Prefabs.Background(page));
        gc.ListMonster = new List<GameObject>();
        // Monster id n lands at index n-1, from 1 up to Prefabs.MonsterCount.
        for (int id = 1; id <= Prefabs.MonsterCount; id++) gc.ListMonster.Add(Prefabs.Monster(id));
        // These are new lists built from the id collections, so changing them leaves Prefabs'
        // collections as they were.
        gc.ListIDMonsterFly = new List<int>(Prefabs.FlyIds);
        gc.ListIDMonsterRun = new List<int>(Prefabs.RunIds);
        gc.BuletShotingMonster = Prefabs.Bullet();
        gc.MonsterParen = monsters;
        gc.InstantiatePlayerGO = playerRoot.transform;
        // These are the same list objects AddBoxForIM holds, not copies.
        gc.ListTransformInsMonter = addBox.ListTransformInsMonter;
        gc.ListPositionLastMonster = addBox.ListPositionLastMonster;

        // ---------- tutorial ----------
        var tutGo = new GameObject("Tutorial");
        // The tutorial receives references to HUD objects built above rather than looking them up
        // by name.
        var tut = tutGo.AddComponent<TutorialController>();
        tut.RootUI = hud;
        tut.btnPause = btnPause;
        tut.btnJoystic = joy;
        tut.btnUlty = btnUlty;
        tut.btnFight = btnFight;
        tut.btnHeath = itemHealth;
        tut.btnArmor = itemShield;
        tut.panelHeath = panelHeath;
        tut.txtPoint = panelGold;
        tut.LayerFuzzy = layerFuzzy;
        // Hints hang under UIPlay, not the HUD, and start inactive.
        tut.Hold = Hint(uiGo.transform, "HintHold", "Hold the stick to aim and fire", true);
        tut.Caution3 = Hint(uiGo.transform, "HintCaution", "Here they come!", false);
        tut.ExitJoyStic = Hint(uiGo.transform, "HintReleaseStick", "Release the stick", false);
        tut.ReadyGO = Hint(uiGo.transform, "HintReady", "Ready... GO!", false);
        tut.KillThatMonster = Hint(uiGo.transform, "HintKillThatMonster", "Kill that monster!", false);
        tut.ClickUlty = Hint(uiGo.transform, "HintClickUlty", "Tap the ultimate!", true);
        tut.CautionLv2 = Hint(uiGo.transform, "HintCautionLv2", "More monsters!", false);
        tut.KillThatMonsterlv2 = Hint(uiGo.transform, "HintKillThemAll", "Kill them all!", false);
        tut.clickSheld = Hint(uiGo.transform, "HintClickShield", "Tap the shield!", true);
        tut.txtsheld = Hint(uiGo.transform, "HintShield", "The shield blocks damage", false);
        tut.txtShowFirt = Hint(uiGo.transform, "HintFirst", "Defend the base!", false);
        tut.txtupgrade = Hint(uiGo.transform, "HintUpgrade", "Upgrade your hero", false);
        tut.panelUpgrade = Hint(uiGo.transform, "PanelUpgrade", "Upgrade your hero to win", false);
        // These two buttons sit inactive under the popup canvas, apart from the win and lose
        // panels' own buttons.
        tut.btnReplay = Prefabs.Child(canvas.transform, "TutBtnReplay", 0, 0, false);
        tut.btnX2Gold = Prefabs.Child(canvas.transform, "TutBtnX2Gold", 0, 0, false);

        // The two ultimates' buttons act on the hero spawned at Start.
        btnUlty.GetComponent<Button>().onClick.AddListener(() => PlayerController.instance._btnUltyExpands());
        // The lambda reads PlayerController.instance on each click, so it reaches whichever hero
        // exists then, not one captured at build time.
        btnFight.GetComponent<Button>().onClick.AddListener(() => PlayerController.instance._btnUltyAllMap());

        // ---------- bosses ----------
        BossPrefabs.BuildManager();
    }

    // ---------- helpers ----------

    static BoxCollider2D SpawnBox(GameObject parent, string name, float x, float y, float w, float h)
    {
        // The box object is positioned at (x, y) under the parent, and its collider takes the
        // given size.
        var go = Prefabs.Child(parent.transform, name, x, y);
        var box = Prefabs.Box(go, w, h);
        // As a trigger, the collider reports overlaps without physically blocking the monsters
        // that pass through it.
        box.isTrigger = true;
        return box;
    }

    static Image Img(Transform parent, string name)
    {
        // Adds a named child carrying an Image and returns that Image, for bar fields that take an
        // Image.
        return Prefabs.Child(parent, name).AddComponent<Image>();
    }

    static GameObject UIButton(Transform parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        // The Image is added before the Button, and the listener is skipped when onClick is null.
        var go = Prefabs.Child(parent, name);
        go.AddComponent<Image>();
        var b = go.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return go;
    }

    // An item slot: a Button (enabled while the save holds one), child 0 the icon, child 1 the
    // "available" mark.
    static GameObject Item(Transform parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        var go = UIButton(parent, name, onClick);
        // Item slots also get an Animator. Their icon and mark are created after it, in child
        // order.
        go.AddComponent<Animator>();
        Prefabs.Child(go.transform, "Icon");
        Prefabs.Child(go.transform, "Available");
        return go;
    }

    static GameObject Panel(Transform parent, string name, string title)
    {
        // The title label is created first, so it becomes the panel's first child. Buttons and
        // texts added later follow it.
        var go = Prefabs.Child(parent, name);
        go.AddComponent<Animator>();
        Prefabs.Label(go.transform, name + "Title", title);
        return go;
    }

    // A star slot: child 0 is the lit star.
    static GameObject Star(Transform parent, string name)
    {
        var go = Prefabs.Child(parent, name);
        // The lit star is the slot's only child and starts inactive.
        Prefabs.Child(go.transform, "Lit", 0, 0, false);
        return go;
    }

    // A tutorial hint (inactive until the tutorial shows it), with its text and, where the code
    // shows one, a pointing hand as child 0.
    static GameObject Hint(Transform parent, string name, string text, bool hand)
    {
        // The hand is created before the label. With hand true the hand is child 0 and the text
        // child 1; without a hand the text is child 0.
        var go = Prefabs.Child(parent, name, 0, 0, false);
        if (hand) Prefabs.Child(go.transform, "Hand", 0, 0, false);
        Prefabs.Label(go.transform, name + "Text", text);
        return go;
    }
}
