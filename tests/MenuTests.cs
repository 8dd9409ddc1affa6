// The main menu's jobs, each played through the start's lines on a save made for it, then
// the rules they rest on. Times are moved by rewriting the stored times before a restart.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests drive the menu with Play commands ("tap", "wait", "key", "show"). They read results either
/// from the live GameManager.gameInfo (Info) or from the JSON stored under "Autosave" (Saved). A
/// Saved check therefore passes only once the change has been written to storage.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>Makes a save whose tutorial is done and today's login bonus taken, lets edit change it
    /// (GameManager.gameInfo / DataDaiLyTask, stored keys), then starts on it and waits for the menu.</summary>
    protected void OpenMenu(Action edit = null)
    {
        // Start comes before the edits so that the GameInfo and daily-task data they write into
        // are loaded.
        Start();
        StStorageLocal.SetCompleteTutorial(new Tutorial { currentLevelTutorial = LevelTutorial.End, isCompleteLevel = true });
        // Storing day 1 as claimed now keeps the login bonus off for tests not about it: the
        // theory below shows that a stored 1 at 2 hours offers nothing.
        StStorageLocal.SetValueDailyBonus(1);
        StStorageLocal.SetTimeDailyBonus(DateTime.Now);
        // The edit runs after these defaults so it can override them, as the login-bonus test does
        // by deleting both keys.
        if (edit != null) edit();
        // Edits made to Info go into the stored save here, and the restart in Reopen starts from
        // that stored save.
        GameManager.SaveData();
        Reopen();
    }


    protected void Reopen()
    {
        // LoadingTests sees the menu activate at about 3.8 s after a start on a finished tutorial,
        // so the 5 s wait leaves a margin.
        Restart();
        Play("wait 5");
    }

    /// <summary>
    /// Info may hold changes not yet saved; Saved parses a fresh copy of the stored JSON on each
    /// read.
    /// </summary>
    protected static GameInfo Info { get { return GameManager.gameInfo; } }
    protected static GameInfo Saved { get { return JsonUtility.FromJson<GameInfo>(PlayerPrefs.GetString("Autosave")); } }
    /// <summary>
    /// activeInHierarchy makes an object count as off while any parent is hidden; one active object
    /// with the name is enough.
    /// </summary>
    protected static bool On(string name) { return EngineHost.Objects.Any(g => g.name == name && g.activeInHierarchy); }

    /// <summary>Maps 0..count-1 won with the given stars (3 past the list), their quests saved as a win does.</summary>
    protected static void PassMaps(int count, params int[] stars)
    {
        for (int i = 0; i < count; i++)
        {
            // For PassMaps(11, 3, 2, 1), maps 0 to 10 are marked passed with stars 3, 2, 1, 3, 3,
            // …; stars beyond count are ignored.
            Info.ListMap.ListAllMap[i].IsPast = true;
            Info.ListMap.ListAllMap[i].Star = i < stars.Length ? stars[i] : 3;
            // An entry with only LevelComplete set marks just the first quest done, which is why
            // the preview test shows a star on Quest1 alone.
            StStorageLocal.SetString("StarMap" + i, JsonUtility.ToJson(new StarLevel { LevelComplete = true }));
        }
    }

    // ---------- 1. menu start ----------

    [Theory]
    [InlineData(499, "499", false, false)]
    [InlineData(2500, "2,500", false, true)]
    [InlineData(12345.5f, "12,345.5", true, true)]
    public void StartShowsFormattedGoldAndBadgesByState(float gold, string shown, bool spinBadge, bool heroBadge)
    {
        // Both spin times are set to now, so the free and video spins are off. Of the three cases
        // only 12345.5, above the 2500 paid-spin price, shows the spin badge, and the hero badge
        // appears from 2500 but not at 499.
        OpenMenu(() => { Info.Gold = gold; StStorageLocal.SetTimeSpin(DateTime.Now); StStorageLocal.SetTimeWatchSpin(DateTime.Now); });
        // Gold is shown with thousands separators and keeps a fractional part: 12345.5 appears as
        // "12,345.5".
        Assert.Contains("Gold: " + shown + "\n", Play("show"));
        Assert.Equal(spinBadge, On("NotifiSpin"));
        Assert.Equal(heroBadge, On("NotifiCharacter"));
        // No daily task is complete on this save; the daily-task test turns this badge on by
        // filling three tasks to their targets.
        Assert.False(On("NotifiDailyTask"));
    }

    [Theory]
    [InlineData(null, "MainContent", true)]
    [InlineData("ReturnListMap", "ListMapContent", false)]
    [InlineData("ReturnHero", "CharacterContent", true)]
    public void StartOpensThePanelTheSaveAsksForWithTheChosenHero(string key, string panel, bool model)
    {
        OpenMenu(() =>
        {
            // Hero 2 is owned and selected, so "ShownHero: Blaze" tells whether the hero model is
            // visible on the panel that opens.
            Info.ListChapHad.Add(new CharaterHave { ID = 2, Level = 1 });
            Info.IDChapSelect = 2;
            if (key != null) PlayerPrefs.SetInt(key, 1);
        });
        Assert.True(On(panel));
        Assert.Equal(model, Play("show").Contains("ShownHero: Blaze"));
        // The key is back to 0 after the start reads it, so the next start opens MainContent. With
        // no key, ReturnHero is checked to be 0 as well.
        Assert.Equal(0, PlayerPrefs.GetInt(key ?? "ReturnHero"));
    }

    [Fact]
    public void BackAndEscapeWalkOutAsBackDoes()
    {
        OpenMenu();
        var menu = MainMenuController.instance;
        // Back from the level preview returns to the map list, not to the main menu; one more Back
        // is needed for that.
        Play("tap BtnCampain", "wait 1", "tap Map1", "wait 1", "tap BtnBack", "wait 1");
        Assert.True(menu.ListMapContent.activeSelf && !menu.ContenSelectItem.activeSelf);
        Play("tap BtnBack", "wait 1", "tap BtnHero", "wait 1", "key Escape", "wait 1", "tap BtnSpin", "wait 1", "key Escape", "wait 1");
        Assert.True(menu.MainContent.activeSelf && !menu.CharacterContent.activeSelf && !menu.PanelSpin.activeSelf);
        // Escape first closes the open panel, and only on the main content does it request the app
        // to quit.
        Assert.False(Application.QuitRequested);
        Play("key Escape", "wait 0.1");
        Assert.True(Application.QuitRequested);
    }

    // ---------- 2. daily login bonus ----------

    [Fact]
    public void LoginBonusDay0PaysOnceOnANewSaveThenTheNextDayAfter24Hours()
    {
        // Deleting both bonus keys makes the save look new, so Day1 is offered; claiming it takes
        // the starting 2150 gold to 3150.
        OpenMenu(() => { PlayerPrefs.DeleteKey("ValueDailyBonus"); PlayerPrefs.DeleteKey("TimeDailyBonus"); });
        Play("tap Day1Claim", "wait 1");
        Assert.Equal(3150f, Saved.Gold);
        Assert.Equal(1, StStorageLocal.GetValueDailyBonus());
        // The Day1 button is off after the claim, so a second tap fails instead of paying again.
        Assert.StartsWith("error", Play("tap Day1Claim").Trim());
        Reopen();
        Assert.False(On("DailyBonusContent"));
        Play("tap BtnDailyBonus", "wait 1");
        Assert.True(On("Day1Received") && !On("Day1Claim"));
        // Back-dating the claim by 25 hours makes the next start offer Day2, which pays one health
        // and leaves gold at 3150.
        StStorageLocal.SetTimeDailyBonus(DateTime.Now.AddHours(-25));
        Reopen();
        Play("tap Day2Claim", "wait 1");
        Assert.Equal(1, Saved.CountHealth);
        Assert.Equal(3150f, Saved.Gold);
        Assert.Equal(2, StStorageLocal.GetValueDailyBonus());
    }

    // Stored next day and hours since the last claim -> the day offered at start (0: none).
    [Theory]
    [InlineData(1, 2, 0)]
    [InlineData(3, 30, 4)]
    [InlineData(3, 49, 1)]
    [InlineData(6, 47, 7)]
    public void LoginBonusOffersTheStoredDayWithin48HoursElseDay0(int next, int hours, int offered)
    {
        // The stored value counts claimed days: 3 at 30 hours offers Day4 and 6 at 47 hours offers
        // Day7. After 48 hours, 3 at 49 hours falls back to Day1, and 1 at 2 hours, claimed today,
        // offers nothing.
        OpenMenu(() => { StStorageLocal.SetValueDailyBonus(next); StStorageLocal.SetTimeDailyBonus(DateTime.Now.AddHours(-hours)); });
        for (int day = 1; day <= 7; day++) Assert.Equal(day == offered, On("Day" + day + "Claim"));
        Assert.Equal(offered != 0, On("DailyBonusContent"));
    }

    // ---------- 3. map list, 4. level preview and items, 11. play ----------

    [Fact]
    public void MapListPagesByTenShowingStarsLocksAndPressableMaps()
    {
        // Maps 0 to 10 are passed and map index 11 (button Map12) is the one in play, so the
        // campaign opens on the second page of ten, Mars.
        OpenMenu(() => { PassMaps(11, 3, 2, 1); Info.ListMap.ListAllMap[0].IsDuringPlay = false; Info.ListMap.ListAllMap[11].IsDuringPlay = true; });
        Play("tap BtnCampain", "wait 1");
        Assert.Contains("PlanetTitle: Planet Mars", Play("show"));
        Assert.True(On("Map12Playing") && On("Map13Lock") && !On("Map11Lock"));
        // Map13 is locked: tapping it opens no preview.
        Play("tap Map13", "wait 1");
        Assert.False(On("ContenSelectItem"));
        Play("tap Map12", "wait 1");
        // Map buttons are numbered from 1 and stored IDs from 0, so Map12 stores 11.
        Assert.Equal(11, StStorageLocal.GetValueIDMap());
        Assert.Contains("RewardMax: 1350", Play("show"));   // never passed: 500 and its first income
        Play("tap BtnBack", "wait 1", "tap BtnPrevPage", "wait 1");
        Assert.Contains("PlanetTitle: Planet Earth", Play("show"));
        Assert.False(On("BtnPrevPage"));
        // Page one shows each map's passed stars (3, 2, 1 for the first three) and marks Map10 as
        // a boss level.
        Assert.True(On("Map1Star3") && On("Map2Star2") && !On("Map2Star3") && On("Map3Star1") && !On("Map3Star2") && On("Map10Boss"));
        Play("tap Map2", "wait 1");
        Assert.Equal(1, StStorageLocal.GetValueIDMap());
        Assert.Contains("LevelTitle: Earth - Level 2", Play("show"));
        // The 31 maps fill four pages of ten, indexes 0 to 3, so three Next taps from page 0 reach
        // the last page, where Next is hidden.
        Play("tap BtnNextPage", "wait 1", "tap BtnNextPage", "wait 1", "tap BtnNextPage", "wait 1");
        Assert.Equal(3, ScrollListMap.IndexIDScroll);
        Assert.False(On("BtnNextPage"));
    }

    [Fact]
    public void LevelPreviewShowsQuestsAndMaxRewardAndItemsNeedMoreThan3000()
    {
        OpenMenu(() =>
        {
            PassMaps(1);
            Info.ListMap.ListAllMap[0].IsInComeFirst = true;
            // 6000 gold allows the first 3000-gold item but not the second, since buying needs
            // more than 3000 left.
            Info.Gold = 6000;
        });
        string screen = Play("tap BtnCampain", "wait 1", "tap Map1", "wait 1", "show");
        Assert.Contains("LevelTitle: Earth - Level 1\nQuest1Star: *\nQuest1Text: Complete the level\nQuest2Text: Finish with health above 50%.\nQuest3Text: Score at least 450 points", screen);
        Assert.Contains("RewardMax: 475", screen);   // 250 + 150 for the open quests, 75 later income
        Play("tap BuyItemHealth", "tap BuyItemEnergy");
        // After the health item, 3000 remains, which is not more than 3000, so the energy tap is
        // refused with a notification and mana stays 0.
        Assert.Equal(new[] { 3000f, 1, 0 }, new[] { Info.Gold, Info.CountHealth, Info.CountMana });
        Assert.True(On("PaneNotification"));
        Assert.Contains("CountHealth: +1", Play("show"));
    }

    [Fact]
    public void PlayLoadsTheGameForTheChosenMap()
    {
        OpenMenu(() => { PassMaps(1); Info.ListMap.ListAllMap[1].IsDuringPlay = true; });
        Play("tap BtnCampain", "wait 1", "tap Map2", "wait 1", "tap BtnPlay", "wait 0.5");
        Assert.True(On("LoadingToPlay"));
        Play("wait 2");
        Assert.Equal("[3]GamePlay", EngineHost.ActiveScene);
        Assert.Equal(1, StStorageLocal.GetValueIDMap());
    }

    // ---------- 5. heroes ----------

    [Fact]
    public void GoldHeroIsBoughtAtLevel1AndSelectedWhenGoldSuffices()
    {
        OpenMenu();
        // Hero4 costs more than the starting 2150 gold, so the buy tap shows the notification
        // instead of buying.
        Play("tap BtnHero", "wait 1", "tap Hero4", "tap BtnBuy");
        Assert.True(On("PaneNotification"));
        string screen = Play("tap BtnCloseNotification", "tap Hero2", "show");
        Assert.Contains("HeroHP: HP: 480 (+48)", screen);
        Assert.Contains("BuyPrice: 2000\nMoneyPrice: 1.99$", screen);
        Play("tap BtnBuy");
        // Hero 2 costs 2000, and 2150 − 2000 leaves 150; the bought hero starts at level 1 and
        // becomes the selected one.
        Assert.Equal(150f, Saved.Gold);
        Assert.Equal(2, Saved.IDChapSelect);
        Assert.Contains(Saved.ListChapHad, h => h.ID == 2 && h.Level == 1);
        Assert.True(On("Hero2Selected") && !On("Hero2Lock"));
    }

    [Fact]
    public void UpgradeTakesEachLevelsPriceUpTo16ThenShowsMax()
    {
        // From level 14 the two upgrades cost 4400 and 4700 and reach 16; a third tap through the
        // button field changes nothing.
        OpenMenu(() => { Info.Gold = 100000; Info.ListChapHad[0].Level = 14; });
        Play("tap BtnHero", "wait 1", "tap BtnUpgrade", "wait 1", "tap BtnUpgrade", "wait 1");
        Assert.Equal(100000f - 4400 - 4700, Saved.Gold);
        Assert.Equal(16, Saved.ListChapHad[0].Level);
        Play("tap MainMenuController._btnUpgradeCharacter", "wait 1");
        Assert.Equal(100000f - 4400 - 4700, Info.Gold);
        Assert.Contains("HeroName: Ranger ( +MAX)", Play("show"));
        Assert.False(On("BtnUpgrade"));
    }

    [Fact]
    public void VideoHeroUnlocksAtZeroVideosMoneyIsUnpaidHero5Hidden()
    {
        OpenMenu();
        Play("tap BtnHero", "wait 1", "tap Hero3");
        // Hero 3 needs three videos: the stored counter goes 2, 1, 0 and the hero is owned only
        // after the last one.
        for (int left = 2; left >= 0; left--)
        {
            Assert.DoesNotContain(Info.ListChapHad, h => h.ID == 3);
            Play("tap BtnWatchVideo");
            Assert.Equal(left, PlayerPrefs.GetInt("BuyPlayerVideo3"));
        }
        Assert.Equal(3, Saved.IDChapSelect);
        int asked = PurchaseInappHandler.mInstance.Requested.Count;
        Play("tap Hero4", "tap BtnBuyMoney", "wait 0.5");
        // A money purchase only sends the product id to the purchase handler; the hero is not
        // added until a purchase completes.
        Assert.Equal("lasersquad_heroes_pelsarex_499", PurchaseInappHandler.mInstance.Requested.Skip(asked).Single());
        Assert.DoesNotContain(Saved.ListChapHad, h => h.ID == 4);
        // For Hero5, neither buy button takes gold or sends a request, and its stats are hidden.
        string screen = Play("tap Hero5", "tap BtnBuy", "tap BtnBuyMoney", "show");
        Assert.Contains("HeroHP: HP: ??????", screen);
        Assert.Equal(asked + 1, PurchaseInappHandler.mInstance.Requested.Count);
        Assert.Equal(2150f, Saved.Gold);
    }

    // ---------- 6. lucky spin ----------

    // The prize marked won on the wheel: its kind (Gold, Health, Energy, Shield) and amount.
    static Tuple<string, int> Won()
    {
        // Each wheel slot's child 1 is a "<kind>Won" marker active only on the won prize, and
        // child 3 holds its "+amount". Single fails unless exactly one marker is active.
        var item = SpinController.instance.ListTranItem.Select(t => t.GetChild(0)).Single(i => i.GetChild(1).gameObject.activeSelf);
        return Tuple.Create(item.GetChild(1).name.Replace("Won", ""), int.Parse(item.GetChild(3).GetComponent<Text>().text.TrimStart('+')));
    }

    static int[] Stock(GameInfo g) { return new[] { (int)g.Gold, g.CountHealth, g.CountMana, g.CountShield }; }

    static void AssertPaid(int[] before, Tuple<string, int> prize)
    {
        // The kind's place in this array matches Stock's order, so only that resource rises and
        // the others must stay as they were.
        int k = Array.IndexOf(new[] { "Gold", "Health", "Energy", "Shield" }, prize.Item1);
        before[k] += prize.Item2;
        Assert.Equal(before, Stock(Saved));
    }

    [Fact]
    public void FreeSpinLandsOnAWheelLaidOutFromTheDataAndSavesItsPrize()
    {
        OpenMenu();
        Play("tap BtnSpin", "wait 1.5");
        // Ordinal ordering puts "+10000" before "+2", which is why the expected list is not in
        // numeric order.
        var amounts = SpinController.instance.ListTranItem.Select(t => t.GetChild(0).GetChild(3).GetComponent<Text>().text).OrderBy(s => s, StringComparer.Ordinal);
        Assert.Equal(new[] { "+1", "+1", "+1", "+1000", "+10000", "+2", "+2500", "+3", "+500" }, amounts);
        Assert.Contains("SpinPrice: FREE", Play("show"));
        int[] before = Stock(Saved);
        // The wheel is given 9 s to stop before the prize is read.
        Play("tap BtnGoldSpin", "wait 9");
        AssertPaid(before, Won());
        Assert.Contains("SpinPrice: 2500", Play("show"));
        // A free spin stores its time, which turns the next price into 2500.
        Assert.True((DateTime.Now - StStorageLocal.GetTimeSpin()).TotalMinutes < 1);
    }

    [Theory]
    [InlineData(2500, false)]
    [InlineData(2501, true)]
    public void PaidSpinTakes2500OnlyFromMoreThan2500(float gold, bool spins)
    {
        // TimeSpin now takes the free spin away, so the tap must pay. Exactly 2500 is refused, and
        // 2501 spins and leaves 1.
        OpenMenu(() => { Info.Gold = gold; StStorageLocal.SetTimeSpin(DateTime.Now); });
        Play("tap BtnSpin", "wait 1.5", "tap BtnGoldSpin");
        Assert.Equal(!spins, On("PaneNotification"));
        Assert.Equal(spins ? gold - 2500 : gold, Info.Gold);
        if (!spins) return;
        int[] before = Stock(Info);
        Play("wait 9");
        AssertPaid(before, Won());
    }

    // A free spin taken on a new day, less than 24 h after the last one, is the day's free spin too.
    [Fact]
    public void FreeSpinComesOncePerDayAcrossRestarts()
    {
        // The last spin is one minute before today's midnight: less than 24 hours ago but on the
        // previous day, so today's free spin is still due.
        OpenMenu(() => StStorageLocal.SetTimeSpin(DateTime.Today.AddMinutes(-1)));
        Play("tap BtnSpin", "wait 1.5", "tap BtnGoldSpin", "wait 9");
        Reopen();
        Play("tap BtnSpin", "wait 1.5");
        Assert.False(SpinController.instance.isEnbleFree);
        Assert.Contains("SpinPrice: 2500", Play("show"));
    }

    [Fact]
    public void VideoSpinComesEvery30Minutes()
    {
        DateTime spun = DateTime.Now;
        // Spinning now rules out the free daily spin. A video spin watched 29 minutes ago is still
        // cooling down, so its button stays hidden until the time is moved to 31 minutes.
        OpenMenu(() => { StStorageLocal.SetTimeSpin(spun); StStorageLocal.SetTimeWatchSpin(DateTime.Now.AddMinutes(-29)); });
        Play("tap BtnSpin", "wait 1.5");
        Assert.False(On("BtnWatchVideoSpin"));
        StStorageLocal.SetTimeWatchSpin(DateTime.Now.AddMinutes(-31));
        Play("wait 2.5", "tap BtnWatchVideoSpin", "wait 1.5");
        Assert.Contains("SpinPrice: FREE", Play("show"));
        Assert.True(On("VideoSpinCooldown") && !On("BtnWatchVideoSpin"));
        Play("tap BtnGoldSpin", "wait 9");
        Assert.Equal(spun, StStorageLocal.GetTimeSpin());   // the daily timer stays
    }

    // ---------- 7. daily tasks ----------

    [Fact]
    public void CompletedTaskAndMilestonesPayOnceEach()
    {
        // Filling the first three active tasks to their targets makes them claimable and turns on
        // the menu badge.
        OpenMenu(() => { foreach (var t in GameManager.DataDaiLyTask.ListTaskActive.Take(3)) t.CurrentValue = (int)t.TargetValuer; });
        Assert.True(On("NotifiDailyTask"));
        var tasks = GameManager.DataDaiLyTask.ListTaskActive;
        string screen = Play("tap BtnMission", "wait 1", "show");
        foreach (var t in tasks) Assert.Contains("TaskProgress: " + t.CurrentValue + "/" + t.TargetValuer, screen);
        Play("tap TaskClaimButton", "wait 0.1");
        Assert.Equal(2150f + tasks[0].Reward, Saved.Gold);
        // Claiming pays the first task's reward and leaves the two other claim buttons active.
        Assert.Equal(2, EngineHost.Objects.Count(g => g.name == "TaskClaimButton" && g.activeInHierarchy));
        // Bonus1 is tried twice, by name and through the field's first button, and Bonus5 once.
        // Gold rises by 500 only once and one health arrives, while Bonus5 stays unclaimed.
        Play("tap TaskBonus1Claim", "tap DailyTaskController._btnGetBonus 0", "tap TaskBonus5Claim", "wait 0.1");
        Assert.Equal(2150f + tasks[0].Reward + 500, Saved.Gold);
        Assert.Equal(1, Saved.CountHealth);
        Assert.True(StStorageLocal.GetDataDailyTask().isReviceBonus1 && On("TaskBonus1Claimed") && !On("TaskBonus5Claimed"));
    }

    // ---------- 8. star chest ----------

    [Fact]
    public void StarTiersOfAPagePayInOrderOnceEach()
    {
        // Ten maps at 3 stars fill page one's 30-star bar.
        OpenMenu(() => PassMaps(10));
        Play("tap BtnCampain", "wait 1", "tap BtnStarCollect", "wait 1.5");
        Assert.Equal(1f, EngineHost.Objects.Single(g => g.name == "StarBar").GetComponent<Image>().fillAmount);   // 30 of 30 stars
        // The three tiers pay in turn: 2150 + 500 = 2650, then +1000 = 3650, then +3500 = 7150.
        // Each tier is stored as StarCollect0-1 to 0-3.
        foreach (float gold in new[] { 2650f, 3650f, 7150f })
        {
            Play("tap BtnOpenChest", "wait 0.1");
            Assert.Equal(gold, Saved.Gold);
        }
        Assert.False(On("BtnOpenChest"));
        Assert.Equal(new[] { 1, 1, 1 }, new[] { 1, 2, 3 }.Select(t => PlayerPrefs.GetInt("StarCollect0-" + t)));
        // The second page has no stars, so it offers no chest and shows nothing as claimed.
        Play("tap BtnCloseStarCollect", "tap BtnNextPage", "wait 1", "tap BtnStarCollect", "wait 1.5");
        Assert.True(ScrollListMap.IndexIDScroll == 1 && !On("BtnOpenChest"));
        Assert.DoesNotContain("Claimed", Play("show"));
    }

    // ---------- 9. shop, 10. settings ----------

    [Fact]
    public void ShopTabsSwitchAndFreeGoldVideoPays300()
    {
        OpenMenu();
        var menu = MainMenuController.instance;
        Play("tap BtnShopGold", "wait 1", "tap TabItem");
        Assert.True(menu.PanelItem.activeSelf && !menu.PanelGoldShop.activeSelf && On("ImgItemOn"));
        // The free-gold video pays 300 at once: 2150 + 300 = 2450, shown as "2,450".
        Play("tap TabGold", "tap BtnFreeGold", "wait 0.1");
        Assert.True(menu.PanelGoldShop.activeSelf && !menu.PanelItem.activeSelf);
        Assert.Equal(2450f, Saved.Gold);
        Assert.Contains("Gold: 2,450\n", Play("show"));
        Assert.Contains("Reward1: 300", Play("show"));
    }

    [Fact]
    public void SettingsFlipMusicSoundAndLanguage()
    {
        OpenMenu();
        Play("tap BtnSetting", "wait 1", "tap BtnMusic", "tap BtnSound");
        Assert.True(On("MusicOff") && On("SoundOff") && !On("MusicOn"));
        // Turning sound off also mutes the sfx source, beside clearing both static flags.
        Assert.False(SoundController._isMusic || SoundController._isSound || !SoundController.instance.sfxSound.mute);
        Play("tap BtnMusic", "tap LanguageRussian");
        Assert.True(SoundController._isMusic && On("RussianChecked") && !On("EnglishChecked"));
        Assert.Contains("ShopLabel: Магазин", Play("show"));
        Assert.Equal(1, PlayerPrefs.GetInt("Language"));
        Play("tap LanguageEnglish");
        Assert.Contains("ShopLabel: Shop", Play("show"));
    }

    [Fact]
    public void RatePays3000OnceAndLaterOnlyHides()
    {
        // A stored Rate of 1 opens the rate panel at start; Later hides it without paying.
        OpenMenu(() => PlayerPrefs.SetInt("Rate", 1));
        Assert.True(On("PanelRate"));
        Play("tap BtnLaterRate");
        Assert.False(On("PanelRate"));
        PlayerPrefs.SetInt("Rate", 1);
        Reopen();
        Play("tap BtnRate");
        // Rating pays 3000 once: 2150 + 3000 = 5150. At a later start with Rate again 1, no panel
        // opens and nothing more is paid.
        Assert.Equal(5150f, Saved.Gold);
        PlayerPrefs.SetInt("Rate", 1);
        Reopen();
        Assert.False(On("PanelRate"));
        Assert.Equal(5150f, Saved.Gold);
    }

    [Fact]
    public void ResetGameClearsTheSaveAndStartsAtLoading()
    {
        // Gold is set to 9999 so that the 2150 after the reset shows that the starting save was
        // written again.
        OpenMenu(() => Info.Gold = 9999);
        Play("tap BtnSetting", "wait 1", "tap BtnResetGame", "wait 0.1");
        Assert.Equal("[1]Loading", EngineHost.ActiveScene);
        Assert.Equal(2150f, Saved.Gold);
        // The reset also removes the login-bonus key and the tutorial's completion, so the game
        // starts at loading as a new player.
        Assert.False(PlayerPrefs.HasKey("ValueDailyBonus") || StStorageLocal.GetCompleteTutorial().isCompleteLevel);
    }
}
