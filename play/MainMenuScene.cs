// Builds "[2]MainMenu" as the menu's scripts read it: MainMenuController (with ChangingLanguage) on
// "_Controller", and the panels, buttons, lists and Texts its fields and the other menu scripts
// (SpinController, DailyTaskController, BuyItemController, StarCollectControler, ScrollListMap,
// RewardController ...) need. Lists are sized to the data: a map button per map, an item and a model
// per hero, nine wheel slots, three task milestones, seven bonus days. Children that the scripts
// address by index are built in that order (labels come after them). Button labels are Texts that
// ChangingLanguage translates (keys of Language/DataLanguage); icons that mark a state (lock, stars,
// badges, pointers) carry a short fixed Text, so `show` tells their state. Everything else not set here
// is a blank placeholder.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// s_Words only exists while Build runs. Word must be called from Build, because outside it the
/// dictionary is null.
/// </summary>
public static class MainMenuScene
{
    /// <summary>
    /// The list sizes follow LoadingScene's constants. With 5 heroes and 31 maps, Build makes five
    /// hero items, five models and 31 map buttons on four pages.
    /// </summary>
    public const int HeroCount = LoadingScene.CountChar, MapCount = LoadingScene.CountMap;
    /// <summary>
    /// dayRewards must hold at least BonusDays entries, since the bonus loop reads dayRewards[d]
    /// for d from 0 to BonusDays-1.
    /// </summary>
    public const int SpinSlots = 9, BonusDays = 7;

    // Label Texts by language key, handed to ChangingLanguage at the end of Build.
    static Dictionary<string, List<Text>> s_Words;

    public static void Build()
    {
        // A new dictionary per Build keeps Texts from an earlier build out of this scene's
        // language list.
        s_Words = new Dictionary<string, List<Text>>();
        // With a null parent, Obj creates a root object.
        var cam = Obj("Main Camera", null);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -10f);
        cam.AddComponent<Camera>().orthographicSize = 5f;

        // Clouds drifting behind the menu.
        var clouds = Obj("Clouds", null);
        // BgClound receives its timing, distance and the three cloud children it moves.
        var bgClound = clouds.AddComponent<BgClound>();
        bgClound.Time = 30f;
        bgClound.Location = 190f;
        bgClound.bg = new List<GameObject> { Obj("Cloud1", clouds.transform), Obj("Cloud2", clouds.transform), Obj("Cloud3", clouds.transform) };

        var controller = Obj("_Controller", null);
        // MainMenuController and ChangingLanguage share "_Controller". ChangingLanguage gets its
        // descriptions only at the end of Build.
        var menu = controller.AddComponent<MainMenuController>();
        // The language component is filled last, once every Word label has registered.
        var language = controller.AddComponent<ChangingLanguage>();

        var canvas = Obj("Canvas", null);
        var c = canvas.transform;

        // Anim adds an Animator and returns the same object, so it can wrap Obj inline. These two
        // corners start inactive.
        menu.bgTopLeft = Anim(Obj("BgTopLeft", c, false));
        menu.bgBotRight = Anim(Obj("BgBotRight", c, false));

        // ---------- top bar: gold, shop, settings, back (stays over every screen) ----------
        var top = Anim(Obj("TopBar", c));
        // The top bar is the only entry in ListMainTop.
        menu.ListMainTop = new List<GameObject> { top };
        // The gold Text starts empty.
        menu.txtGold = Txt("Gold", top.transform);
        // Btn returns the Button, and its transform becomes the label's parent. The label's text
        // comes from the "Shop" translation.
        Word("ShopLabel", Btn("BtnShopGold", top.transform, menu._btnShopGold).transform, "Shop");
        Word("SettingsLabel", Btn("BtnSetting", top.transform, menu._btnSetting).transform, "Settings");
        // Back: child 0 the arrow of a sub-screen (its child 0 is the tutorial's pointer), child 1 the main screen's.
        var back = Btn("BtnBack", top.transform, menu._btnBack).gameObject;
        // BackArrow is created first so it is child 0, and it starts hidden.
        var backArrow = Obj("BackArrow", back.transform, false);
        Txt("BackPointer", backArrow.transform, "tap here", false);
        // BackHome is child 1. The label follows as child 2 because labels come after indexed
        // children.
        Obj("BackHome", back.transform);
        Word("BackLabel", back.transform, "Back");
        // The field keeps the button's GameObject, not the Button.
        menu.btnBack = back;

        // ---------- main screen ----------
        var main = Obj("MainContent", c);
        // MainContent holds both side columns and the tutorial's dim layer.
        menu.MainContent = main;
        var left = Anim(Obj("MainLeft", main.transform));
        var right = Anim(Obj("MainRight", main.transform));
        menu.ListMainLeft = new List<GameObject> { left };
        menu.ListMainRight = new List<GameObject> { right };
        // Each left button gets its translated label, then an "!" Text whose object the controller
        // shows or hides as a notice.
        var btnBonus = Btn("BtnDailyBonus", left.transform, menu._btnDailyBonus);
        Word("DailyBonusLabel", btnBonus.transform, "DailyBonus");
        menu.NotifiDailyBonus = Txt("NotifiDailyBonus", btnBonus.transform, "!").gameObject;
        var btnMission = Btn("BtnMission", left.transform, menu._btnMission);
        Word("DailyTaskLabel", btnMission.transform, "DailyTask");
        menu.NotifiDailyTask = Txt("NotifiDailyTask", btnMission.transform, "!").gameObject;
        var btnSpin = Btn("BtnSpin", left.transform, menu._btnSpin);
        Word("SpinLabel", btnSpin.transform, "Spin");
        menu.NotifiSpin = Txt("NotifiSpin", btnSpin.transform, "!").gameObject;
        // The glow is a child of the spin button, so it is hidden whenever the button is.
        var spinGlow = Obj("SpinGlow", btnSpin.transform).AddComponent<MonterHealthTaget>();
        spinGlow.MinScale = 0.9f; spinGlow.MaxScale = 1.1f; spinGlow.timeDown = 1f; spinGlow.timeComplete = 1f; spinGlow.Speed = 1f;
        // Child 0 of the hero and campaign buttons is the tutorial's pointer.
        var btnHero = Btn("BtnHero", right.transform, menu._btnCanvasCharacter).gameObject;
        // The pointer is created hidden as child 0.
        Txt("HeroPointer", btnHero.transform, "tap here", false);
        Word("HeroesLabel", btnHero.transform, "Heroes");
        menu.NotifiCharacter = Txt("NotifiCharacter", btnHero.transform, "!").gameObject;
        menu.btnHero = btnHero;
        var btnCampain = Btn("BtnCampain", right.transform, menu._btnGoToSelectMap).gameObject;
        Txt("CampainPointer", btnCampain.transform, "tap here", false);
        Word("CampaignLabel", btnCampain.transform, "Campaign");
        // Only the campaign button and the Play button get a ButtonLurchController.
        btnCampain.AddComponent<ButtonLurchController>();
        menu.btnCampain = btnCampain;
        // Endless has no pointer child, unlike Hero and Campaign.
        menu.btnEndless = Btn("BtnEndless", right.transform, menu._btnEndless).gameObject;
        Word("EndlessLabel", menu.btnEndless.transform, "Endless");
        // The tutorial's dim layer: the pointed-at button is moved under it, and back to its parent.
        menu.LayerFuzzy = Obj("LayerFuzzy", main.transform, false);
        // The back shade hangs under the canvas root, not under MainContent.
        menu.LayerFuzzyBack = Obj("LayerFuzzyBack", c, false);
        // Builds BtnBackShade, then BackArrow, then BackPointer, repeating BtnBack's
        // child-0-of-child-0 path inside the shade layer.
        Txt("BackPointer", Obj("BackArrow", Obj("BtnBackShade", menu.LayerFuzzyBack.transform).transform).transform, "tap here", false);

        // ---------- hero screen ----------
        var hero = Obj("CharacterContent", c, false);
        // The hero screen starts inactive.
        menu.CharacterContent = hero;
        var info = Anim(Obj("HeroInfo", hero.transform));
        // The five hero stat Texts start empty.
        menu.txtNameCharacter = Txt("HeroName", info.transform);
        menu.txtHpCharacter = Txt("HeroHP", info.transform);
        menu.txtDamageCharacter = Txt("HeroATK", info.transform);
        menu.txtSkillCharacter = Txt("HeroSPATK", info.transform);
        menu.txtEnergy = Txt("HeroEnergy", info.transform);
        // The upgrade button's children are pointer (hidden, child 0), translated label, then
        // price Text.
        var upgrade = Btn("BtnUpgrade", info.transform, menu._btnUpgradeCharacter).gameObject;
        Txt("UpgradePointer", upgrade.transform, "tap here", false);
        Word("UpgradeLabel", upgrade.transform, "Upgrade");
        // txtUpgrade is the price Text, not the label.
        menu.txtUpgrade = Txt("UpgradePrice", upgrade.transform);
        menu.btnUpgrade = upgrade;
        var buy = Btn("BtnBuy", info.transform, menu._btnBuyCharacter).gameObject;
        Word("BuyLabel", buy.transform, "Buy");
        menu.txtBuy = Txt("BuyPrice", buy.transform);
        menu.btnBuy = buy;
        // The video button's count Text is kept as txtWatchVideo.
        var video = Btn("BtnWatchVideo", info.transform, menu._btnWatchVideo).gameObject;
        Word("WatchVideoLabel", video.transform, "WatchVideo");
        menu.txtWatchVideo = Txt("VideoCount", video.transform);
        menu.btnWatchVideo = video;
        // The buy-money button has a price Text but no translated label.
        var money = Btn("BtnBuyMoney", info.transform, menu._btnBuyMoney).gameObject;
        menu.txtBuyMoney = Txt("MoneyPrice", money.transform);
        menu.btnBuyMoney = money;
        // LevelMax starts hidden.
        menu.imageUpgarde = Obj("LevelMax", info.transform, false);
        // Only the button's click matters here, so no field keeps it.
        Word("SelectLabel", Btn("BtnSelectHero", info.transform, menu._btnSelectCharacter).transform, "Select");
        // The hero list: children 0 icon, 1 selected, 2 lock, 3 upgrade badge, 4 viewed.
        var heroScrollGo = Anim(Obj("HeroScroll", hero.transform));
        // The viewport is 600 by 120.
        Rect(heroScrollGo, 600f, 120f);
        var heroList = Obj("HeroList", heroScrollGo.transform);
        // The ScrollRect is added after Rect has made sure a RectTransform exists.
        var heroScroll = heroScrollGo.AddComponent<ScrollRect>();
        // The content is as wide as the viewport. Five 120-wide items centred from x -240 to x 240
        // span exactly -300 to 300.
        heroScroll.content = Rect(heroList, 600f, 120f);
        // The controller gets the same ScrollRect the list uses.
        heroScrollGo.AddComponent<ScrollRectButtonController>().scrollRect = heroScroll;
        // ListCharacter holds the info panel and the scroll, both animated.
        menu.ListCharacter = new List<GameObject> { info, heroScrollGo };
        menu.LstItemCharacter = new List<GameObject>();
        for (int id = 1; id <= HeroCount; id++)
        {
            // The copy is needed because a C# for variable is shared by every lambda. Without it,
            // each hero button would pass 6, the value after the loop.
            int heroId = id;
            var item = Btn("Hero" + id, heroList.transform, () => menu._btnChooseCharacter(heroId)).gameObject;
            Rect(item, 120f, 120f);
            // Example: id 1 sits at x -240 and id 5 at x -240 + 480 = 240.
            item.transform.localPosition = new Vector3(-240f + 120f * (id - 1), 0f, 0f);
            // Each item's InfoCharacter id matches the id its click passes.
            item.AddComponent<InfoCharacter>().ID = id;
            Obj("Hero" + id + "Icon", item.transform);
            // "Selected" is a translated Word, while the lock, badge and viewed marks carry fixed
            // text.
            Word("Hero" + id + "Selected", item.transform, "Selected", false);
            Txt("Hero" + id + "Lock", item.transform, "locked", false);
            Txt("Hero" + id + "Upgrade", item.transform, "!", false);
            Txt("Hero" + id + "Viewed", item.transform, "viewed", false);
            menu.LstItemCharacter.Add(item);
        }
        // The hero screen's own dim layer starts hidden.
        menu.LayerrFuzzyCharacter = Obj("LayerFuzzyCharacter", hero.transform, false);
        // Hero models shown in the menu (prefabs, one is instantiated): InfoCharacter id and the effects.
        menu.ListChapOnMenu = new List<GameObject>();
        for (int id = 1; id <= HeroCount; id++)
        {
            // Each model is a prefab built from scratch per id, carrying its id and effects.
            var model = EngineHost.Prefab("HeroModel" + id);
            model.AddComponent<InfoCharacter>().ID = id;
            var ui = model.AddComponent<PlayerUIController>();
            // EFLevelMax is a hidden Text object, so `show` prints "max level" once it is
            // activated.
            ui.EFLevelMax = Txt("EFLevelMax", model.transform, "max level", false).gameObject;
            ui.EFLevelUp = Obj("EFLevelUp", model.transform, false);
            // The name comes from GameManager.ListDataCharacter at build time. If no data matches,
            // it falls back to "Hero N".
            Txt("ShownHero", model.transform, HeroName(id));
            menu.ListChapOnMenu.Add(model);
        }

        // ---------- shop ----------
        var shop = Obj("ShopContent", c, false);
        // The shop screen starts inactive.
        menu.ShopContent = shop;
        var shopBody = Anim(Obj("Shop", shop.transform));
        menu.ListShop = shopBody;
        // The gold tab starts selected, with ImgGoldOn active and ImgGoldOff hidden. The item tab
        // starts the other way round, matching the gold panel shown and the item panel hidden.
        var tabGold = Btn("TabGold", shopBody.transform, menu._btnGoldShop);
        menu.imgGoldOn = Txt("ImgGoldOn", tabGold.transform, "selected").gameObject;
        menu.imgGoldOff = Obj("ImgGoldOff", tabGold.transform, false);
        Word("TabGoldLabel", tabGold.transform, "GOLD");
        var tabItem = Btn("TabItem", shopBody.transform, menu._btnShopItem);
        menu.imgItemOn = Txt("ImgItemOn", tabItem.transform, "selected", false).gameObject;
        menu.imgItemOff = Obj("ImgItemOff", tabItem.transform);
        Word("TabItemLabel", tabItem.transform, "Items");
        menu.PanelGoldShop = Obj("PanelGoldShop", shopBody.transform);
        // FREE is translated, and the amount is fixed text.
        var freeGold = Btn("BtnFreeGold", menu.PanelGoldShop.transform, menu._btnFreeGoldQC);
        Word("FreeGoldLabel", freeGold.transform, "FREE");
        Txt("FreeGoldAmount", freeGold.transform, "+300");
        menu.PanelItem = Obj("PanelItem", shopBody.transform, false);

        // ---------- settings ----------
        var setting = Obj("SettingContent", c, false);
        // The settings screen starts inactive.
        menu.SettingContent = setting;
        var settingBody = Anim(Obj("Setting", setting.transform));
        menu.ListSetting = new List<GameObject> { settingBody };
        // The music and sound "on" icons start active and the "off" icons hidden, until the
        // controller sets them from the save.
        var music = Btn("BtnMusic", settingBody.transform, menu._btnMusic);
        Word("MusicLabel", music.transform, "Music");
        menu.imgMusicOn = Txt("MusicOn", music.transform, "on").gameObject;
        menu.imgMusicOff = Txt("MusicOff", music.transform, "off", false).gameObject;
        var sound = Btn("BtnSound", settingBody.transform, menu._btnSound);
        Word("SoundLabel", sound.transform, "Sound");
        menu.imgSoundOn = Txt("SoundOn", sound.transform, "on").gameObject;
        menu.imgSoundOff = Txt("SoundOff", sound.transform, "off", false).gameObject;
        Word("LanguageLabel", settingBody.transform, "Language");
        menu.ListItemLanguage = new List<GameObject>();
        // The array index is the value passed: 0 English, 1 Russian. The names also serve as
        // translation keys.
        string[] languages = { "English", "Russian" };
        for (int i = 0; i < languages.Length; i++)
        {
            // This is a per-iteration copy for the lambda, as with the hero buttons.
            int value = i;
            var item = Btn("Language" + languages[i], settingBody.transform, () => menu._btnSelectLanguage(value)).gameObject;
            // The check mark is child 0 and hidden, and the label is child 1.
            Txt(languages[i] + "Checked", item.transform, "checked", false);
            Word(languages[i] + "Label", item.transform, languages[i]);
            menu.ListItemLanguage.Add(item);
        }
        // The reset button's label is translated under "ResetGame".
        Word("ResetGameLabel", Btn("BtnResetGame", settingBody.transform, menu._btnResetGame).transform, "ResetGame");

        // ---------- map list: three pages of ten under a snapping scroll ----------
        var mapContent = Obj("ListMapContent", c, false);
        // The map screen starts inactive.
        menu.ListMapContent = mapContent;
        var mapScrollGo = Anim(Obj("MapScroll", mapContent.transform));
        // The viewport and the pages content are each 1000 by 600. Pages are laid side by side at
        // x 0, 1000, 2000 and so on.
        Rect(mapScrollGo, 1000f, 600f);
        menu.ListMap = new List<GameObject> { mapScrollGo };
        var pages = Obj("MapPages", mapScrollGo.transform);
        var mapScroll = mapScrollGo.AddComponent<ScrollRect>();
        mapScroll.content = Rect(pages, 1000f, 600f);
        // ScrollListMap sits on the map screen root and scrolls this ScrollRect.
        var scrollListMap = mapContent.AddComponent<ScrollListMap>();
        scrollListMap.scrollRect = mapScroll;
        // The page arrows: ScrollListMap.Start wires them (nextContent(1) / (-1)); child 0 is the arrow.
        scrollListMap.next = Obj("BtnNextPage", mapContent.transform).AddComponent<Button>();
        // The arrow Text is the button's only child.
        Txt("NextArrow", scrollListMap.next.transform, ">");
        scrollListMap.back = Obj("BtnPrevPage", mapContent.transform).AddComponent<Button>();
        Txt("PrevArrow", scrollListMap.back.transform, "<");
        // The planet title Text starts empty.
        menu.txtStatCollert = Txt("PlanetTitle", mapContent.transform);
        // Anim wraps the star button's GameObject. A CanvasGroup is added next to its Animator.
        var starBtn = Anim(Btn("BtnStarCollect", mapContent.transform, menu._btnColectStar).gameObject);
        starBtn.AddComponent<CanvasGroup>();
        Word("StarCollectLabel", starBtn.transform, "StarCollect");
        menu.btnStarColect = starBtn;
        // Map button children: 0 frame, 1 being played, 2 open (child 1: boss mark), 3 lock, 4 stars.
        menu.ListMapButtonGO = new List<GameObject>();
        // page is set on the first pass, because 0 % 10 == 0, so it is never null when a button is
        // parented.
        Transform page = null;
        for (int i = 0; i < MapCount; i++)
        {
            // A page starts every ten maps. i = 0 gives Page1 at x 0 and i = 10 gives Page2 at x
            // 1000. With 31 maps, i = 30 makes Page4 at x 3000, holding only Map31.
            if (i % 10 == 0)
            {
                page = Rect(Obj("Page" + (i / 10 + 1), pages.transform), 1000f, 600f);
                page.localPosition = new Vector3(1000f * (i / 10), 0f, 0f);
            }
            // Maps pass zero-based ids, so Map1 calls _btnChooseMap(0).
            int mapId = i;
            string n = "Map" + (i + 1);
            var button = Btn(n, page, () => menu._btnChooseMap(mapId)).gameObject;
            Obj(n + "Frame", button.transform);
            Txt(n + "Playing", button.transform, "playing", false);
            // The open mark is hidden, and its boss Text is hidden inside it too.
            var open = Obj(n + "Open", button.transform, false);
            Obj(n + "OpenFrame", open.transform);
            Txt(n + "Boss", open.transform, "boss", false);
            Txt(n + "Lock", button.transform, "locked", false);
            var stars = Obj(n + "Stars", button.transform, false);
            // Three hidden "*" stars per map, Star1 to Star3.
            for (int s = 1; s <= 3; s++) Txt(n + "Star" + s, stars.transform, "*", false);
            menu.ListMapButtonGO.Add(button);
        }

        // ---------- level preview and items ----------
        var select = Obj("ContenSelectItem", c, false);
        // The level preview screen starts inactive.
        menu.ContenSelectItem = select;
        var selectBody = Anim(Obj("SelectItem", select.transform));
        menu.ListItem = new List<GameObject> { selectBody };
        // BuyItemController sits on the preview root.
        var buyItem = select.AddComponent<BuyItemController>();
        buyItem.txtLevelSelect = Txt("LevelTitle", selectBody.transform);
        buyItem.ListStar = new List<GameObject>();
        // Each quest row has children empty mark, hidden star, then text. The whole row goes into
        // ListStar.
        for (int q = 1; q <= 3; q++)
        {
            var quest = Obj("Quest" + q, selectBody.transform);
            Obj("Quest" + q + "Empty", quest.transform);
            Txt("Quest" + q + "Star", quest.transform, "*", false);
            Txt("Quest" + q + "Text", quest.transform);
            buyItem.ListStar.Add(quest);
        }
        // The max-reward label is translated, and the value goes in RewardMax.
        Word("MaxRewardLabel", selectBody.transform, "MaxReward");
        buyItem.txtRewardMax = Txt("RewardMax", selectBody.transform);
        // One gold Text on this screen, written by both scripts.
        buyItem.txtGold = menu.txtGoldBuyItem = Txt("GoldBuyItem", selectBody.transform);
        // The three owned-count Texts start empty.
        buyItem.txtCountHealth = Txt("CountHealth", selectBody.transform);
        buyItem.txtCountMana = Txt("CountMana", selectBody.transform);
        buyItem.txtCountShield = Txt("CountShield", selectBody.transform);
        // Item children: 3 bought mark, 4 price, 5 the icon that pops.
        buyItem.ListItem = new List<GameObject>();
        // The index is the id passed to _btnBuyItem: 0 Health, 1 Energy, 2 Shield.
        string[] items = { "Health", "Energy", "Shield" };
        for (int i = 0; i < items.Length; i++)
        {
            int id = i;
            // Each item is a Button whose click passes its copied index.
            var item = Btn("BuyItem" + items[i], selectBody.transform, () => buyItem._btnBuyItem(id)).gameObject;
            Obj(items[i] + "Frame", item.transform);
            Obj(items[i] + "Icon", item.transform);
            Obj(items[i] + "Glow", item.transform);
            Txt(items[i] + "Bought", item.transform, "bought", false);
            // The price "3000" is fixed text and sits at child 4.
            Txt(items[i] + "Price", item.transform, "3000");
            Obj(items[i] + "Pop", item.transform);
            // The label comes after the indexed children, as child 6.
            Word(items[i] + "Label", item.transform, items[i]);
            buyItem.ListItem.Add(item);
        }
        // Play gets a translated label and the lurch effect.
        var play = Btn("BtnPlay", selectBody.transform, menu._btnPlay).gameObject;
        Word("PlayLabel", play.transform, "Play");
        play.AddComponent<ButtonLurchController>();
        // The loading text is a hidden translated Word directly under the canvas.
        menu.LoadingToPlay = Word("LoadingToPlay", c, "Loading", false).gameObject;

        // ---------- daily login bonus: seven days ----------
        var bonus = Anim(Obj("DailyBonusContent", c, false));
        // The bonus screen starts inactive.
        menu.DailyBonusContent = bonus;
        Word("DailyBonusTitle", bonus.transform, "DailyBonus");
        menu.txtGoldDailyBonus = Txt("GoldDailyBonus", bonus.transform);
        // Its back button uses the same handler as the top bar's back button.
        menu.btnBackDailyBonus = Btn("BtnBackDailyBonus", bonus.transform, menu._btnBack).gameObject;
        // Day children: 0 frame, 1 today's frame, 2 icon, 3 reward, 4 marks (0 not received, 1 received), 5 claim.
        string[] dayRewards = { "+1000 gold", "+1 health", "+1 energy", "+2000 gold", "+1 health", "+1 shield", "+3000 gold" };
        // There is one entry per day, in day order.
        menu.ListItemDailyBonus = new List<GameObject>();
        for (int d = 0; d < BonusDays; d++)
        {
            // Copy for the claim lambda: day 1 passes 0, and day 7 passes 6.
            int day = d;
            string n = "Day" + (d + 1);
            // A day is a plain object; only its claim child is a button.
            var item = Obj(n, bonus.transform);
            Obj(n + "Frame", item.transform);
            Txt(n + "Today", item.transform, "today", false);
            Obj(n + "Icon", item.transform);
            // The reward text is fixed and comes from the array by index.
            Txt(n + "Reward", item.transform, dayRewards[d]);
            var marks = Obj(n + "Marks", item.transform);
            // NotReceived is active and Received hidden, so every day starts unclaimed.
            Obj(n + "NotReceived", marks.transform);
            Word(n + "Received", marks.transform, "Received", false);
            var claim = Btn(n + "Claim", item.transform, () => menu._btnReceive(day)).gameObject;
            Word(n + "ClaimLabel", claim.transform, "Receive");
            // Every claim button starts hidden.
            claim.SetActive(false);
            menu.ListItemDailyBonus.Add(item);
        }

        // ---------- daily tasks ----------
        var tasks = Obj("DailyTaskContent", c, false);
        // The task screen starts inactive, and its controller lives on it.
        menu.DailyTaskContent = tasks;
        var taskController = tasks.AddComponent<DailyTaskController>();
        Word("DailyTaskTitle", tasks.transform, "DailyTask");
        // The row prefab the controller instantiates per task.
        taskController.TaskGo = TaskRowPrefab();
        taskController.ListGOTask = new List<Sprite>();
        // Six entries, all null. Only the list's length is set here.
        for (int i = 0; i < 6; i++) taskController.ListGOTask.Add(null);
        // Task rows are placed under this list object.
        taskController.ParentTaskGO = Obj("TaskList", tasks.transform).transform;
        // The bonus bar is an Image on its own object.
        taskController.SlideBonus = Obj("TaskBonusBar", tasks.transform).AddComponent<Image>();
        // Milestone children: 0 locked, 1 reached, 2 glow, 3 claim button, 4 claimed, 5 effect.
        taskController.ListBonus = new List<GameObject>();
        // The milestone counts only name and label the items. The click passes 0, 1 or 2, so
        // TaskBonus3 passes 1.
        int[] milestones = { 1, 3, 5 };
        for (int b = 0; b < 3; b++)
        {
            int id = b;
            string n = "TaskBonus" + milestones[b];
            var item = Obj(n, tasks.transform);
            // The locked Text is active, for example "3 tasks". "ready" starts hidden.
            Txt(n + "Locked", item.transform, milestones[b] + " tasks");
            Txt(n + "Reached", item.transform, "ready", false);
            Obj(n + "Glow", item.transform, false);
            // The claim button is child 3, and its translated label sits inside it.
            Word(n + "ClaimLabel", Btn(n + "Claim", item.transform, () => taskController._btnGetBonus(id)).transform, "Receive");
            Word(n + "Claimed", item.transform, "Received", false);
            Obj(n + "Effect", item.transform, false);
            // Milestones are added in order, so ListBonus[i] pairs with _btnGetBonus(i).
            taskController.ListBonus.Add(item);
        }
        // The tasks close button reuses the menu's back handler.
        Word("CloseTasksLabel", Btn("BtnCloseTasks", tasks.transform, menu._btnBack).transform, "Back");

        // ---------- lucky spin ----------
        var spinPanel = Obj("PanelSpin", c, false);
        // The spin panel starts inactive.
        menu.PanelSpin = spinPanel;
        // SpinController is on its own active object under the canvas, outside the spin panel.
        var spin = Obj("SpinController", c).AddComponent<SpinController>();
        // canvass is given the canvas root's transform.
        spin.canvass = c;
        spin.StartDrop = Obj("StartDrop", spinPanel.transform).transform;
        Word("SpinTitle", spinPanel.transform, "Spin");
        spin.txtGold = Txt("SpinGold", spinPanel.transform);
        spin.txtHealth = Txt("SpinHealth", spinPanel.transform);
        spin.txtMana = Txt("SpinEnergy", spinPanel.transform);
        spin.txtShield = Txt("SpinShield", spinPanel.transform);
        // Each prize flies to its counter's own Transform.
        spin.tagetGold = spin.txtGold.transform;
        spin.tagetHealth = spin.txtHealth.transform;
        spin.tagetMana = spin.txtMana.transform;
        spin.tagetShield = spin.txtShield.transform;
        // The cooldown Text starts empty.
        spin.txtCooldownTime = Txt("SpinCooldown", spinPanel.transform);
        // The spin button: its EventTrigger gets ScaleButton's press entry, which a spin takes off and puts back.
        var spinButton = Btn("BtnGoldSpin", spinPanel.transform, spin._btnSpinGold);
        // The EventTrigger is added before ScaleButton, so it exists when ScaleButton arrives.
        spinButton.gameObject.AddComponent<EventTrigger>();
        spinButton.gameObject.AddComponent<ScaleButton>();
        spin.btnGoldSpin = spinButton;
        spin.txtbtnSpin = Txt("SpinPrice", spinButton.transform);
        // The price icon starts hidden.
        spin.Icontien = Obj("SpinPriceIcon", spinButton.transform, false);
        // Both the Button and its GameObject are kept.
        spin.btnWatchVideo = Btn("BtnWatchVideoSpin", spinPanel.transform, spin._btnWatchVideoToSpin);
        spin.btnWatchVideoGO = spin.btnWatchVideo.gameObject;
        Word("WatchVideoSpinLabel", spin.btnWatchVideoGO.transform, "WatchVideo");
        // The cooldown Text is a child of a hidden holder, and the holder is the field.
        var videoCooldown = Obj("VideoSpinCooldown", spinPanel.transform, false);
        Txt("VideoCooldown", videoCooldown.transform);
        spin.TimeCooldownSpinVideo = videoCooldown;
        // The spin back button reuses the menu's back handler.
        spin.btnBack = Btn("BtnBackSpin", spinPanel.transform, menu._btnBack).gameObject;
        Word("BackSpinLabel", spin.btnBack.transform, "Back");
        // The dim layer and chest effect start hidden.
        spin.FuzzySpin = Obj("FuzzySpin", spinPanel.transform, false);
        spin.ChessEF = Obj("ChestEffect", spinPanel.transform, false);
        spin.ListTranItem = new List<Transform>();
        // Slots SpinSlot1 to SpinSlot9 fill indices 0 to 8.
        for (int i = 1; i <= SpinSlots; i++) spin.ListTranItem.Add(Obj("SpinSlot" + i, spinPanel.transform).transform);
        // Small and big prizes share a kind, so their children have the same names, for example
        // GoldLit and GoldAmount.
        spin.ItemGoldSmall = SpinItemPrefab("ItemGoldSmall", "Gold");
        spin.ItemGoldBig = SpinItemPrefab("ItemGoldBig", "Gold");
        spin.ItemHealth = SpinItemPrefab("ItemHealth", "Health");
        spin.ItemHealthBig = SpinItemPrefab("ItemHealthBig", "Health");
        spin.ItemEnergy = SpinItemPrefab("ItemEnergy", "Energy");
        spin.ItemEnergyBig = SpinItemPrefab("ItemEnergyBig", "Energy");
        spin.ItemShield = SpinItemPrefab("ItemShield", "Shield");
        spin.ItemShieldBig = SpinItemPrefab("ItemShieldBig", "Shield");
        // Each drop prefab gets a DropSpin.
        spin.GoldDrop = DropPrefab("GoldDrop");
        spin.ItemHealthDrop = DropPrefab("ItemHealthDrop");
        spin.ItemHealthDropSmall = DropPrefab("ItemHealthDropSmall");
        spin.ItemEnergyDrop = DropPrefab("ItemEnergyDrop");
        spin.ItemEnergyDropSmall = DropPrefab("ItemEnergyDropSmall");
        spin.ItemShieldDrop = DropPrefab("ItemShieldDrop");
        spin.ItemShieldDropSmall = DropPrefab("ItemShieldDropSmall");
        // SpinRewardGO is a bare prefab.
        spin.SpinRewardGO = EngineHost.Prefab("SpinReward");

        // ---------- star chest of the map page ----------
        var starPanel = Obj("PanelStarCollect", c, false);
        // The star panel starts inactive.
        menu.PanelStarCollect = starPanel;
        Word("StarCollectTitle", starPanel.transform, "StarCollect");
        // StarCollectControler sits on the panel.
        var star = starPanel.AddComponent<StarCollectControler>();
        star.SlideStar = Obj("StarBar", starPanel.transform);
        // The bar starts empty.
        star.SlideStar.AddComponent<Image>().fillAmount = 0f;
        // Tiers are at 10, 20 and 30 stars.
        star.Taget1 = StarTier(starPanel.transform, 10);
        star.Taget2 = StarTier(starPanel.transform, 20);
        star.Taget3 = StarTier(starPanel.transform, 30);
        star.btnOpen = Btn("BtnOpenChest", starPanel.transform, star._btnGetBonus).gameObject;
        Word("OpenChestLabel", star.btnOpen.transform, "Receive");
        // The open button starts hidden.
        star.btnOpen.SetActive(false);
        star.GiftGO = Obj("Gift", starPanel.transform);
        star.GiftGO.AddComponent<Image>();
        // ListGift has three entries, all null.
        star.ListGift = new List<Sprite> { null, null, null };
        // Closing uses the star panel's own back handler.
        Word("CloseStarCollectLabel", Btn("BtnCloseStarCollect", starPanel.transform, menu._btnBackStarCollect).transform, "Back");

        // ---------- popups ----------
        var rate = Obj("PanelRate", c, false);
        // The rate popup starts inactive, with fixed "+3000" text.
        menu.PanelRate = rate;
        Txt("RateGold", rate.transform, "+3000");
        Word("RateLabel", Btn("BtnRate", rate.transform, menu._btnRate).transform, "Rate");
        Word("LaterLabel", Btn("BtnLaterRate", rate.transform, menu._btnLaterRate).transform, "Later");
        // The notification popup starts inactive.
        var note = Obj("PaneNotification", c, false);
        menu.PaneNotification = note;
        Word("NotificationTitle", note.transform, "Warning");
        // The message text is the translation of "NotEnoughGold".
        Word("NotificationText", note.transform, "NotEnoughGold");
        // The close lambda captures note and hides the panel directly, without going through the
        // menu controller.
        Word("CloseNotificationLabel", Btn("BtnCloseNotification", note.transform, () => note.SetActive(false)).transform, "Confirm");
        // The RewardController object is active, while its panel starts hidden.
        var rewardGo = Obj("RewardController", c);
        var reward = rewardGo.AddComponent<RewardController>();
        reward.PanelReward = Obj("PanelReward", rewardGo.transform, false);
        // The two reward Texts are indices 0 and 1.
        reward.ListTxtReward = new List<Text> { Txt("Reward1", reward.PanelReward.transform), Txt("Reward2", reward.PanelReward.transform) };
        Word("CloseRewardLabel", Btn("BtnCloseReward", reward.PanelReward.transform, reward._btnClose).transform, "Confirm");

        // ---------- the labels follow the language ----------
        language.descriptions = new List<Description>();
        // One Description per key holds every Text registered under it. For example, "Back"
        // gathers BackLabel, CloseTasksLabel, BackSpinLabel and CloseStarCollectLabel, four Texts
        // in all. Descriptions are in dictionary enumeration order, which does not promise call
        // order.
        foreach (var pair in s_Words)
            language.descriptions.Add(new Description { key = pair.Key, texts = pair.Value.ToArray() });
        // Clearing the dictionary makes a Word call outside Build fail at once.
        s_Words = null;
    }

    // ---------- prefabs ----------

    // A task row (DailyTaskController): 0 not done, 1 done, 2 icon frame (child 0 icon), 3 name,
    // 4 progress, 5 description, 6 claim (0 button, 1 received), 7 reward, 8 status.
    static GameObject TaskRowPrefab()
    {
        // Each row child is created in the index order named above.
        var row = EngineHost.Prefab("TaskRow");
        var t = row.transform;
        Obj("TaskNotDone", t);
        Obj("TaskDone", t, false);
        // The icon is child 0 of the frame and carries an Image.
        Obj("TaskIcon", Obj("TaskIconFrame", t).transform).AddComponent<Image>();
        Txt("TaskName", t);
        Txt("TaskProgress", t);
        Txt("TaskDescription", t);
        var claim = Obj("TaskClaim", t, false);
        // The claim button is a Text with a Button on the same object and no listener here.
        Txt("TaskClaimButton", claim.transform, "claim").gameObject.AddComponent<Button>();
        Txt("TaskReceived", claim.transform, "received", false);
        Txt("TaskReward", t);
        Txt("TaskStatus", t);
        return row;
    }

    // A wheel prize, instantiated as the slot's child 0 (SpinController.InstanceSpin, SelectItem):
    // 0 the roaming light, 1 the won glow, 2 icon, 3 amount.
    static GameObject SpinItemPrefab(string name, string kind)
    {
        // Children are created in the order the spin code indexes them.
        var item = EngineHost.Prefab(name);
        Obj(kind + "Lit", item.transform, false);
        Txt(kind + "Won", item.transform, "won", false);
        Obj(kind + "Icon", item.transform);
        Txt(kind + "Amount", item.transform);
        return item;
    }

    // The prize that flies to its counter after a spin.
    static GameObject DropPrefab(string name)
    {
        var drop = EngineHost.Prefab(name);
        // Every drop prefab carries a DropSpin.
        drop.AddComponent<DropSpin>();
        return drop;
    }

    // A star-chest tier: child 1 is the claimed mark.
    static GameObject StarTier(Transform parent, int stars)
    {
        // The count label is child 0, and the hidden translated "Received" mark is child 1.
        var tier = Obj("StarTier" + stars, parent);
        Txt("StarTier" + stars + "Label", tier.transform, stars + " stars");
        Word("StarTier" + stars + "Claimed", tier.transform, "Received", false);
        return tier;
    }

    static string HeroName(int id)
    {
        // A null list or no match falls through to the default. The first entry with id 3 and a
        // non-empty name wins; otherwise the result is "Hero 3".
        if (GameManager.ListDataCharacter != null)
            foreach (var data in GameManager.ListDataCharacter)
                if (data.ID == id && !string.IsNullOrEmpty(data.NameCharacter)) return data.NameCharacter;
        return "Hero " + id;
    }

    // ---------- small builders ----------

    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        // The object is made active first and then deactivated. Its children are still created
        // under it, but they stay inactive in the hierarchy.
        if (parent != null) go.transform.SetParent(parent);
        if (!active) go.SetActive(false);
        return go;
    }

    static Text Txt(string name, Transform parent, string text = "", bool active = true)
    {
        var t = Obj(name, parent, active).AddComponent<Text>();
        // The text is set right after adding the Text, so an empty string leaves it out of `show`.
        t.text = text;
        return t;
    }

    static Button Btn(string name, Transform parent, UnityAction onClick)
    {
        var b = Obj(name, parent).AddComponent<Button>();
        // Btn always attaches the given action, and returns the Button, not the GameObject.
        b.onClick.AddListener(onClick);
        return b;
    }

    static GameObject Anim(GameObject go)
    {
        // Returns the same object so calls can nest.
        go.AddComponent<Animator>();
        return go;
    }

    static RectTransform Rect(GameObject go, float width, float height)
    {
        // An existing RectTransform is reused, otherwise one is added. Then the size is set.
        var rt = go.GetComponent<RectTransform>();
        if (rt == null) rt = go.AddComponent<RectTransform>();
        rt.sizeDelta = new Vector2(width, height);
        return rt;
    }

    // A Text that ChangingLanguage fills with the translation of key.
    static Text Word(string name, Transform parent, string key, bool active = true)
    {
        // The label starts empty until ChangingLanguage fills it.
        var t = Txt(name, parent, "", active);
        List<Text> texts;
        // The first use of a key creates its list. Later uses append, so one key can collect many
        // Texts.
        if (!s_Words.TryGetValue(key, out texts)) s_Words[key] = texts = new List<Text>();
        texts.Add(t);
        return t;
    }
}
