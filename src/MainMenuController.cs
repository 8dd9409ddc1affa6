/*
 * Runs the main menu scene. It switches between the main screen and the hero, shop, settings,
 * daily bonus, daily task, spin and map panels, copies saved progress from GameManager into labels
 * and icons, and applies purchases, upgrades and rewards before saving. Button handlers set
 * private is* screen flags and start paired hide and show coroutines, which play Animator states
 * and toggle content roots after fixed waits. _btnBack and the Escape key read those flags to
 * choose where to return, or quit when none is set. Ad and purchase callbacks are queued and run
 * in Update, which also refreshes badges each frame and moves a first-run tutorial through
 * PlayerDie, clickBack, ClickCampain and End.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using SimpleJSON;
using System;
using System.Text.RegularExpressions;

/// <summary>
/// Many methods reach into the Inspector-wired objects by fixed child index (GetChild(0) to
/// GetChild(5)). The child order inside hero list items, map buttons, daily bonus slots and the
/// back button is therefore part of the contract: reordering those children changes which icon each
/// SetActive call toggles.
/// </summary>
public class MainMenuController : MonoBehaviour
{
    #region Variable
    /// <summary>
    /// Set in Start only while still null, so the first controller to start keeps the static slot.
    /// Nothing in this class clears it again.
    /// </summary>
    public static MainMenuController instance;
    /// <summary>
    /// Content roots that the DelayShow coroutines switch on and off as a set. Settings, daily
    /// task, spin and daily bonus keep MainContent or another root active underneath, so more than
    /// one root can be on at once.
    /// </summary>
    public GameObject MainContent;
    public GameObject CharacterContent;
    public GameObject SettingContent;
    public GameObject ShopContent;
    public GameObject DailyBonusContent;
    public GameObject DailyTaskContent;
    public GameObject ListMapContent;
    public GameObject ContenSelectItem;
    public GameObject PanelSpin;
    public GameObject PaneNotification;
    public GameObject PanelStarCollect;
    public GameObject PanelRate;
    /// <summary>
    /// Hero model prefabs. The one whose InfoCharacter.ID equals GameManager.gameInfo.IDChapSelect
    /// is instantiated at the world origin into CharacterIsShow. If no prefab carries that ID, the
    /// rebuild blocks destroy the old model and create none.
    /// </summary>
    public List<GameObject> ListChapOnMenu;
    #region Notification
    /// <summary>
    /// Badge objects lit or cleared every frame by CheckNotifi.
    /// </summary>
    [Header("Notification")]
    public GameObject NotifiSpin;
    public GameObject NotifiCharacter;
    public GameObject NotifiDailyTask;
    public GameObject NotifiDailyBonus;
    #endregion
    #region Main
    /// <summary>
    /// Gold labels. Most writers use the format {0:#,##0.##}, which groups thousands and keeps at
    /// most two fraction digits, so 12345.5 shows as 12,345.5 under a culture with comma grouping.
    /// </summary>
    [Header("Main")]
    public Text txtGold;
    public Text txtGoldBuyItem;
    /// <summary>
    /// The back button has two looks. The main screen shows child 1 and the other panels show child
    /// 0. DelayShowSpin and DelayShowMission hide the whole button.
    /// </summary>
    public GameObject btnBack;
    /// <summary>
    /// Overlay turned on by _btnPlay while the gameplay scene loads in the background.
    /// </summary>
    public GameObject LoadingToPlay;
    #endregion
    #region Character
    /// <summary>
    /// Stat labels written by LoadInfoHeroToUI with rich-text color tags. While an upgrade tween
    /// runs, the ChangeValue callbacks overwrite them at each step.
    /// </summary>
    [Header("Character")]
    public Text txtNameCharacter;
    public Text txtHpCharacter;
    public Text txtDamageCharacter;
    public Text txtEnergy;
    public Text txtSkillCharacter;
    public Image ImSkill1;
    public Image ImSkill2;
    public Text txtUpgrade;
    public Text txtBuy;
    public Text txtWatchVideo;
    public Text txtBuyMoney;
    /// <summary>
    /// LoadInfoHeroToUI shows only the buttons that fit ownership, price type and level.
    /// imageUpgarde takes the place of btnUpgrade once the hero is at MaxLevelPlayer.
    /// </summary>
    public GameObject btnUpgrade;
    public GameObject btnBuy;
    public GameObject btnWatchVideo;
    public GameObject btnBuyMoney;
    public GameObject imageUpgarde;
    /// <summary>
    /// Hero list entries. CheckNotifi indexes them in the same order as
    /// GameManager.ListDataCharacter. By the code that toggles them: child 1 marks the selected
    /// hero, child 2 shows while a hero is not owned, child 3 is the upgrade badge, and child 4
    /// marks the hero being viewed.
    /// </summary>
    public List<GameObject> LstItemCharacter;

    /// <summary>
    /// Hero shown on the character panel, built at its owned level or at level 1 if not owned. The
    /// buy, upgrade, downgrade, watch and select handlers all act on it. It differs from
    /// IDChapSelect while an unowned hero is being previewed.
    /// </summary>
    Character _currCharacter;
    #endregion
    #region Shop
    /// <summary>
    /// On and off tab images for the gold and item tabs of the shop. The tab handlers swap both
    /// pairs together with their panels.
    /// </summary>
    [Header("Shop")]
    public GameObject imgGoldOn;
    public GameObject imgGoldOff;
    public GameObject imgItemOn;
    public GameObject imgItemOff;
    public GameObject PanelGoldShop;
    public GameObject PanelItem;

    #endregion
    #region Setting
    /// <summary>
    /// Music and sound toggle icons. DelayShowSetting and the toggle handlers keep them matched to
    /// SoundController._isMusic and _isSound.
    /// </summary>
    [Header("Setting")]
    public GameObject imgSoundOn;
    public GameObject imgSoundOff;
    public GameObject imgMusicOn;
    public GameObject imgMusicOff;
    /// <summary>
    /// Language rows. A row's list index equals the language value passed to LanguageManager, and
    /// child 0 of each row is the check mark.
    /// </summary>
    public List<GameObject> ListItemLanguage;
    #endregion
    #region ListMapButton
    /// <summary>
    /// Map buttons. LoadListMap matches each button's list index against map IDs, so button i shows
    /// the map whose ID is i.
    /// </summary>
    [Header("ListMapButton")]
    public List<GameObject> ListMapButtonGO;
    #endregion
    #region DailyBonus
    /// <summary>
    /// Daily bonus slots, indexed 0 to 6 to match the slot value passed to LoadDailyBonus and
    /// _btnReceive.
    /// </summary>
    [Header("DailyBonus")]
    public Text txtGoldDailyBonus;
    public GameObject btnBackDailyBonus;
    public List<GameObject> ListItemDailyBonus;
    #endregion
    #region Tutorial
    /// <summary>
    /// Tutorial highlights. A button is reparented under LayerFuzzy so that it renders as part of
    /// the overlay above the dim layer, then moved back under the layer's parent when the step
    /// ends. Child 0 of each highlighted button is its pointer.
    /// </summary>
    [Header("Tutorial")]
    public GameObject btnHero;
    public GameObject btnEndless;
    public GameObject btnCampain;
    public GameObject btnClickBuyItem;
    public GameObject btnClickGotoPlay;
    /// <summary>
    /// Dim layers for the hero and campaign steps (LayerFuzzy), the upgrade step
    /// (LayerrFuzzyCharacter) and the back-button step (LayerFuzzyBack).
    /// </summary>
    public GameObject LayerFuzzy;
    public GameObject LayerrFuzzyCharacter;
    public GameObject LayerFuzzyBack;
    #endregion
    /// <summary>
    /// ///////////////////////////////////////////////////PARENT//////////////////////////////////////////////////////////
    /// </summary>
    public GameObject bgTopLeft;
    /// <summary>
    /// Animated widget groups. Show coroutines play the "In" state on each member and hide
    /// coroutines play "Out", some with 0.01 to 0.03 s waits between items to stagger them.
    /// </summary>
    public GameObject bgBotRight;
    public List<GameObject> ListMainTop;
    public List<GameObject> ListMainRight;
    public List<GameObject> ListMainLeft;

    /// <summary>
    /// Widget groups animated in and out by the character, select item, shop, settings and map
    /// coroutines.
    /// </summary>
    public List<GameObject> ListCharacter;
    public List<GameObject> ListItem;
    public GameObject ListShop;
    public List<GameObject> ListSetting;
    public List<GameObject> ListMap;
    /// <summary>
    /// Star collection button. It is shown only by DelayShowListMap, and the other show coroutines
    /// hide it again.
    /// </summary>
    public GameObject btnStarColect;
    public Text txtStatCollert;

    /// <summary>
    /// Callbacks from the ad and purchase handlers are queued here and run in Update, so reward
    /// code touches Unity objects only from the main thread. The queue is locked on both sides,
    /// since the handlers may call back from another thread.
    /// </summary>
    public System.Collections.Generic.Queue<System.Action> ExecuteOnMainThread = new System.Collections.Generic.Queue<System.Action>();

    /// <summary>
    /// The live instance of the selected hero model. It is created by LoadDataFirtToGui and
    /// replaced when the selected ID changes. The show coroutines call SetActive on it, so it must
    /// exist before any of them runs.
    /// </summary>
    [HideInInspector]public GameObject CharacterIsShow;
    
    /// <summary>
    /// Screen flags read by _btnBack and the Escape key. Show paths set their flag at once. Hide
    /// coroutines clear theirs only after a 0.4 s wait. DelayShowMain clears most of them as soon
    /// as it starts.
    /// </summary>
    private bool isMain;
    private bool isCharacter;
    private bool isSetting;
    private bool isShop;
    private bool isShopItem;
    private bool isDailyBonus;
    private bool isDailyTask;
    private bool isListMap;
    private bool isSelectItem;
    private bool isEndLess;
    private bool isSpin;
    /// <summary>
    /// Index of the checked language row. The row loops in _btnSelectLanguage and DelayShowSetting
    /// record it.
    /// </summary>
    private int valueLanguage;

    /// <summary>
    /// Stat values last shown. The next upgrade tween starts from these so the numbers roll from
    /// the old value to the new one, and every display path rewrites them to the values it just
    /// showed.
    /// </summary>
    private float currentHP;
    private float currentATK;
    private float currentATKSP;
    private float currentEnergy;
    /// <summary>
    /// charSecond is the viewed hero at its owned level and charFirst the same hero one level
    /// higher. Their difference is the green "(+n)" gain beside each stat, and the ChangeValue
    /// callbacks reuse charFirst during tweens.
    /// </summary>
    private Character charFirst = new Character();
    private Character charSecond = new Character();
    /// <summary>
    /// One-shot guards, so Update starts the clickBack and ClickCampain tutorial steps once each
    /// even though it checks them every frame.
    /// </summary>
    private bool DelayClickBack;
    private bool clicCamp;
    /// <summary>
    /// Scratch results for one CheckNotifi pass. Both are reset at the start of each pass so a
    /// badge turns off once nothing qualifies.
    /// </summary>
    private bool isActiveNotiTask;
    private bool isActiveNotifiCharacter;
    /// <summary>
    /// Daily bonus slot whose claimed mark Scale resizes. It stays -1 until _btnReceive sets it,
    /// and Scale is only started after that.
    /// </summary>
    private int CurrentItem = -1;
    #endregion
    #region Unity method
    /// <summary>
    /// Every other method reads GameManager statics. When GameManager.instance is null the scene
    /// hands control back to the loading scene instead.
    /// </summary>
    void Awake()
    {
        if (GameManager.instance == null)
        {
            SceneManager.LoadScene("[1]Loading");
            // Off, so Start and Update do not run on the missing manager before the scene changes.
            enabled = false;
            return;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Assigned here rather than in Awake, so a controller disabled in Awake never registers.
        if (instance == null)
        {
            instance = this;
        }
        // Order matters. LoadDataFirtToGui creates CharacterIsShow, which the show coroutines
        // started below dereference, and LoadDataInfoCharacter fills _currCharacter before the
        // character panel can open.
        LoadDataFirtToGui();
        LoadDataInfoCharacter();
        LoadGoldAndDiamondOfGame();
        // A tutorial stopped at PlayerDie wins over the saved return flags. The main screen opens
        // with the hero button highlighted.
        if (!GameManager.instance.currentTut.isCompleteLevel
            && GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.PlayerDie)
        {
            ShowTagetToBtnHeRo();
        }
        else
        {
            // Return flags saved by another scene choose the panel to reopen. The list map is
            // checked before the hero panel, and DelayShowListMap and DelayShowCharacter clear
            // both flags once they run.
            if (StStorageLocal.GetReturnListMap())
            {
                if (!isListMap)
                {
                    // DelayHideMain animates the main widgets out while DelayShowListMap waits 0.5
                    // s before swapping content, so the two overlap without explicit chaining.
                    StartCoroutine(DelayHideMain());
                    StartCoroutine(DelayShowListMap());
                    isListMap = true;
                    LoadGoldAndDiamondOfGame();
                }
            }
            else if (StStorageLocal.GetReturnHero())
            {
                if (!isCharacter)
                {
                    StartCoroutine(DelayHideMain());
                    StartCoroutine(DelayShowCharacter());
                    isCharacter = true;
                }
            }
            else
            {
                // The daily bonus opens by itself only after the tutorial is complete.
                // CheckDailyBonus(true) opens it only when a slot can be claimed.
                if (GameManager.instance.currentTut.isCompleteLevel)
                {
                    CheckDailyBonus(true);
                }
                // LoadDailyBonus sets isDailyBonus synchronously, so this check knows in the same
                // frame whether the bonus panel took over. If it did, the main screen is not
                // started here.
                if (!isDailyBonus)
                {
                    StartCoroutine(DelayShowMain());
                }
            }
        }
        // Badges start hidden. CheckNotifi in the next Update lights those that apply.
        NotifiCharacter.SetActive(false);
        NotifiDailyBonus.SetActive(false);
        NotifiDailyTask.SetActive(false);
        NotifiSpin.SetActive(false);
        // The main menu music starts here, after the panel branches above.
        SoundController.instance.PlayMusicBg(SoundController.instance.PanelMain);
    }
    void Update()
    {
        // Every queued action runs while the lock is held, so a callback thread trying to enqueue
        // waits until the drain finishes. Actions run in the order they were queued.
        lock (ExecuteOnMainThread)
        {
            while (ExecuteOnMainThread.Count > 0)
            {
               ExecuteOnMainThread.Dequeue().Invoke();
            }
        }
        // Runs every frame, so badges follow current gold and task data without explicit refresh
        // calls from the handlers.
        CheckNotifi();
        // Escape follows the same rule as _btnBack: quit when no panel flag is set, otherwise go
        // back one level.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!isCharacter
            && !isSetting
            && !isShop
            && !isDailyBonus
            && !isDailyTask
            && !isListMap
            && !isSelectItem
            && !isEndLess
            && !isSpin)
            {
                Application.Quit();
            }
            else
            {
                _btnBack();
            }
        }

        // Tutorial steps advanced by polling. clickBack starts DelayFuzzyBack once, and that
        // coroutine moves the state to ClickCampain straight away, so on the next frame the second
        // check runs ShowFuzzyCamp once as well.
        if (!GameManager.instance.currentTut.isCompleteLevel)
        {
            if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.clickBack
                && !DelayClickBack)
            {
                DelayClickBack = true;
                StartCoroutine(DelayFuzzyBack());
            }
            if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.ClickCampain
                && !clicCamp)
            {
                clicCamp = true;
                ShowFuzzyCamp();
            }
        }
    }
    #endregion

    #region Local method
    /// <summary>
    /// Recomputes the spin, hero and daily task badges from shared game data every frame. It also
    /// writes CountTaskComplete and the tasks' Accomplished flags back into
    /// GameManager.DataDaiLyTask.
    /// </summary>
    void CheckNotifi()
    {
        isActiveNotiTask = false;
        isActiveNotifiCharacter = false;
        // Spin badge: on while a free or bonus spin is available, or while gold is above 2500. For
        // example, exactly 2500 gold leaves it off unless a spin is ready.
        if (SpinController.instance.isEnbleFree
            || SpinController.instance.isBonusSpin)
        {
            NotifiSpin.SetActive(true);
        }
        else if (GameManager.gameInfo.Gold > 2500f)
        {
            NotifiSpin.SetActive(true);
        }
        else
        {
            NotifiSpin.SetActive(false);
        }
        // Hero badge: for each hero data entry that is owned and below MaxLevelPlayer, gold is
        // compared with the upgrade price at index Level-1, so a level 1 hero uses element 0. The
        // break only leaves the inner loop, so later heroes are still checked.
        for (int i = 0; i < GameManager.ListDataCharacter.Count; i++)
        {
            for (int j = 0; j < GameManager.gameInfo.ListChapHad.Count; j++)
            {
                if (GameManager.gameInfo.ListChapHad[j].ID == GameManager.ListDataCharacter[i].ID)
                {
                    if (GameManager.gameInfo.ListChapHad[j].Level < GameManager.MaxLevelPlayer)
                    {
                        if (GameManager.gameInfo.Gold >= GameManager.ListDataCharacter[i].PriceGoldUpgradeOnLevel[GameManager.gameInfo.ListChapHad[j].Level - 1])
                        {
                            NotifiCharacter.SetActive(true);
                            isActiveNotifiCharacter = true;
                            // LstItemCharacter is indexed with the data index i, so the list must
                            // follow ListDataCharacter order. LoadContentListCharacter clears this
                            // child 3 badge, and this loop lights it again on the next frame while
                            // the upgrade is still affordable.
                            LstItemCharacter[i].transform.GetChild(3).gameObject.SetActive(true);
                            break;
                        }
                    }
                }
            }
        }
        // NotifiCharacter is switched off only when no hero qualified during this pass.
        if (!isActiveNotifiCharacter)
        {
            NotifiCharacter.SetActive(false);
        }
        // Recomputed from zero every frame, so the count tracks current task progress.
        GameManager.DataDaiLyTask.CountTaskComplete = 0;
        for (int i = 0; i < GameManager.DataDaiLyTask.ListTaskActive.Count; i++)
        {
            if (GameManager.DataDaiLyTask.ListTaskActive[i].CurrentValue >= GameManager.DataDaiLyTask.ListTaskActive[i].TargetValuer)
            {
                GameManager.DataDaiLyTask.CountTaskComplete++;
            }
        }
        // Tier rewards pair 1, 3 and 5 completed tasks with isReviceBonus1 to 3. For example, with
        // 3 tasks done and only bonus 1 received, the second check lights the badge.
        if (GameManager.DataDaiLyTask.CountTaskComplete >= 1 && !GameManager.DataDaiLyTask.isReviceBonus1)
        {
            NotifiDailyTask.SetActive(true);
            isActiveNotiTask = true;
        }
        if (GameManager.DataDaiLyTask.CountTaskComplete >= 3 && !GameManager.DataDaiLyTask.isReviceBonus2)
        {
            NotifiDailyTask.SetActive(true);
            isActiveNotiTask = true;
        }
        if (GameManager.DataDaiLyTask.CountTaskComplete >= 5 && !GameManager.DataDaiLyTask.isReviceBonus3)
        {
            NotifiDailyTask.SetActive(true);
            isActiveNotiTask = true;
        }
        // Marks each finished, unreceived task as Accomplished. The flag is not cleared here, so
        // the next loop keeps the badge lit until the task's Received becomes true.
        for (int i = 0; i < GameManager.DataDaiLyTask.ListTaskActive.Count; i++)
        {
            if (!GameManager.DataDaiLyTask.ListTaskActive[i].Received
                && GameManager.DataDaiLyTask.ListTaskActive[i].CurrentValue >= GameManager.DataDaiLyTask.ListTaskActive[i].TargetValuer)
            {
                GameManager.DataDaiLyTask.ListTaskActive[i].Accomplished = true;
                isActiveNotiTask = true;
            }
        }
        for (int i = 0; i < GameManager.DataDaiLyTask.ListTaskActive.Count; i++)
        {
            if (GameManager.DataDaiLyTask.ListTaskActive[i].Accomplished
                && !GameManager.DataDaiLyTask.ListTaskActive[i].Received)
            {
                NotifiDailyTask.SetActive(true);
                isActiveNotiTask = true;
            }
        }
        // isActiveNotiTask collects all four task checks above. The badge goes off only when none
        // of them fired this frame.
        if (!isActiveNotiTask)
        {
            NotifiDailyTask.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the rate panel at most once per trigger. It needs IsRate not equal to 1 (set by
    /// _btnRate) and Rate equal to 1 (set by each successful upgrade), and it clears Rate as it
    /// shows. DelayShowMain calls it at the end of every return to the main screen.
    /// </summary>
    public void CheckShowRate()
    {
        if (StStorageLocal.GetIntPlayerPrefs("IsRate") != 1)
        {
            if (StStorageLocal.GetIntPlayerPrefs("Rate") == 1)
            {
                PanelRate.SetActive(true);
                StStorageLocal.SetIntPlayerPrefs("Rate", 0);
            }
        }
    }
    /// <summary>
    /// Moves the tutorial state to ClickCampain before waiting, then after 1 s shows LayerFuzzyBack
    /// and the pointer three children down. Because the state changes first, Update runs
    /// ShowFuzzyCamp on the next frame, which hides LayerFuzzyBack; this coroutine then turns it
    /// back on when the second ends.
    /// </summary>
    IEnumerator DelayFuzzyBack()
    {
        GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.ClickCampain;
        yield return new WaitForSeconds(1f);
        LayerFuzzyBack.SetActive(true);
        LayerFuzzyBack.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(true);
    }
    /// <summary>
    /// Campaign step: the hero button goes back under the overlay's parent with its pointer off,
    /// and the campaign button moves under LayerFuzzy with its pointer on.
    /// </summary>
    void ShowFuzzyCamp()
    {
        LayerFuzzy.SetActive(true);
        LayerFuzzyBack.SetActive(false);
        btnHero.transform.SetParent(LayerFuzzy.transform.parent);
        btnHero.transform.GetChild(0).gameObject.SetActive(false);
        // Sibling index 1 puts the returned hero button at a fixed spot among the parent's
        // children, which also sets its draw order there.
        btnHero.transform.SetSiblingIndex(1);
        btnCampain.transform.SetParent(LayerFuzzy.transform);
        btnCampain.transform.GetChild(0).gameObject.SetActive(true);
    }
    /// <summary>
    /// Entry point of the PlayerDie tutorial step. The main screen animates in, and the hero button
    /// moves under LayerFuzzy with its pointer shown. DelayShowCharacter undoes this when the hero
    /// panel opens.
    /// </summary>
    public void ShowTagetToBtnHeRo()
    {
        StartCoroutine(DelayShowMain());
        LayerFuzzy.SetActive(true);
        btnHero.transform.SetParent(LayerFuzzy.transform);
        btnHero.transform.GetChild(0).gameObject.SetActive(true);
    }
    /// <summary>
    /// Chooses which daily bonus slot to show and whether it counts as already claimed. The stored
    /// value is the next slot to claim (0 to 6) and is written by _btnReceive. With isFirtLoad
    /// true, a slot claimed earlier the same day does not open the panel at all.
    /// </summary>
    public void CheckDailyBonus(bool isFirtLoad)
    {
        // The last claim time and next-slot value both come from local storage through
        // StStorageLocal.
        System.DateTime lastClaimTime = StStorageLocal.GetTimeDailyBonus();
        int value = StStorageLocal.GetValueDailyBonus();
        DateTime time = DateTime.Now;
        // TimeSpan.Days counts whole 24-hour spans, not calendar days. A claim at 23:00 checked at
        // 08:00 the next morning gives 9 hours, so Days is 0 and the next slot is not yet
        // claimable. The streak continues only between 24 and 48 hours after the last claim. A
        // negative span, when the clock is earlier than the stored time, matches no branch in
        // cases 1 to 6, and nothing opens.
        TimeSpan elapsed = time.Subtract(lastClaimTime);
        // Example for value 3 (slot 2 claimed last): 0 days shows slot 2 as received on a manual
        // open; 1 day offers slot 3; 2 or more days restarts the streak at slot 0.
        switch (value)
        {
            // Value 0 offers slot 0 with no time check. This covers both a new player and a streak
            // that was completed with slot 6.
            case 0:
                LoadDailyBonus(0, false);
                break;
            case 1:
                if (elapsed.Days == 0)
                {
                    if (!isFirtLoad)
                    {
                        LoadDailyBonus(0, true);
                    }
                }
                else if (elapsed.Days == 1)
                {
                    // Exactly one whole day after the last claim, the slot after the one already
                    // taken becomes claimable.
                    LoadDailyBonus(1, false);
                }
                else if (elapsed.Days >= 2)
                {
                    // Two or more whole days since the last claim reset the streak to slot 0.
                    LoadDailyBonus(0, false);
                }
                break;
            case 2:
                if (elapsed.Days == 0)
                {
                    if (!isFirtLoad)
                    {
                        LoadDailyBonus(1, true);
                    }
                }
                else if (elapsed.Days == 1)
                {
                    LoadDailyBonus(2, false);
                }
                else if (elapsed.Days >= 2)
                {
                    LoadDailyBonus(0, false);
                }
                break;
            case 3:
                if (elapsed.Days == 0)
                {
                    if (!isFirtLoad)
                    {
                        LoadDailyBonus(2, true);
                    }
                }
                else if (elapsed.Days == 1)
                {
                    LoadDailyBonus(3, false);
                }
                else if (elapsed.Days >= 2)
                {
                    LoadDailyBonus(0, false);
                }
                break;
            case 4:
                if (elapsed.Days == 0)
                {
                    if (!isFirtLoad)
                    {
                        LoadDailyBonus(3, true);
                    }
                }
                else if (elapsed.Days == 1)
                {
                    LoadDailyBonus(4, false);
                }
                else if (elapsed.Days >= 2)
                {
                    LoadDailyBonus(0, false);
                }
                break;
            case 5:
                if (elapsed.Days == 0)
                {
                    if (!isFirtLoad)
                    {
                        LoadDailyBonus(4, true);
                    }
                }
                else if (elapsed.Days == 1)
                {
                    LoadDailyBonus(5, false);
                }
                else if (elapsed.Days >= 2)
                {
                    LoadDailyBonus(0, false);
                }
                break;
            case 6:
                if (elapsed.Days == 0)
                {
                    if (!isFirtLoad)
                    {
                        LoadDailyBonus(5, true);
                    }
                }
                else if (elapsed.Days == 1)
                {
                    LoadDailyBonus(6, false);
                }
                else if (elapsed.Days >= 2)
                {
                    LoadDailyBonus(0, false);
                }
                break;
            // Values outside 0 to 6 fall back to offering slot 0.
            default:
                LoadDailyBonus(0, false);
                break;
        }
    }
    /// <summary>
    /// Opens the daily bonus panel over the main screen with slot value highlighted. isReceived
    /// decides whether that slot shows its claim control or its claimed mark. Slots before value
    /// count as claimed and slots after it as still to come.
    /// </summary>
    public void LoadDailyBonus(int value, bool isReceived)
    {
        // The panel animation runs as a coroutine, but isDailyBonus and the widget states below
        // are set synchronously so that Start and _btnBack see them at once.
        StartCoroutine(DelayShowDailyBonus());
        // The panel's own back button stays hidden while the bonus is shown.
        btnBackDailyBonus.SetActive(false);
        // Written without thousands formatting. LoadGoldAndDiamondOfGame or LoadDataFirtToGui
        // later rewrite it in the grouped form.
        txtGoldDailyBonus.text = GameManager.gameInfo.Gold.ToString();
        isDailyBonus = true;
        MainContent.SetActive(true);
        bgTopLeft.SetActive(true);
        bgBotRight.SetActive(true);
        // Main widgets play "In" all at once here, with no stagger, since the bonus opens over the
        // main screen.
        bgTopLeft.transform.GetComponent<Animator>().Play("In");
        bgBotRight.transform.GetComponent<Animator>().Play("In");
        for (int i = 0; i < ListMainTop.Count; i++)
        {
            ListMainTop[i].transform.GetComponent<Animator>().Play("In");
        }
        for (int i = 0; i < ListMainRight.Count; i++)
        {
            ListMainRight[i].transform.GetComponent<Animator>().Play("In");
        }
        for (int i = 0; i < ListMainLeft.Count; i++)
        {
            ListMainLeft[i].transform.GetComponent<Animator>().Play("In");
        }
        // Per-slot states for value 2 with isReceived false: slots 0 and 1 get child 4/1 on, slot
        // 2 gets child 1, child 5 and child 4/0 on, and slots 3 to 6 get child 4/0 on. Child 5 is
        // shown only on the current slot when it is not yet received.
        for (int i = 0; i < ListItemDailyBonus.Count; i++)
        {
            if (i == value)
            {
                ListItemDailyBonus[i].transform.GetChild(0).gameObject.SetActive(false);
                ListItemDailyBonus[i].transform.GetChild(1).gameObject.SetActive(true);
                if (isReceived)
                {
                    ListItemDailyBonus[i].transform.GetChild(5).gameObject.SetActive(false);
                    ListItemDailyBonus[i].transform.GetChild(4).GetChild(0).gameObject.SetActive(false);
                    ListItemDailyBonus[i].transform.GetChild(4).GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    ListItemDailyBonus[i].transform.GetChild(5).gameObject.SetActive(true);
                    ListItemDailyBonus[i].transform.GetChild(4).GetChild(0).gameObject.SetActive(true);
                    ListItemDailyBonus[i].transform.GetChild(4).GetChild(1).gameObject.SetActive(false);
                }
            }
            else
            {
                ListItemDailyBonus[i].transform.GetChild(0).gameObject.SetActive(true);
                ListItemDailyBonus[i].transform.GetChild(1).gameObject.SetActive(false);
                ListItemDailyBonus[i].transform.GetChild(5).gameObject.SetActive(false);
                // Slots after the current one show child 4/0 and earlier slots show child 4/1, the
                // same pair the current slot uses for unreceived and received.
                if (i > value)
                {
                    ListItemDailyBonus[i].transform.GetChild(4).GetChild(0).gameObject.SetActive(true);
                    ListItemDailyBonus[i].transform.GetChild(4).GetChild(1).gameObject.SetActive(false);
                }
                else
                {
                    ListItemDailyBonus[i].transform.GetChild(4).GetChild(0).gameObject.SetActive(false);
                    ListItemDailyBonus[i].transform.GetChild(4).GetChild(1).gameObject.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Moves the upgrade button under LayerFuzzy for a highlighted tutorial step and puts it first
    /// among the layer's children.
    /// </summary>
    public void LoadClickLevel4tg()
    {
        LayerFuzzy.SetActive(true);
        // Assigning transform.parent keeps the world transform, which can change localScale under
        // a differently scaled parent. The next lines reset it to one.
        btnUpgrade.transform.parent = LayerFuzzy.transform;
        btnUpgrade.transform.SetSiblingIndex(0);
        btnUpgrade.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// Refreshes the three gold labels and makes sure a hero model exists. The model is created
    /// only when CharacterIsShow is still null. Later changes of selection are handled by the
    /// rebuild blocks in _btnBack, _btnReceive and DelayShowCharacter.
    /// </summary>
    public void LoadDataFirtToGui()
    {
        txtGold.text = string.Format("{0:#,##0.##}", GameManager.gameInfo.Gold);
        txtGoldBuyItem.text = string.Format("{0:#,##0.##}", GameManager.gameInfo.Gold);
        txtGoldDailyBonus.text = string.Format("{0:#,##0.##}", GameManager.gameInfo.Gold);
        for (int i = 0; i < ListChapOnMenu.Count; i++)
        {
            int ID = ListChapOnMenu[i].GetComponent<InfoCharacter>().ID;
            if (GameManager.gameInfo.IDChapSelect == ID)
            {
                // Guard so repeated calls from _btnBack, _btnReceive and the reward callbacks
                // reuse the existing model instead of stacking copies.
                if (CharacterIsShow == null)
                {
                    CharacterIsShow = Instantiate(ListChapOnMenu[i], new Vector3(0, 0, 0), Quaternion.identity);
                    // When returning to the map, the model starts hidden, since the map panel
                    // keeps it off.
                    if (StStorageLocal.GetReturnListMap())
                    {
                        CharacterIsShow.SetActive(false);
                    }
                }
                break;
            }
        }

    }

    /// <summary>
    /// Sets _currCharacter to the selected hero, at its owned level when it appears in ListChapHad
    /// and at level 1 otherwise. If IDChapSelect matches no data entry, _currCharacter keeps its
    /// previous value.
    /// </summary>
    private void LoadDataInfoCharacter()
    {
        for (int i = 0; i < GameManager.ListDataCharacter.Count; i++)
        {
            if (GameManager.gameInfo.IDChapSelect == GameManager.ListDataCharacter[i].ID)
            {
                // Reset before the ownership search, so the level-1 fallback below starts from a
                // fresh object.
                _currCharacter = new Character();
                bool isHas = false;
                for (int j = 0; j < GameManager.gameInfo.ListChapHad.Count; j++)
                {
                    if (GameManager.gameInfo.IDChapSelect == GameManager.gameInfo.ListChapHad[j].ID)
                    {
                        isHas = true;
                        _currCharacter = SaveGetJsonDataFromLocalStorege.ReturnCharacterLevel(GameManager.ListDataCharacter[i], GameManager.gameInfo.ListChapHad[j].Level);
                        break;
                    }
                }
                if (!isHas)
                {
                    _currCharacter = SaveGetJsonDataFromLocalStorege.ReturnCharacterLevel(GameManager.ListDataCharacter[i], 1);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Fills the hero panel for current. Ownership and level come from ListChapHad, not from
    /// current, so the display follows the saved level even when current holds older stats.
    /// isUpdate true tweens the stats from the last shown values over 1 s, and false writes them at
    /// once. Buttons are set from TypeHeroPrice.
    /// </summary>
    private void LoadInfoHeroToUI(Character current, bool isUpdate)
    {
        bool isHas = false;

        // An ID appearing twice in ListChapHad only uses the first entry, because of the break at
        // the end of this block.
        for (int i = 0; i < GameManager.gameInfo.ListChapHad.Count; i++)
        {
            if (GameManager.gameInfo.ListChapHad[i].ID == current.ID)
            {
                isHas = true;
                // Max-level branch: only the current-level stats are loaded, since there is no
                // next level to compare with.
                if (GameManager.gameInfo.ListChapHad[i].Level >= GameManager.MaxLevelPlayer)
                {
                    for (int j = 0; j < GameManager.ListDataCharacter.Count; j++)
                    {
                        if (GameManager.ListDataCharacter[j].ID == current.ID)
                        {
                            charSecond = SaveGetJsonDataFromLocalStorege.ReturnCharacterLevel(GameManager.ListDataCharacter[j], GameManager.gameInfo.ListChapHad[i].Level);
                            break;
                        }
                    }
                    // Tweened values go through the ChangeValue*MAX callbacks, which show the stat
                    // in the highlight color with no gain. The current* fields are then set to the
                    // targets so the next tween starts from them.
                    if (isUpdate)
                    {
                        txtNameCharacter.text = "<color=#FBCC06FF>" + charSecond.NameCharacter + "</color>" + " ( <color=#D00BF0FF>+" + Resource.MAX + "</color>)";
                        Common.ValueFromTo(this.gameObject, currentHP, charSecond.MaxHealthPoint, 1f, "ChangeValueHPMAX", iTween.EaseType.linear);
                        Common.ValueFromTo(this.gameObject, currentATK, charSecond.DameOnSeconds, 1f, "ChangeValueATKMAX", iTween.EaseType.linear);
                        Common.ValueFromTo(this.gameObject, currentATKSP, charSecond.DameDurationSkillOnSeconds, 1f, "ChangeValueATKSPMAX", iTween.EaseType.linear);
                        Common.ValueFromTo(this.gameObject, currentEnergy, charSecond.MaxMagicPoint, 1f, "ChangeValueEnergyMAX", iTween.EaseType.linear);
                        // Stored straight away, not when the tween ends, so the next tween starts
                        // from the target even if this one is cut short.
                        currentHP = charSecond.MaxHealthPoint;
                        currentATK = charSecond.DameOnSeconds;
                        currentATKSP = charSecond.DameDurationSkillOnSeconds;
                        currentEnergy = charSecond.MaxMagicPoint;
                    }
                    else
                    {
                        // Immediate max-level view. The name suffix uses the literal text MAX
                        // here, while the tweened path uses Resource.MAX.
                        txtNameCharacter.text = "<color=#FBCC06FF>" + charSecond.NameCharacter + "</color>" + " ( <color=#D00BF0FF>+MAX</color>)";
                        txtHpCharacter.text = "<color=#BFBFBFFF>" + Resource.HP + ": </color>" + "<color=#D00BF0FF>" + charSecond.MaxHealthPoint + "</color>";
                        txtDamageCharacter.text = "<color=#BFBFBFFF>" + Resource.ATK + ": </color>" + "<color=#D00BF0FF>" + charSecond.DameOnSeconds + "</color>";
                        txtSkillCharacter.text = "<color=#BFBFBFFF>" + Resource.SPATK + ": </color>" + "<color=#D00BF0FF>" + charSecond.DameDurationSkillOnSeconds + "</color>";
                        txtEnergy.text = "<color=#BFBFBFFF>" + Resource.ENERGY + ": </color>" + "<color=#D00BF0FF>" + charSecond.MaxMagicPoint + "</color>";
                        currentHP = charSecond.MaxHealthPoint;
                        currentATK = charSecond.DameOnSeconds;
                        currentATKSP = charSecond.DameDurationSkillOnSeconds;
                        currentEnergy = charSecond.MaxMagicPoint;
                    }
                    // Plays the model's max-level effect. It needs CharacterIsShow to carry a
                    // PlayerUIController.
                    CharacterIsShow.gameObject.GetComponent<PlayerUIController>().ShowHeroLevelMax();

                }
                else
                {
                    for (int j = 0; j < GameManager.ListDataCharacter.Count; j++)
                    {
                        if (GameManager.ListDataCharacter[j].ID == current.ID)
                        {
                            // charFirst is the next level and charSecond the owned level, so the
                            // shown gains are next minus current.
                            charFirst = SaveGetJsonDataFromLocalStorege.ReturnCharacterLevel(GameManager.ListDataCharacter[j], GameManager.gameInfo.ListChapHad[i].Level + 1);
                            charSecond = SaveGetJsonDataFromLocalStorege.ReturnCharacterLevel(GameManager.ListDataCharacter[j], GameManager.gameInfo.ListChapHad[i].Level);
                            break;
                        }
                    }
                    // The name suffix is level minus one: level 1 shows no suffix, and level 3
                    // shows "(+2)".
                    if (GameManager.gameInfo.ListChapHad[i].Level == 1)
                    {
                        txtNameCharacter.text = "<color=#FBCC06FF>" + charSecond.NameCharacter + "</color>";
                    }
                    else
                    {
                        txtNameCharacter.text = "<color=#FBCC06FF>" + charSecond.NameCharacter + "</color>" + " ( <color=#D00BF0FF>+" + (GameManager.gameInfo.ListChapHad[i].Level - 1) + "</color>" + ")";
                    }
                    // During a tween the gain is recomputed by the ChangeValue callbacks from the
                    // tweened value. For example, HP rolling from 100 to 120 with next-level HP
                    // 140 shows "110 (+30)" halfway through.
                    if (isUpdate)
                    {
                        Common.ValueFromTo(this.gameObject, currentHP, charSecond.MaxHealthPoint, 1f, "ChangeValueHP", iTween.EaseType.linear);
                        Common.ValueFromTo(this.gameObject, currentATK, charSecond.DameOnSeconds, 1f, "ChangeValueATK", iTween.EaseType.linear);
                        Common.ValueFromTo(this.gameObject, currentATKSP, charSecond.DameDurationSkillOnSeconds, 1f, "ChangeValueATKSP", iTween.EaseType.linear);
                        Common.ValueFromTo(this.gameObject, currentEnergy, charSecond.MaxMagicPoint, 1f, "ChangeValueEnergy", iTween.EaseType.linear);
                        currentHP = charSecond.MaxHealthPoint;
                        currentATK = charSecond.DameOnSeconds;
                        currentATKSP = charSecond.DameDurationSkillOnSeconds;
                        currentEnergy = charSecond.MaxMagicPoint;
                    }
                    else
                    {
                        // Gains are cast to int after subtraction. For example, next 152.7 minus
                        // current 150.2 shows "(+2)".
                        txtHpCharacter.text = "<color=#BFBFBFFF>" + Resource.HP + ": </color>" + charSecond.MaxHealthPoint.ToString() + " <size=25><color=#44D200FF>(+" + (int)(charFirst.MaxHealthPoint - charSecond.MaxHealthPoint) + ")</color></size>";
                        txtDamageCharacter.text = "<color=#BFBFBFFF>" + Resource.ATK + ": </color>" + charSecond.DameOnSeconds.ToString() + " <size=25><color=#44D200FF>(+" + (int)(charFirst.DameOnSeconds - charSecond.DameOnSeconds) + ")</color></size>";
                        txtEnergy.text = "<color=#BFBFBFFF>" + Resource.ENERGY + ": </color>" + charSecond.MaxMagicPoint.ToString() + " <size=25><color=#44D200FF>(+" + (int)(charFirst.MaxMagicPoint - charSecond.MaxMagicPoint) + ")</color></size>";
                        txtSkillCharacter.text = "<color=#BFBFBFFF>" + Resource.SPATK + ": </color>" + charSecond.DameDurationSkillOnSeconds.ToString() + " <size=25><color=#44D200FF>(+" + (int)(charFirst.DameDurationSkillOnSeconds - charSecond.DameDurationSkillOnSeconds) + ")</color></size>";
                        currentHP = charSecond.MaxHealthPoint;
                        currentATK = charSecond.DameOnSeconds;
                        currentATKSP = charSecond.DameDurationSkillOnSeconds;
                        currentEnergy = charSecond.MaxMagicPoint;
                    }
                }
                // Owned-hero buttons: both price types show upgrade and hide the buy and video
                // buttons. At max level the upgrade button gives way to imageUpgarde.
                switch (current.TypeHeroPrice)
                {
                    case TypeHeroPrice.Gold:
                        btnBuyMoney.SetActive(false);
                        btnBuy.SetActive(false);
                        btnUpgrade.SetActive(true);
                        btnWatchVideo.SetActive(false);
                        if (GameManager.gameInfo.ListChapHad[i].Level >= GameManager.MaxLevelPlayer)
                        {
                            txtUpgrade.text = Resource.MAX;
                            btnUpgrade.SetActive(false);
                            imageUpgarde.SetActive(true);
                        }
                        else
                        {
                            // Owned-hero upgrade price text comes from charSecond, the owned
                            // level's stats.
                            txtUpgrade.text = charSecond.PriceGoldUpgradeOnLevel.ToString();
                            btnUpgrade.GetComponent<Button>().interactable = true;
                            btnUpgrade.SetActive(true);
                            imageUpgarde.SetActive(false);
                        }
                        break;
                    case TypeHeroPrice.VideoAds:
                        btnBuyMoney.SetActive(false);
                        btnBuy.SetActive(false);
                        btnUpgrade.SetActive(true);
                        btnWatchVideo.SetActive(false);
                        if (GameManager.gameInfo.ListChapHad[i].Level >= GameManager.MaxLevelPlayer)
                        {
                            txtUpgrade.text = Resource.MAX;
                            btnUpgrade.SetActive(false);
                            imageUpgarde.SetActive(true);
                        }
                        else
                        {
                            txtUpgrade.text = charSecond.PriceGoldUpgradeOnLevel.ToString();
                            btnUpgrade.SetActive(true);
                            imageUpgarde.SetActive(false);
                        }
                        break;

                }
                break;
            }
        }
        // Not-owned branch: the stats shown are current's own, and the gain is measured against
        // level 2.
        if (!isHas)
        {
            // ID 5 gets placeholder text for its stats and prices, and both buy handlers return
            // immediately for this ID.
            if (current.ID == 5)
            {
                txtNameCharacter.text = "<color=#FBCC06FF>" + current.NameCharacter + "</color>";
                txtHpCharacter.text = "<color=#BFBFBFFF>" + Resource.HP + ": </color>" + "??????";
                txtDamageCharacter.text = "<color=#BFBFBFFF>" + Resource.ATK + ": </color>" + "??????";
                txtEnergy.text = "<color=#BFBFBFFF>" + Resource.ENERGY + ": </color>" + "??????";
                txtSkillCharacter.text = "<color=#BFBFBFFF>" + Resource.SPATK + ": </color>" + "??????";
                // The current* fields still take the real stats, so a later tween starts from
                // correct values even though the labels show placeholders.
                currentHP = current.MaxHealthPoint;
                currentATK = current.DameOnSeconds;
                currentATKSP = current.DameDurationSkillOnSeconds;
                currentEnergy = current.MaxMagicPoint;
                switch (current.TypeHeroPrice)
                {
                    case TypeHeroPrice.Gold:
                        btnBuy.SetActive(true);
                        btnUpgrade.SetActive(false);
                        btnWatchVideo.SetActive(false);
                        txtBuy.text = "??????";
                        imageUpgarde.SetActive(false);
                        btnBuyMoney.SetActive(true);
                        txtBuyMoney.text = "??????";
                        break;
                    case TypeHeroPrice.VideoAds:
                        btnBuy.SetActive(true);
                        btnUpgrade.SetActive(false);
                        btnWatchVideo.SetActive(false);
                        txtBuy.text = "??????";
                        imageUpgarde.SetActive(false);
                        btnBuyMoney.SetActive(true);
                        txtBuyMoney.text = "??????";
                        break;

                }
            }
            else
            {
                for (int j = 0; j < GameManager.ListDataCharacter.Count; j++)
                {
                    if (GameManager.ListDataCharacter[j].ID == current.ID)
                    {
                        // Level 2 is the level reached after buying, so the gain previews the
                        // first upgrade.
                        charFirst = SaveGetJsonDataFromLocalStorege.ReturnCharacterLevel(GameManager.ListDataCharacter[j], 2);
                        break;
                    }
                }
                txtNameCharacter.text = "<color=#FBCC06FF>" + current.NameCharacter + "</color>";
                txtHpCharacter.text = "<color=#BFBFBFFF>" + Resource.HP + ": </color>" + current.MaxHealthPoint.ToString() + " <size=25><color=#44D200FF>(+" + (int)(charFirst.MaxHealthPoint - current.MaxHealthPoint) + ")</color></size>";
                txtDamageCharacter.text = "<color=#BFBFBFFF>" + Resource.ATK + ": </color>" + current.DameOnSeconds.ToString() + " <size=25><color=#44D200FF>(+" + (int)(charFirst.DameOnSeconds - current.DameOnSeconds) + ")</color></size>";
                txtEnergy.text = "<color=#BFBFBFFF>" + Resource.ENERGY + ": </color>" + current.MaxMagicPoint.ToString() + " <size=25><color=#44D200FF>(+" + (int)(charFirst.MaxMagicPoint - current.MaxMagicPoint) + ")</color></size>";
                txtSkillCharacter.text = "<color=#BFBFBFFF>" + Resource.SPATK + ": </color>" + current.DameDurationSkillOnSeconds.ToString() + " <size=25><color=#44D200FF>(+" + (int)(charFirst.DameDurationSkillOnSeconds - current.DameDurationSkillOnSeconds) + ")</color></size>";
                currentHP = current.MaxHealthPoint;
                currentATK = current.DameOnSeconds;
                currentATKSP = current.DameDurationSkillOnSeconds;
                currentEnergy = current.MaxMagicPoint;
                // Gold heroes offer both the gold price and the money price. Video heroes replace
                // the gold button with the watch-video button.
                switch (current.TypeHeroPrice)
                {
                    case TypeHeroPrice.Gold:
                        btnBuy.SetActive(true);
                        btnUpgrade.SetActive(false);
                        btnWatchVideo.SetActive(false);
                        txtBuy.text = current.PriceGold.ToString();
                        imageUpgarde.SetActive(false);
                        btnBuyMoney.SetActive(true);
                        txtBuyMoney.text = current.Price.ToString() + "$";
                        break;
                    case TypeHeroPrice.VideoAds:
                        btnBuy.SetActive(false);
                        btnUpgrade.SetActive(false);
                        btnWatchVideo.SetActive(true);
                        imageUpgarde.SetActive(false);
                        btnBuyMoney.SetActive(true);
                        txtBuyMoney.text = current.Price.ToString() + "$";

                        // The counter key holds the videos still needed. Before the first view it
                        // is absent, and the label shows PriceGold of PriceGold; for example, with
                        // PriceGold 3 and the key at 1, it reads "1/3". It reads _currCharacter
                        // rather than current.
                        if (StStorageLocal.HasKey("BuyPlayerVideo" + _currCharacter.ID))
                        {
                            txtWatchVideo.text = string.Empty + Resource.VideoWatched + " " + PlayerPrefs.GetInt("BuyPlayerVideo" + _currCharacter.ID) + "/" + _currCharacter.PriceGold;
                        }
                        else
                        {
                            txtWatchVideo.text = string.Empty + Resource.VideoWatched + " " + _currCharacter.PriceGold + "/" + _currCharacter.PriceGold;
                        }
                        break;

                }
            }
        }
    }
    /// <summary>
    /// Tween step callback for max-level heroes: shows the truncated tweened value in the highlight
    /// color with no gain suffix. The three MAX callbacks after it do the same for their stat
    /// labels.
    /// </summary>
    void ChangeValueHPMAX(float value)
    {
        txtHpCharacter.text = "<color=#BFBFBFFF>" + Resource.HP + ": </color>" + "<color=#D00BF0FF>" + (int)value + "</color>";
    }
    void ChangeValueATKMAX(float value)
    {
        txtDamageCharacter.text = "<color=#BFBFBFFF>" + Resource.ATK + ": </color>" + "<color=#D00BF0FF>" + (int)value + "</color>";
    }
    void ChangeValueATKSPMAX(float value)
    {
        txtSkillCharacter.text = "<color=#BFBFBFFF>" + Resource.SPATK + ": </color>" + "<color=#D00BF0FF>" + (int)value + "</color>";
    }
    void ChangeValueEnergyMAX(float value)
    {
        txtEnergy.text = "<color=#BFBFBFFF>" + Resource.ENERGY + ": </color>" + "<color=#D00BF0FF>" + (int)value + "</color>";
    }

    /// <summary>
    /// Tween step callback below max level: shows the truncated tweened value and a gain against
    /// charFirst computed from that truncated value. The next three callbacks follow the same
    /// pattern for their stats.
    /// </summary>
    void ChangeValueHP(float value)
    {
        txtHpCharacter.text = "<color=#BFBFBFFF>" + Resource.HP + ": </color>" + ((int)value).ToString() + " <size=25><color=#44D200FF>(+" + (int)(charFirst.MaxHealthPoint - (int)value) + ")</color></size>";
    }
    void ChangeValueATK(float value)
    {
        txtDamageCharacter.text = "<color=#BFBFBFFF>" + Resource.ATK + ": </color>" + ((int)value).ToString() + " <size=25><color=#44D200FF>(+" + (int)(charFirst.DameOnSeconds - (int)value) + ")</color></size>";
    }
    void ChangeValueATKSP(float value)
    {
        txtSkillCharacter.text = "<color=#BFBFBFFF>" + Resource.SPATK + ": </color>" + ((int)value).ToString() + " <size=25><color=#44D200FF>(+" + (int)(charFirst.DameDurationSkillOnSeconds - (int)value) + ")</color></size>";
    }
    void ChangeValueEnergy(float value)
    {
        txtEnergy.text = "<color=#BFBFBFFF>" + Resource.ENERGY + ": </color>" + ((int)value).ToString() + " <size=25><color=#44D200FF>(+" + (int)(charFirst.MaxMagicPoint - (int)value) + ")</color></size>";
    }

    /// <summary>
    /// Refreshes the hero list markers for the hero being viewed, the selected hero and ownership,
    /// and clears every upgrade badge. CheckNotifi sets the affordable badges again on the next
    /// frame.
    /// </summary>
    private void LoadContentListCharacter(Character current)
    {
        for (int i = 0; i < LstItemCharacter.Count; i++)
        {
            if (current.ID == LstItemCharacter[i].GetComponent<InfoCharacter>().ID)
            {
                LstItemCharacter[i].transform.GetChild(4).gameObject.SetActive(true);
            }
            else
            {
                LstItemCharacter[i].transform.GetChild(4).gameObject.SetActive(false);
            }
            LstItemCharacter[i].transform.GetChild(3).gameObject.SetActive(false);
            if (LstItemCharacter[i].GetComponent<InfoCharacter>().ID == GameManager.gameInfo.IDChapSelect)
            {
                LstItemCharacter[i].transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                LstItemCharacter[i].transform.GetChild(1).gameObject.SetActive(false);
            }

            // The not-owned marker is set on for each non-matching owned entry and off on a match,
            // then the loop stops. With an empty ListChapHad the marker is left as it was.
            for (int j = 0; j < GameManager.gameInfo.ListChapHad.Count; j++)
            {
                if (LstItemCharacter[i].GetComponent<InfoCharacter>().ID == GameManager.gameInfo.ListChapHad[j].ID)
                {
                    LstItemCharacter[i].transform.GetChild(2).gameObject.SetActive(false);
                    break;
                }
                else
                {
                    LstItemCharacter[i].transform.GetChild(2).gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Rewrites the three gold labels with thousands grouping. It reads gold only, despite the
    /// name, and handlers call it after any change to gold.
    /// </summary>
    public void LoadGoldAndDiamondOfGame()
    {
        txtGold.text = string.Format("{0:#,##0.##}", GameManager.gameInfo.Gold);
        txtGoldBuyItem.text = string.Format("{0:#,##0.##}", GameManager.gameInfo.Gold);
        txtGoldDailyBonus.text = string.Format("{0:#,##0.##}", GameManager.gameInfo.Gold);
    }
    /// <summary>
    /// Paints each map button from saved progress. Passed maps show 1 to 3 stars, maps in progress
    /// show the child 1 marker, and maps neither passed nor in progress are shown locked and made
    /// non-interactable. A button whose index matches no map ID is left untouched.
    /// </summary>
    private void LoadListMap()
    {
        // Nested search: for each button, the first map with ID equal to the button index is used,
        // and the break skips any later duplicates.
        for (int i = 0; i < ListMapButtonGO.Count; i++)
        {
            for (int j = 0; j < GameManager.gameInfo.ListMap.ListAllMap.Count; j++)
            {
                if (GameManager.gameInfo.ListMap.ListAllMap[j].ID == i)
                {
                    if (GameManager.gameInfo.ListMap.ListAllMap[j].IsPast)
                    {
                        ListMapButtonGO[i].transform.GetChild(4).gameObject.SetActive(true);
                        // Any star value other than 3 or 2, including 0 or 1, shows exactly one
                        // star on a passed map.
                        if (GameManager.gameInfo.ListMap.ListAllMap[j].Star == 3)
                        {
                            ListMapButtonGO[i].transform.GetChild(4).GetChild(0).gameObject.SetActive(true);
                            ListMapButtonGO[i].transform.GetChild(4).GetChild(1).gameObject.SetActive(true);
                            ListMapButtonGO[i].transform.GetChild(4).GetChild(2).gameObject.SetActive(true);
                        }
                        else if (GameManager.gameInfo.ListMap.ListAllMap[j].Star == 2)
                        {
                            ListMapButtonGO[i].transform.GetChild(4).GetChild(0).gameObject.SetActive(true);
                            ListMapButtonGO[i].transform.GetChild(4).GetChild(1).gameObject.SetActive(true);
                            ListMapButtonGO[i].transform.GetChild(4).GetChild(2).gameObject.SetActive(false);
                        }
                        else
                        {
                            ListMapButtonGO[i].transform.GetChild(4).GetChild(0).gameObject.SetActive(true);
                            ListMapButtonGO[i].transform.GetChild(4).GetChild(1).gameObject.SetActive(false);
                            ListMapButtonGO[i].transform.GetChild(4).GetChild(2).gameObject.SetActive(false);
                        }
                        ListMapButtonGO[i].transform.GetChild(3).gameObject.SetActive(false);
                        ListMapButtonGO[i].transform.GetChild(2).gameObject.SetActive(true);
                        // Every tenth button by position gets the extra child 2/1 marker: (9 + 1)
                        // % 10 == 0, so index 9 gets it and index 8 does not.
                        if ((i + 1) % 10 == 0)
                        {
                            ListMapButtonGO[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
                        }
                        if (GameManager.gameInfo.ListMap.ListAllMap[j].IsDuringPlay)
                        {
                            ListMapButtonGO[i].transform.GetChild(1).gameObject.SetActive(true);
                        }
                        else
                        {
                            ListMapButtonGO[i].transform.GetChild(1).gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        ListMapButtonGO[i].transform.GetChild(4).gameObject.SetActive(false);
                        // A map not yet passed but marked in progress is the playable one. It
                        // stays interactable without stars.
                        if (GameManager.gameInfo.ListMap.ListAllMap[j].IsDuringPlay)
                        {
                            ListMapButtonGO[i].transform.GetChild(1).gameObject.SetActive(true);
                            ListMapButtonGO[i].transform.GetChild(2).gameObject.SetActive(true);
                            ListMapButtonGO[i].transform.GetChild(3).gameObject.SetActive(false);
                            ListMapButtonGO[i].transform.GetComponent<Button>().interactable = true;
                        }
                        else
                        {
                            // Locked maps hide the in-progress and open visuals, show child 3, and
                            // refuse clicks.
                            ListMapButtonGO[i].transform.GetChild(1).gameObject.SetActive(false);
                            ListMapButtonGO[i].transform.GetChild(2).gameObject.SetActive(false);
                            ListMapButtonGO[i].transform.GetChild(3).gameObject.SetActive(true);
                            ListMapButtonGO[i].transform.GetComponent<Button>().interactable = false;
                        }
                    }
                    break;
                }
            }
        }
        // Refreshes the gold labels last, since the map panel shows gold as well.
        LoadGoldAndDiamondOfGame();
    }
    #endregion

    #region Event
    /// <summary>
    /// Shows a rewarded ad. callsuccessbuycoins is passed as the reward listener, so the gold is
    /// granted only through that listener.
    /// </summary>
    public void _btnFreeGoldQC()
    {
        UnityEvent onReward = new UnityEvent();
        onReward.AddListener(callsuccessbuycoins);
        ShowAdmob.Instance.ShowAd(onReward);
    }
    /// <summary>
    /// Reward listener for the free-gold ad. The work is queued instead of done here, so Unity
    /// objects are touched only when Update drains the queue.
    /// </summary>
    public void callsuccessbuycoins()
    {
        lock (ExecuteOnMainThread) ExecuteOnMainThread.Enqueue(() =>
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
            // Adds 300 gold and saves before the reward popup, so the grant is stored even if the
            // popup fails.
            GameManager.gameInfo.Gold += 300;
            GameManager.SaveData();
            List<ClassReward> listReward = new List<ClassReward>();
            ClassReward reward = new ClassReward();
            reward.TypeItems = TypeItems.Gold;
            reward.Value = 300;
            listReward.Add(reward);
            // The popup is given one Gold reward of 300, the same amount just added.
            RewardController.instance.LoadDataToReward(listReward);
            LoadDataFirtToGui();
        });
    }
    #endregion

    #region Button EVENT
    /// <summary>
    /// Opens settings over the current panel. An interstitial ad is requested first, and the flag
    /// blocks a second open while the panel is up.
    /// </summary>
    public void _btnSetting()
    {
        if (!isSetting)
        {
            // Requested on every settings open. The settings coroutine starts right after, without
            // waiting for the ad.
            ShowAdmob.Instance.ShowInterstitial();
            SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
            StartCoroutine(DelayShowSetting());
            isSetting = true;
        }
    }
    /// <summary>
    /// Opens the daily task view. The main widgets animate out while DelayShowMission waits 0.5 s,
    /// and the flag prevents a double start.
    /// </summary>
    public void _btnMission()
    {
        if (!isDailyTask)
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
            StartCoroutine(DelayHideMain());
            StartCoroutine(DelayShowMission());
            isDailyTask = true;
        }
    }
    public void _btnRank()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
        StartCoroutine(DelayHideMain());
        StartCoroutine(DelayShowRank());
    }
    /// <summary>
    /// Opens the store page, grants 3000 gold and sets IsRate to 1, which stops CheckShowRate from
    /// showing the panel again.
    /// </summary>
    public void _btnRate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.fenvazo.lasersquad");
        SoundController.instance.PlayRandomSfx(SoundController.instance.soundAddGold);
        GameManager.gameInfo.Gold += 3000;
        // Saved before SaveData, so the gold and the never-again flag are both written in the same
        // call.
        StStorageLocal.SetIntPlayerPrefs("IsRate", 1);
        GameManager.SaveData();
        PanelRate.SetActive(false);
        LoadDataFirtToGui();
    }
    /// <summary>
    /// Declining only clears the Rate trigger. The panel can appear again after the next successful
    /// upgrade sets Rate back to 1.
    /// </summary>
    public void _btnLaterRate()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickOut);
        StStorageLocal.SetIntPlayerPrefs("Rate", 0);
        PanelRate.SetActive(false);
    }
    /// <summary>
    /// Opens the bonus panel by hand. Passing false means a slot claimed earlier the same day is
    /// still shown, marked as received.
    /// </summary>
    public void _btnDailyBonus()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
        CheckDailyBonus(false);
    }
    /// <summary>
    /// Opens the spin panel once per visit. DelayHideSpin clears isSpin when the panel closes.
    /// </summary>
    public void _btnSpin()
    {
        if (!isSpin)
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
            StartCoroutine(DelayHideMain());
            StartCoroutine(DelayShowSpin());
            isSpin = true;
        }
    }
    /// <summary>
    /// Opens the shop on the gold tab from the main or hero screen. Both hide coroutines run, since
    /// the caller could be on either screen.
    /// </summary>
    public void _btnShopGold()
    {
        if (!isShop)
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
            StartCoroutine(DelayHideMain());
            StartCoroutine(DelayHideCharacter());
            StartCoroutine(DelayShowShop());
            isShop = true;
            // Entering the shop clears the item-tab flag and isSpin, so the back logic treats the
            // shop as the current panel.
            isShopItem = false;
            isSpin = false;
            imgGoldOff.SetActive(false);
            imgGoldOn.SetActive(true);
            PanelGoldShop.SetActive(true);
            imgItemOff.SetActive(true);
            imgItemOn.SetActive(false);
            PanelItem.SetActive(false);

        }
    }
    /// <summary>
    /// Switches to the gold tab. It works only while the shop is open and leaves the screen flags
    /// alone.
    /// </summary>
    public void _btnGoldShop()
    {
        if (isShop)
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
            imgGoldOff.SetActive(false);
            imgGoldOn.SetActive(true);
            PanelGoldShop.SetActive(true);
            isShopItem = false;
            imgItemOff.SetActive(true);
            imgItemOn.SetActive(false);
            PanelItem.SetActive(false);
        }
    }
    /// <summary>
    /// Switches to the item tab once. A second press while already on it only plays the click
    /// sound.
    /// </summary>
    public void _btnShopItem()
    {
        if (isShop)
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
            if (!isShopItem)
            {
                imgGoldOff.SetActive(true);
                imgGoldOn.SetActive(false);
                PanelGoldShop.SetActive(false);
                isShopItem = true;
                imgItemOff.SetActive(false);
                imgItemOn.SetActive(true);
                PanelItem.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Opens the hero panel once. DelayShowCharacter reloads _currCharacter and repaints the panel
    /// after its 0.5 s wait.
    /// </summary>
    public void _btnCanvasCharacter()
    {
        if (!isCharacter)
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
            StartCoroutine(DelayHideMain());
            StartCoroutine(DelayShowCharacter());
            isCharacter = true;
        }
    }
    /// <summary>
    /// Unlocks _currCharacter for gold. It deducts PriceGold, adds a CharaterHave at the viewed
    /// level and saves, then selects the hero if it is not already selected. When gold is short,
    /// the notification panel opens and nothing changes.
    /// </summary>
    public void _btnBuyCharacter()
    {
        // ID 5 cannot be bought through this handler.
        if (_currCharacter.ID == 5)
        {
            return;
        }
        // A price equal to the current gold is enough. For example, 500 gold buys a 500 gold hero
        // and leaves 0.
        if (GameManager.gameInfo.Gold >= _currCharacter.PriceGold)
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.soundUnLockHero);
            GameManager.gameInfo.Gold = GameManager.gameInfo.Gold - _currCharacter.PriceGold;
            CharaterHave chapHave = new CharaterHave();
            chapHave.ID = _currCharacter.ID;
            // The stored level is _currCharacter.Level, which is level 1 for an unowned hero
            // loaded through the level-1 fallback.
            chapHave.Level = _currCharacter.Level;
            GameManager.gameInfo.ListChapHad.Add(chapHave);
            GameManager.SaveData();
            LoadInfoHeroToUI(_currCharacter, false);
            LoadContentListCharacter(_currCharacter);
            LoadGoldAndDiamondOfGame();
            // Newly unlocked heroes become the selected hero. The save and the UI refresh are
            // repeated for the new selection.
            if (GameManager.gameInfo.IDChapSelect != _currCharacter.ID)
            {
                GameManager.gameInfo.IDChapSelect = _currCharacter.ID;
                GameManager.SaveData();
                LoadInfoHeroToUI(_currCharacter, false);
                LoadContentListCharacter(_currCharacter);
            }
        }
        else
        {
            ShowPaneNotification();
        }
    }
    /// <summary>
    /// Starts a real-money purchase of _currCharacter. The store product ID is a fixed prefix
    /// followed by the hero's Price with every character other than letters, digits, spaces and
    /// hyphens removed.
    /// </summary>
    public void _btnBuyMoney()
    {
        if (_currCharacter.ID == 5)
        {
            return;
        }
        UnityEvent onSuccess = new UnityEvent();
        onSuccess.AddListener(callsuccessbuycharacter);
        // Example: a Price of 1.99 prints as "1.99" or "1,99" depending on culture, and both
        // reduce to "199", so the ID does not depend on the decimal separator.
        Regex regex = new Regex("[^a-zA-Z0-9 -]");
        string productId = "lasersquad_heroes_pelsarex_" + regex.Replace(_currCharacter.Price.ToString(), string.Empty);
        // callsuccessbuycharacter is the success listener, so ownership is granted only through
        // it.
        PurchaseInappHandler.mInstance.Purchase(onSuccess, productId);
    }
    /// <summary>
    /// Purchase success listener. The grant is queued for the main thread, and it reads
    /// _currCharacter when the action runs, not when the purchase began.
    /// </summary>
    public void callsuccessbuycharacter()
    {
        lock (ExecuteOnMainThread) ExecuteOnMainThread.Enqueue(() =>
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.soundUnLockHero);
            CharaterHave chapHave = new CharaterHave();
            chapHave.ID = _currCharacter.ID;
            chapHave.Level = _currCharacter.Level;
            GameManager.gameInfo.ListChapHad.Add(chapHave);
            GameManager.SaveData();
            LoadInfoHeroToUI(_currCharacter, false);
            LoadContentListCharacter(_currCharacter);
            LoadGoldAndDiamondOfGame();
            if (GameManager.gameInfo.IDChapSelect != _currCharacter.ID)
            {
                GameManager.gameInfo.IDChapSelect = _currCharacter.ID;
                GameManager.SaveData();
                LoadInfoHeroToUI(_currCharacter, false);
                LoadContentListCharacter(_currCharacter);
            }
        });
    }


    /// <summary>
    /// Counts one watched video toward unlocking _currCharacter. The PlayerPrefs counter holds the
    /// views still needed, starts at PriceGold minus one on the first call, and unlocks the hero
    /// when it reaches exactly 0. With PriceGold 3: the first call stores 2, the second 1, the
    /// third 0 and unlocks.
    /// </summary>
    public void _btnWatchVideo()
    {
        if (StStorageLocal.HasKey("BuyPlayerVideo" + _currCharacter.ID))
        {
            PlayerPrefs.SetInt("BuyPlayerVideo" + _currCharacter.ID, (PlayerPrefs.GetInt("BuyPlayerVideo" + _currCharacter.ID) - 1));
        }
        else
        {
            // PriceGold is reused as the number of views required for video heroes. The cast drops
            // any fraction, so 3.0 needs three views.
            PlayerPrefs.SetInt("BuyPlayerVideo" + _currCharacter.ID, (int)_currCharacter.PriceGold - 1);
        }
        // Only an exact 0 unlocks. Any other count just repaints the panel so the watched counter
        // label updates.
        if (PlayerPrefs.GetInt("BuyPlayerVideo" + _currCharacter.ID) == 0)
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
            CharaterHave chapHave = new CharaterHave();
            chapHave.ID = _currCharacter.ID;
            chapHave.Level = _currCharacter.Level;
            GameManager.gameInfo.ListChapHad.Add(chapHave);
            GameManager.SaveData();
            LoadInfoHeroToUI(_currCharacter, false);
            LoadContentListCharacter(_currCharacter);
            LoadGoldAndDiamondOfGame();
            if (GameManager.gameInfo.IDChapSelect != _currCharacter.ID)
            {
                GameManager.gameInfo.IDChapSelect = _currCharacter.ID;
                GameManager.SaveData();
                LoadInfoHeroToUI(_currCharacter, false);
                LoadContentListCharacter(_currCharacter);
            }
        }
        else
        {
            // Not finished yet: the repaint makes LoadInfoHeroToUI read the new counter from
            // PlayerPrefs.
            LoadInfoHeroToUI(_currCharacter, false);
        }
    }
    /// <summary>
    /// Raises the owned level of _currCharacter by one for gold. Two caps must both allow it:
    /// GameManager.MaxLevelPlayer and the last entry of the hero's Level table in its saved JSON.
    /// On success it saves, arms the rate prompt, tweens the stats and plays the level-up effect.
    /// </summary>
    public void _btnUpgradeCharacter()
    {
        for (int i = 0; i < GameManager.gameInfo.ListChapHad.Count; i++)
        {
            if (_currCharacter.ID == GameManager.gameInfo.ListChapHad[i].ID)
            {
                if (GameManager.gameInfo.ListChapHad[i].Level < GameManager.MaxLevelPlayer)
                {
                    // The hero's data is read from storage under "Player" plus its ID on every
                    // press, which is where the Level table comes from.
                    List<RootPlayer> dataPlayer = SaveGetJsonDataFromLocalStorege.LoadPlayerJson("Player" + _currCharacter.ID);
                    DataCharacter dataPlayerTemp = SaveGetJsonDataFromLocalStorege.ConverToDataCharacter(dataPlayer);
                    int MaxLevelP = dataPlayerTemp.Level[dataPlayerTemp.Level.Length - 1];
                    // Passes while the owned level is at most the last value in the Level table.
                    if (GameManager.gameInfo.ListChapHad[i].Level < (MaxLevelP + 1))
                    {
                        // The price checked is the one on the current _currCharacter, which holds
                        // the stats of the level about to be left.
                        if (GameManager.gameInfo.Gold >= _currCharacter.PriceGoldUpgradeOnLevel)
                        {
                            SoundController.instance.PlayRandomSfx(SoundController.instance.soundUpgradeHero);
                            GameManager.gameInfo.Gold = GameManager.gameInfo.Gold - _currCharacter.PriceGoldUpgradeOnLevel;
                            GameManager.gameInfo.ListChapHad[i].Level = GameManager.gameInfo.ListChapHad[i].Level + 1;
                            // _currCharacter is rebuilt at the new level before the UI update, so
                            // the tween targets and the next price come from the new level.
                            _currCharacter = SaveGetJsonDataFromLocalStorege.ReturnCharacterLevel(dataPlayerTemp, GameManager.gameInfo.ListChapHad[i].Level);
                            GameManager.SaveData();
                            // Every successful upgrade sets the rate trigger, and CheckShowRate
                            // shows the panel the next time the main screen appears.
                            StStorageLocal.SetIntPlayerPrefs("Rate", 1);
                            // true makes LoadInfoHeroToUI tween from the stats shown before this
                            // upgrade.
                            LoadInfoHeroToUI(_currCharacter, true);
                            LoadContentListCharacter(_currCharacter);
                            LoadGoldAndDiamondOfGame();
                            CharacterIsShow.gameObject.GetComponent<PlayerUIController>().ShowEfLevelUp();
                            // In the PlayerDie tutorial step, the first upgrade closes the hero
                            // highlight and moves the tutorial to clickBack, which Update picks up
                            // on the next frame.
                            if (!GameManager.instance.currentTut.isCompleteLevel
                                && GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.PlayerDie)
                            {
                                LayerrFuzzyCharacter.SetActive(false);
                                btnUpgrade.transform.GetChild(0).gameObject.SetActive(false);
                                GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.clickBack;
                            }
                        }
                        else
                        {
                            ShowPaneNotification();
                        }
                    }
                    else
                    {
                        // Blocked by the data table cap: only a click sound plays, with no
                        // message.
                        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickOut);
                    }
                }
                break;
            }
        }
    }
    /// <summary>
    /// Lowers the owned level of _currCharacter by one, never below level 1, and refunds no gold.
    /// The panel repaints from the saved level, even though _currCharacter keeps its old stats.
    /// </summary>
    public void _btnDowngrade()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
        for (int i = 0; i < GameManager.gameInfo.ListChapHad.Count; i++)
        {
            if (_currCharacter.ID == GameManager.gameInfo.ListChapHad[i].ID)
            {
                // Level 1 is the floor. At level 1 the press only plays the click sound.
                if (GameManager.gameInfo.ListChapHad[i].Level >= 2)
                {
                    GameManager.gameInfo.ListChapHad[i].Level = GameManager.gameInfo.ListChapHad[i].Level - 1;
                    GameManager.SaveData();
                    // LoadInfoHeroToUI takes the level from ListChapHad, so the lowered level
                    // shows even though _currCharacter is not rebuilt.
                    LoadInfoHeroToUI(_currCharacter, false);
                    LoadContentListCharacter(_currCharacter);
                    LoadGoldAndDiamondOfGame();
                    CharacterIsShow.gameObject.GetComponent<PlayerUIController>().ShowEfLevelUp();
                }
                break;
            }
        }
    }
    /// <summary>
    /// Makes the viewed hero the selected one and saves. It does not check ownership. The 3D model
    /// is not swapped here; DelayShowCharacter and the back paths rebuild it when the selected ID
    /// no longer matches.
    /// </summary>
    public void _btnSelectCharacter()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.soundChangHero);
        if (GameManager.gameInfo.IDChapSelect != _currCharacter.ID)
        {
            GameManager.gameInfo.IDChapSelect = _currCharacter.ID;
            GameManager.SaveData();
            LoadInfoHeroToUI(_currCharacter, false);
            LoadContentListCharacter(_currCharacter);
        }
    }
    /// <summary>
    /// Switches the hero panel to hero id. An owned hero is loaded at its saved level and also
    /// becomes the selected hero. An unowned hero is previewed at level 1 without changing the
    /// selection. In both cases the 3D model is replaced with that hero's prefab.
    /// </summary>
    public void _btnChooseCharacter(int id)
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.soundChangHero);
        // Choosing the hero already in view only plays the sound.
        if (id != _currCharacter.ID)
        {
            for (int i = 0; i < GameManager.ListDataCharacter.Count; i++)
            {
                if (GameManager.ListDataCharacter[i].ID == id)
                {
                    _currCharacter = new Character();
                    bool isHas = false;
                    for (int j = 0; j < GameManager.gameInfo.ListChapHad.Count; j++)
                    {
                        if (id == GameManager.gameInfo.ListChapHad[j].ID)
                        {
                            isHas = true;
                            _currCharacter = SaveGetJsonDataFromLocalStorege.ReturnCharacterLevel(GameManager.ListDataCharacter[i], GameManager.gameInfo.ListChapHad[j].Level);
                            // Selection happens right away for owned heroes, with its own save and
                            // repaint. The repaint after the model swap below runs in both cases.
                            if (GameManager.gameInfo.IDChapSelect != _currCharacter.ID)
                            {
                                GameManager.gameInfo.IDChapSelect = _currCharacter.ID;
                                GameManager.SaveData();
                                LoadInfoHeroToUI(_currCharacter, false);
                                LoadContentListCharacter(_currCharacter);
                            }
                            break;
                        }
                    }
                    // Unowned heroes fall back to level 1, which the buy handlers then store as
                    // the starting level.
                    if (!isHas)
                    {
                        _currCharacter = SaveGetJsonDataFromLocalStorege.ReturnCharacterLevel(GameManager.ListDataCharacter[i], 1);
                    }
                    // The model is replaced even for an unowned preview. _btnBack and
                    // DelayShowCharacter later swap it back to the selected hero.
                    for (int j = 0; j < ListChapOnMenu.Count; j++)
                    {
                        if (_currCharacter.ID == ListChapOnMenu[j].GetComponent<InfoCharacter>().ID)
                        {
                            Destroy(CharacterIsShow);
                            CharacterIsShow = Instantiate(ListChapOnMenu[j], new Vector3(0, 0, 0), Quaternion.identity);
                            break;
                        }
                    }
                    LoadInfoHeroToUI(_currCharacter, false);
                    LoadContentListCharacter(_currCharacter);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Flips background music. The icon pair is set from the state before the flip, so music that
    /// was on shows the off icon.
    /// </summary>
    public void _btnMusic()
    {
        if (SoundController._isMusic)
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickOut);
            imgMusicOff.SetActive(true);
            imgMusicOn.SetActive(false);
            SoundController.instance._TurnMusicBackGround(false);
        }
        else
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
            imgMusicOff.SetActive(false);
            imgMusicOn.SetActive(true);
            SoundController.instance._TurnMusicBackGround(true);
        }

    }
    /// <summary>
    /// Flips sound effects. The click plays after the toggle call.
    /// </summary>
    public void _btnSound()
    {
        if (SoundController._isSound)
        {
            imgSoundOff.SetActive(true);
            imgSoundOn.SetActive(false);
            SoundController.instance._TurnSound(false);
        }
        else
        {
            imgSoundOff.SetActive(false);
            imgSoundOn.SetActive(true);
            SoundController.instance._TurnSound(true);
        }
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
    }
    /// <summary>
    /// Passes value to LanguageManager, then ticks the row whose index equals value. A value
    /// outside the row range leaves every row unticked.
    /// </summary>
    public void _btnSelectLanguage(int value)
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
        LanguageManager.Instance.ChangeLanguage(value);
        for (int i = 0; i < ListItemLanguage.Count; i++)
        {
            if (value == i)
            {
                ListItemLanguage[i].transform.GetChild(0).gameObject.SetActive(true);
                // Records the ticked index. DelayShowSetting reads the stored preference again on
                // each open rather than this field.
                valueLanguage = i;
            }
            else
            {
                ListItemLanguage[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }
    ///List Map
    public void _btnChooseMap(int idMap)
    {
        // Stores the chosen map ID for later use, then opens the item selection view over the map.
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
        // The map ID is stored before any play press, so the loading path can read it from local
        // storage.
        StStorageLocal.SetValueIDMap(idMap);
        ContenSelectItem.SetActive(true);
        StartCoroutine(DelayShowSelectItem(idMap));
    }
    /// <summary>
    /// Opens the map panel once. This is also the route that finishes the ClickCampain tutorial
    /// step inside DelayShowListMap.
    /// </summary>
    public void _btnGoToSelectMap()
    {
        if (!isListMap)
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
            StartCoroutine(DelayHideMain());
            StartCoroutine(DelayShowListMap());
            isListMap = true;
            LoadGoldAndDiamondOfGame();
        }
    }

    /// <summary>
    /// Pauses the menu music before the scene change and shows the loading overlay while Loading
    /// runs.
    /// </summary>
    public void _btnPlay()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.soundBtnPlay);
        SoundController.instance.bgSound.Pause();
        LoadingToPlay.SetActive(true);
        StartCoroutine(Loading());
    }

    /// <summary>
    /// Loads the gameplay scene in the background with activation held back, then waits at least 1
    /// s before allowing it.
    /// </summary>
    IEnumerator Loading()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("[3]GamePlay");
        // With allowSceneActivation false, Unity stops async progress at 0.9. The loop below waits
        // for that point rather than for 1.0, which is never reached while activation is held.
        async.allowSceneActivation = false;
        // Compares against 0.89 instead of exactly 0.9, so a progress value just under 0.9 due to
        // float rounding still ends the loop.
        while (async.progress < 0.89)
        {
            yield return null;
        }
        // The extra second keeps the loading overlay up for at least that long, even when loading
        // finishes at once.
        yield return new WaitForSeconds(1f);
        async.allowSceneActivation = true;
        SceneManager.LoadScene("[3]GamePlay");
    }

    public void _btnEndless()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickOut);
    }
    /// <summary>
    /// Goes back one level based on the screen flags, checked in priority order: settings, shop,
    /// select item, spin, daily task, then a default that returns to the main screen. With no flag
    /// set, it quits. Gold labels and _currCharacter are reloaded first, since the panel being left
    /// may have changed them.
    /// </summary>
    public void _btnBack()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickOut);
        // Reloading here also restores _currCharacter to the selected hero after a preview of
        // another hero.
        LoadDataFirtToGui();
        LoadDataInfoCharacter();

        // Same all-flags check as the Escape handler in Update.
        if (!isCharacter
            && !isSetting
            && !isShop
            && !isDailyBonus
            && !isDailyTask
            && !isListMap
            && !isSelectItem
            && !isEndLess
            && !isSpin)
        {
            Application.Quit();
        }
        else if (isSetting == true)
        {
            // Settings opened over the shop returns to the shop whether or not the map flag is
            // also set.
            if (isShop)
            {
                if (isListMap)
                {
                    StartCoroutine(DelayHideSetting());
                    StartCoroutine(DelayShowShop());
                }
                else
                {
                    StartCoroutine(DelayHideSetting());
                    StartCoroutine(DelayShowShop());
                }
            }
            else if (isListMap)
            {
                StartCoroutine(DelayHideSetting());
                StartCoroutine(DelayShowListMap());
                isListMap = true;
            }
            else if (isCharacter)
            {
                StartCoroutine(DelayHideSetting());
                StartCoroutine(DelayShowCharacter());
                isCharacter = true;
            }
            else
            {
                StartCoroutine(DelayHideSetting());
                StartCoroutine(DelayShowMain());
            }
        }
        else if (isShop)
        {
            // Leaving the shop returns to the screen it was opened from, picked by the flag still
            // set: map first, then hero panel, else main.
            if (isListMap)
            {
                StartCoroutine(DelayHideShop());
                StartCoroutine(DelayShowListMap());
                isListMap = true;
            }
            else if (isCharacter)
            {
                StartCoroutine(DelayHideShop());
                StartCoroutine(DelayShowCharacter());
                isCharacter = true;
            }
            else
            {
                StartCoroutine(DelayHideShop());
                StartCoroutine(DelayShowMain());
            }
        }
        else if (isSelectItem)
        {
            // Select item returns to the map only while the map flag is set. Otherwise the press
            // only reloads data.
            if (isListMap)
            {
                StartCoroutine(DelayHideSelectItem());
                StartCoroutine(DelayShowListMap());
                isListMap = true;
            }
        }
        else if (isSpin)
        {
            // Spin, daily task and the default branch return to main and replace the hero model if
            // the selected ID changed while away, for example after a spin or a preview.
            StartCoroutine(DelayHideSpin());
            StartCoroutine(DelayShowMain());
            // Compares the model's InfoCharacter.ID with the saved selection. A match keeps the
            // current instance.
            if (CharacterIsShow.GetComponent<InfoCharacter>().ID != GameManager.gameInfo.IDChapSelect)
            {
                Destroy(CharacterIsShow);
                for (int i = 0; i < ListChapOnMenu.Count; i++)
                {
                    int ID = ListChapOnMenu[i].GetComponent<InfoCharacter>().ID;
                    if (GameManager.gameInfo.IDChapSelect == ID)
                    {
                        CharacterIsShow = Instantiate(ListChapOnMenu[i], new Vector3(0, 0, 0), Quaternion.identity);
                        break;
                    }
                }
            }
        }
        else if (isDailyTask)
        {
            // DelayHideMission clears isDailyTask. The task content itself is switched off by
            // DelayShowMain, started on the next line.
            StartCoroutine(DelayHideMission());
            StartCoroutine(DelayShowMain());
            if (CharacterIsShow.GetComponent<InfoCharacter>().ID != GameManager.gameInfo.IDChapSelect)
            {
                Destroy(CharacterIsShow);
                for (int i = 0; i < ListChapOnMenu.Count; i++)
                {
                    int ID = ListChapOnMenu[i].GetComponent<InfoCharacter>().ID;
                    if (GameManager.gameInfo.IDChapSelect == ID)
                    {
                        CharacterIsShow = Instantiate(ListChapOnMenu[i], new Vector3(0, 0, 0), Quaternion.identity);
                        break;
                    }
                }
            }
        }
        else
        {
            // Default path, reached for example from the hero panel or the daily bonus.
            // DelayShowMain runs every panel's hide coroutine itself.
            StartCoroutine(DelayShowMain());
            if (CharacterIsShow.GetComponent<InfoCharacter>().ID != GameManager.gameInfo.IDChapSelect)
            {
                Destroy(CharacterIsShow);
                for (int i = 0; i < ListChapOnMenu.Count; i++)
                {
                    int ID = ListChapOnMenu[i].GetComponent<InfoCharacter>().ID;
                    if (GameManager.gameInfo.IDChapSelect == ID)
                    {
                        CharacterIsShow = Instantiate(ListChapOnMenu[i], new Vector3(0, 0, 0), Quaternion.identity);
                        break;
                    }
                }
            }

        }
    }
    /// <summary>
    /// Claims daily bonus slot id. It applies the slot's reward, saves, stores the claim time and
    /// next slot value, marks the slot claimed and pulses its mark. Rewards by slot: 0 gives 1000
    /// gold, 1 and 4 a health item, 2 a mana item, 3 2000 gold, 5 a shield item, 6 3000 gold.
    /// </summary>
    public void _btnReceive(int id)
    {
        // An id outside 0 to 6 grants nothing but still runs the save and bookkeeping below.
        switch (id)
        {
            case 0:
                GameManager.gameInfo.Gold += 1000;
                SoundController.instance.PlayRandomSfx(SoundController.instance.soundAddGold);
                break;
            case 1:
                GameManager.gameInfo.CountHealth += 1;
                SoundController.instance.PlayRandomSfx(SoundController.instance.soundReviceReward);
                break;
            case 2:
                GameManager.gameInfo.CountMana++;
                SoundController.instance.PlayRandomSfx(SoundController.instance.soundReviceReward);
                break;
            case 3:
                GameManager.gameInfo.Gold += 2000;
                SoundController.instance.PlayRandomSfx(SoundController.instance.soundAddGold);
                break;
            case 4:
                GameManager.gameInfo.CountHealth += 1;
                SoundController.instance.PlayRandomSfx(SoundController.instance.soundReviceReward);
                break;
            case 5:
                GameManager.gameInfo.CountShield++;
                SoundController.instance.PlayRandomSfx(SoundController.instance.soundReviceReward);
                break;
            case 6:
                GameManager.gameInfo.Gold += 3000;
                SoundController.instance.PlayRandomSfx(SoundController.instance.soundAddGold);
                break;
            default:

                break;
        }
        // The reward is saved before the claim time and slot value, which are stored through
        // StStorageLocal.
        GameManager.SaveData();
        LoadDataFirtToGui();
        LoadDataInfoCharacter();
        // The claim time is the moment of this press. CheckDailyBonus measures whole days from it.
        StStorageLocal.SetTimeDailyBonus(DateTime.Now);
        // Slot 6 ends the streak: storing 0 makes the next CheckDailyBonus offer slot 0 again. Any
        // other slot stores id+1 as the next slot to claim.
        if (id == 6)
        {
            StStorageLocal.SetValueDailyBonus(0);
        }
        else
        {
            StStorageLocal.SetValueDailyBonus(id + 1);
        }
        // The model is rebuilt here as well, in case the selection changed while the bonus panel
        // was open.
        if (CharacterIsShow.GetComponent<InfoCharacter>().ID != GameManager.gameInfo.IDChapSelect)
        {
            Destroy(CharacterIsShow);
            for (int i = 0; i < ListChapOnMenu.Count; i++)
            {
                int ID = ListChapOnMenu[i].GetComponent<InfoCharacter>().ID;
                if (GameManager.gameInfo.IDChapSelect == ID)
                {
                    CharacterIsShow = Instantiate(ListChapOnMenu[i], new Vector3(0, 0, 0), Quaternion.identity);
                    break;
                }
            }
        }
        // Switches this slot straight to its received look, without calling LoadDailyBonus again.
        ListItemDailyBonus[id].transform.GetChild(5).gameObject.SetActive(false);
        ListItemDailyBonus[id].transform.GetChild(4).GetChild(0).gameObject.SetActive(false);
        ListItemDailyBonus[id].transform.GetChild(4).GetChild(1).gameObject.SetActive(true);
        // Recorded before the tween starts, because the Scale callback finds the slot through
        // CurrentItem.
        CurrentItem = id;
        // Pulse: Scale receives values from 1 to 2.5 over 0.1 s, and Unscale, passed as the second
        // callback, starts the way back.
        Common.ValueFromTo(this.gameObject, 1f, 2.5f, 0.1f, "Scale", "Unscale", iTween.EaseType.easeInOutQuad);
    }
    /// <summary>
    /// Opens the star collection panel. _btnBackStarCollect closes it.
    /// </summary>
    public void _btnColectStar()
    {
        PanelStarCollect.SetActive(true);
    }
    /// <summary>
    /// Tween step callback. It sets a uniform scale on child 4/1 of the slot in CurrentItem, the
    /// claimed mark that _btnReceive just turned on.
    /// </summary>
    void Scale(float scale)
    {
        ListItemDailyBonus[CurrentItem].transform.GetChild(4).GetChild(1).localScale = new Vector3(scale, scale, scale);
    }
    /// <summary>
    /// Second half of the pulse: scales the claimed mark from 2.5 back to 1 over 0.2 s, twice as
    /// long as the grow phase.
    /// </summary>
    void Unscale()
    {
        Common.ValueFromTo(this.gameObject, 2.5f, 1f, 0.2f, "Scale", iTween.EaseType.easeInOutQuad);
    }



    public void _btnSkill1()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
    }

    public void _btnSkill2()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
    }
    public void _btnTapPlayer()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.soundChangHero);
    }
    /// <summary>
    /// Wipes every PlayerPrefs key, including the bonus, rate and video counters, then restarts at
    /// the loading scene.
    /// </summary>
    public void _btnResetGame()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("[1]Loading");
    }
    public void _btnBackStarCollect()
    {
        PanelStarCollect.SetActive(false);
    }
    public void ShowPaneNotification()
    {
        PaneNotification.SetActive(true);
    }
    #endregion

    #region DELAY
    /// <summary>
    /// ///////////////////////////////////////////////MainContent/////////////////////////////////////////////
    /// </summary>
    IEnumerator DelayShowMain()
    {
        // Returns to the main screen. Most screen flags are cleared at once, so back and Escape
        // treat main as current during the animation. Every panel's hide coroutine starts in
        // parallel, and after 0.3 s and 0.2 s waits the content roots switch to main and the
        // widgets animate in with a stagger. It ends by checking the rate prompt. isSpin is not
        // cleared here; DelayHideSpin clears it.
        isMain = true;
        isShop = false;
        isCharacter = false;
        isSetting = false;
        isSelectItem = false;
        isDailyBonus = false;
        isDailyTask = false;
        isListMap = false;

        // The corner backgrounds are turned off at once. Panel show coroutines turn them back on.
        bgTopLeft.SetActive(false);
        bgBotRight.SetActive(false);
        StartCoroutine(DelayHideShop());
        StartCoroutine(DelayHideCharacter());
        StartCoroutine(DelayHideSetting());
        StartCoroutine(DelayHideSelectItem());
        StartCoroutine(DelayHideDailyBonus());
        StartCoroutine(DelayHideListMap());
        yield return new WaitForSeconds(0.3f);
        // The back button switches to its main-screen look after 0.3 s, once the hide animations
        // are well under way.
        btnBack.transform.GetChild(0).gameObject.SetActive(false);
        btnBack.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);

        // Roots switch 0.5 s after the start. CharacterIsShow must exist by this point.
        MainContent.SetActive(true);
        CharacterContent.SetActive(false);
        SettingContent.SetActive(false);
        btnBack.SetActive(true);
        ShopContent.SetActive(false);
        DailyBonusContent.SetActive(false);
        DailyTaskContent.SetActive(false);
        ContenSelectItem.SetActive(false);
        ListMapContent.SetActive(false);
        CharacterIsShow.SetActive(true);

        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.01f);
        // The star button is hidden because it belongs to the map panel only.
        btnStarColect.SetActive(false);
        for (int i = 0; i < ListMainTop.Count; i++)
        {
            ListMainTop[i].transform.GetComponent<Animator>().Play("In");
            yield return new WaitForSeconds(0.01f);
        }
        for (int i = 0; i < ListMainRight.Count; i++)
        {
            ListMainRight[i].transform.GetComponent<Animator>().Play("In");
            yield return new WaitForSeconds(0.03f);
        }
        for (int i = 0; i < ListMainLeft.Count; i++)
        {
            ListMainLeft[i].transform.GetComponent<Animator>().Play("In");
            yield return new WaitForSeconds(0.03f);
        }
        // Checked only after all widgets are in, so the rate panel opens over the finished main
        // screen.
        CheckShowRate();
    }
    /// <summary>
    /// Plays "Out" on every main widget in the same frame. Callers that start a show coroutine
    /// alongside it depend on that coroutine's own wait to let the animation finish.
    /// </summary>
    IEnumerator DelayHideMain()
    {
        for (int i = 0; i < ListMainLeft.Count; i++)
        {
            ListMainLeft[i].transform.GetComponent<Animator>().Play("Out");
        }
        for (int i = 0; i < ListMainRight.Count; i++)
        {
            ListMainRight[i].transform.GetComponent<Animator>().Play("Out");
        }
        for (int i = 0; i < ListMainTop.Count; i++)
        {
            ListMainTop[i].transform.GetComponent<Animator>().Play("Out");
        }
        yield return null;
    }
    /// <summary>
    /// ///////////////////////////////////////////CHARACTER//////////////////////////////////////////////////
    /// </summary>
    IEnumerator DelayShowCharacter()
    {
        // Waits 0.5 s so the main widgets' "Out" animation plays before the hero panel replaces
        // them.
        yield return new WaitForSeconds(0.5f);

        // In the PlayerDie tutorial step, the hero highlight is removed and the upgrade button's
        // pointer and dim layer are shown instead.
        if (!GameManager.instance.currentTut.isCompleteLevel
            && GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.PlayerDie)
        {
            LayerFuzzy.SetActive(false);
            btnHero.transform.SetParent(LayerFuzzy.transform.parent);
            btnHero.transform.GetChild(0).gameObject.SetActive(false);
            LayerrFuzzyCharacter.SetActive(true);
            btnUpgrade.transform.GetChild(0).gameObject.SetActive(true);
        }
        btnBack.transform.GetChild(0).gameObject.SetActive(true);
        btnBack.transform.GetChild(1).gameObject.SetActive(false);
        CharacterContent.SetActive(true);
        ShopContent.SetActive(false);
        btnBack.SetActive(true);
        MainContent.SetActive(false);
        SettingContent.SetActive(false);
        DailyBonusContent.SetActive(false);
        DailyTaskContent.SetActive(false);
        ContenSelectItem.SetActive(false);
        ListMapContent.SetActive(false);
        CharacterIsShow.SetActive(true);

        // The model is rebuilt when the saved selection no longer matches it, for example after a
        // preview or a change made on another screen.
        if (CharacterIsShow.GetComponent<InfoCharacter>().ID != GameManager.gameInfo.IDChapSelect)
        {
            Destroy(CharacterIsShow);
            for (int i = 0; i < ListChapOnMenu.Count; i++)
            {
                int ID = ListChapOnMenu[i].GetComponent<InfoCharacter>().ID;
                if (GameManager.gameInfo.IDChapSelect == ID)
                {
                    CharacterIsShow = Instantiate(ListChapOnMenu[i], new Vector3(0, 0, 0), Quaternion.identity);
                    break;
                }
            }
        }
        for (int i = 0; i < ListCharacter.Count; i++)
        {
            ListCharacter[i].transform.GetComponent<Animator>().Play("In");
        }
        btnStarColect.SetActive(false);
        for (int i = 0; i < ListMainTop.Count; i++)
        {
            ListMainTop[i].transform.GetComponent<Animator>().Play("In");
            yield return new WaitForSeconds(0.01f);
        }
        // Both return flags are cleared, so leaving and re-entering this scene later does not
        // reopen the hero panel by itself.
        StStorageLocal.SetReturnListMap(false);
        StStorageLocal.SetReturnHero(false);
        // _currCharacter is reloaded from the saved selection before painting, so the panel always
        // opens on the selected hero.
        LoadDataInfoCharacter();
        LoadInfoHeroToUI(_currCharacter, false);
        LoadContentListCharacter(_currCharacter);
    }
    /// <summary>
    /// Plays "Out" on the hero panel widgets, staggers the top widgets, then waits 0.4 s. It clears
    /// no flag and hides no root; the show coroutine that runs next does both.
    /// </summary>
    IEnumerator DelayHideCharacter()
    {
        bgTopLeft.transform.GetComponent<Animator>().Play("Out");
        bgBotRight.transform.GetComponent<Animator>().Play("Out");
        for (int i = 0; i < ListCharacter.Count; i++)
        {
            ListCharacter[i].transform.GetComponent<Animator>().Play("Out");
        }
        for (int i = 0; i < ListMainTop.Count; i++)
        {
            ListMainTop[i].transform.GetComponent<Animator>().Play("Out");
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(0.4f);
    }
    /// <summary>
    /// ///////////////////////////////////setting//////////////////////////////
    /// </summary>
    IEnumerator DelayShowSetting()
    {
        // Set before the wait as well as by the caller, so a back press during the 0.5 s delay
        // already sees settings as open.
        isSetting = true;
        yield return new WaitForSeconds(0.5f);
        SettingContent.SetActive(true);
        // Settings sit over whatever was showing: the shop when isShop is set, else the map when
        // isListMap is set, else main.
        if (isShop)
        {
            MainContent.SetActive(false);
            ShopContent.SetActive(true);
        }
        else
        {
            ShopContent.SetActive(false);
            if (isListMap)
            {
                ListMapContent.SetActive(true);
            }
            else
            {
                MainContent.SetActive(true);
                ListMapContent.SetActive(false);
            }
        }
        CharacterContent.SetActive(false);
        DailyBonusContent.SetActive(false);
        DailyTaskContent.SetActive(false);
        ContenSelectItem.SetActive(false);



        for (int i = 0; i < ListSetting.Count; i++)
        {
            ListSetting[i].transform.GetComponent<Animator>().Play("In");
        }
        btnBack.transform.GetChild(0).gameObject.SetActive(true);
        btnBack.transform.GetChild(1).gameObject.SetActive(false);
        btnBack.SetActive(true);
        if (SoundController._isMusic)
        {
            imgMusicOff.SetActive(false);
            imgMusicOn.SetActive(true);
        }
        else
        {
            imgMusicOff.SetActive(true);
            imgMusicOn.SetActive(false);
        }
        if (SoundController._isSound)
        {
            imgSoundOff.SetActive(false);
            imgSoundOn.SetActive(true);
        }
        else
        {
            imgSoundOff.SetActive(true);
            imgSoundOn.SetActive(false);
        }
        // The checked language comes from the "Language" preference on each open, not from
        // valueLanguage.
        int value = PlayerPrefs.GetInt("Language");
        for (int i = 0; i < ListItemLanguage.Count; i++)
        {
            if (value == i)
            {
                ListItemLanguage[i].transform.GetChild(0).gameObject.SetActive(true);
                valueLanguage = i;
            }
            else
            {
                ListItemLanguage[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Staggers the settings widgets out, waits 0.4 s, then clears isSetting and hides the root. A
    /// back press during that wait still sees settings as open.
    /// </summary>
    IEnumerator DelayHideSetting()
    {
        for (int i = 0; i < ListSetting.Count; i++)
        {
            ListSetting[i].transform.GetComponent<Animator>().Play("Out");
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(0.4f);
        isSetting = false;
        SettingContent.SetActive(false);
    }

    /// <summary>
    /// ////////////////////////////////////////////SHOP////////////////////////////////////
    /// </summary>
    IEnumerator DelayShowShop()
    {
        // Set before and after the wait, so the flag holds through the 0.5 s delay in which other
        // coroutines may run.
        isShop = true;
        yield return new WaitForSeconds(0.5f);
        MainContent.SetActive(false);
        ShopContent.SetActive(true);
        CharacterContent.SetActive(false);
        SettingContent.SetActive(false);
        DailyBonusContent.SetActive(false);
        DailyTaskContent.SetActive(false);
        ContenSelectItem.SetActive(false);
        ListMapContent.SetActive(false);
        PanelSpin.SetActive(false);
        btnBack.transform.GetChild(0).gameObject.SetActive(true);
        btnBack.transform.GetChild(1).gameObject.SetActive(false);
        btnBack.SetActive(true);
        // The hero model is hidden while the shop is open. DelayShowMain and DelayShowCharacter
        // show it again.
        CharacterIsShow.SetActive(false);
        isShop = true;

        bgTopLeft.SetActive(true);
        bgBotRight.SetActive(true);
        bgTopLeft.transform.GetComponent<Animator>().Play("In");
        bgBotRight.transform.GetComponent<Animator>().Play("In");

        btnStarColect.SetActive(false);
        for (int i = 0; i < ListMainTop.Count; i++)
        {
            ListMainTop[i].transform.GetComponent<Animator>().Play("In");
            yield return new WaitForSeconds(0.01f);
        }

        // The shop list animates in last, after the staggered top widgets.
        ListShop.transform.GetComponent<Animator>().Play("In");
    }
    /// <summary>
    /// Animates the shop out, then after a 0.4 s wait clears isShop and hides the shop root.
    /// </summary>
    IEnumerator DelayHideShop()
    {
        ListShop.transform.GetComponent<Animator>().Play("Out");
        bgTopLeft.transform.GetComponent<Animator>().Play("Out");
        bgBotRight.transform.GetComponent<Animator>().Play("Out");
        for (int i = 0; i < ListMainTop.Count; i++)
        {
            ListMainTop[i].transform.GetComponent<Animator>().Play("Out");
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(0.4f);
        isShop = false;
        ShopContent.SetActive(false);
    }
    /// <summary>
    /// ///////////////////////////////DAILYBONUS//////////////////////////////////////////
    /// </summary>
    IEnumerator DelayShowDailyBonus()
    {
        // Bonus panel animation. LoadDailyBonus has already set the flag and root state, and
        // isDailyBonus is set again here after the stagger.
        bgTopLeft.SetActive(true);
        bgBotRight.SetActive(true);
        bgTopLeft.transform.GetComponent<Animator>().Play("In");
        bgBotRight.transform.GetComponent<Animator>().Play("In");

        btnStarColect.SetActive(false);
        for (int i = 0; i < ListMainTop.Count; i++)
        {
            ListMainTop[i].transform.GetComponent<Animator>().Play("In");
            yield return new WaitForSeconds(0.01f);
        }
        DailyBonusContent.SetActive(true);
        DailyBonusContent.transform.GetComponent<Animator>().Play("In");
        isDailyBonus = true;
    }
    /// <summary>
    /// Plays the bonus panel's "Out" and clears isDailyBonus after 0.4 s. DelayShowMain starts this
    /// on every return to the main screen.
    /// </summary>
    IEnumerator DelayHideDailyBonus()
    {
        DailyBonusContent.transform.GetComponent<Animator>().Play("Out");
        yield return new WaitForSeconds(0.4f);
        isDailyBonus = false;
        DailyBonusContent.SetActive(false);
    }
    /// <summary>
    /// //////////////////////////////ListMap///////////////////////////////
    /// </summary>
    IEnumerator DelayShowListMap()
    {
        // Waits 0.5 s for the main widgets to leave. Reaching the map while the tutorial is at
        // ClickCampain finishes the tutorial: highlights are removed, the state becomes End and
        // the completed tutorial is saved.
        yield return new WaitForSeconds(0.5f);
        if (!GameManager.instance.currentTut.isCompleteLevel
            && GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.ClickCampain)
        {
            LayerFuzzyBack.SetActive(false);
            btnBack.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            LayerFuzzy.SetActive(false);
            btnCampain.transform.SetParent(LayerFuzzy.transform.parent);
            btnCampain.transform.GetChild(0).gameObject.SetActive(false);
            GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.End;
            GameManager.instance.currentTut.isCompleteLevel = true;
            StStorageLocal.SetCompleteTutorial(GameManager.instance.currentTut);
        }

        MainContent.SetActive(false);
        CharacterContent.SetActive(false);
        SettingContent.SetActive(false);
        ShopContent.SetActive(false);
        DailyBonusContent.SetActive(false);
        DailyTaskContent.SetActive(false);
        ContenSelectItem.SetActive(false);
        ListMapContent.SetActive(true);
        btnBack.transform.GetChild(0).gameObject.SetActive(true);
        btnBack.transform.GetChild(1).gameObject.SetActive(false);
        btnBack.SetActive(true);
        // The hero model is hidden on the map panel.
        CharacterIsShow.SetActive(false);
        for (int i = 0; i < ListMap.Count; i++)
        {
            ListMap[i].transform.GetComponent<Animator>().Play("In");
        }

        btnStarColect.SetActive(true);
        // The star collection label uses the translation key for the scroll index 0 to 3. Any
        // other index uses the key for index 0.
        switch (ScrollListMap.IndexIDScroll)
        {
            case 0:
                txtStatCollert.text = LanguageManager.Instance.getTranslation("PlanetEarth");
                break;
            case 1:
                txtStatCollert.text = LanguageManager.Instance.getTranslation("PlanetMars");
                break;
            case 2:
                txtStatCollert.text = LanguageManager.Instance.getTranslation("PlanetSaturn");
                break;
            case 3:
                txtStatCollert.text = LanguageManager.Instance.getTranslation("PlanetJupiter");
                break;
            default:
                txtStatCollert.text = LanguageManager.Instance.getTranslation("PlanetEarth");
                break;
        }
        btnStarColect.transform.GetComponent<Animator>().Play("In");
        bgTopLeft.SetActive(true);
        bgBotRight.SetActive(true);
        bgTopLeft.transform.GetComponent<Animator>().Play("In");
        bgBotRight.transform.GetComponent<Animator>().Play("In");
        for (int i = 0; i < ListMainTop.Count; i++)
        {
            ListMainTop[i].transform.GetComponent<Animator>().Play("In");
            yield return new WaitForSeconds(0.01f);
        }
        // Return flags are cleared once the map has been reached, then the map buttons are painted
        // from saved progress.
        StStorageLocal.SetReturnListMap(false);
        StStorageLocal.SetReturnHero(false);
        LoadListMap();
    }
    /// <summary>
    /// Animates the map widgets and star button out, then waits. It clears no flag; DelayShowMain
    /// and the panel that opens next reset the state.
    /// </summary>
    IEnumerator DelayHideListMap()
    {
        for (int i = 0; i < ListMap.Count; i++)
        {
            ListMap[i].transform.GetComponent<Animator>().Play("Out");
        }
        btnStarColect.transform.GetComponent<Animator>().Play("Out");
        for (int i = 0; i < ListMainTop.Count; i++)
        {
            ListMainTop[i].transform.GetComponent<Animator>().Play("Out");
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(0.4f);
    }

    /// <summary>
    /// ////////////////////////////SelectCap/////////////////////////////////////
    /// </summary>
    IEnumerator DelayShowSelectItem(int idMap)
    {
        // Unlike the other show coroutines, this one does not wait first. The item view was
        // already activated by _btnChooseMap, and idMap is not read here.
        txtGoldBuyItem.text = GameManager.gameInfo.Gold.ToString();
        isSelectItem = true;
        for (int i = 0; i < ListItem.Count; i++)
        {
            ListItem[i].transform.GetComponent<Animator>().Play("In");
        }

        bgTopLeft.SetActive(true);
        bgBotRight.SetActive(true);
        bgTopLeft.transform.GetComponent<Animator>().Play("In");
        bgBotRight.transform.GetComponent<Animator>().Play("In");
        for (int i = 0; i < ListMainTop.Count; i++)
        {
            ListMainTop[i].transform.GetComponent<Animator>().Play("In");
            yield return new WaitForSeconds(0.01f);
        }
    }
    /// <summary>
    /// Animates the item selection widgets out, then after 0.4 s clears isSelectItem and hides
    /// ContenSelectItem.
    /// </summary>
    IEnumerator DelayHideSelectItem()
    {
        bgTopLeft.transform.GetComponent<Animator>().Play("Out");
        bgBotRight.transform.GetComponent<Animator>().Play("Out");
        for (int i = 0; i < ListItem.Count; i++)
        {
            ListItem[i].transform.GetComponent<Animator>().Play("Out");
        }
        for (int i = 0; i < ListMainTop.Count; i++)
        {
            ListMainTop[i].transform.GetComponent<Animator>().Play("Out");
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(0.4f);
        isSelectItem = false;
        ContenSelectItem.SetActive(false);
    }
    /// <summary>
    /// /////////////////////////////Mission////////////////////////
    /// </summary>
    IEnumerator DelayShowMission()
    {
        // Daily task view: main stays active underneath and the back button is hidden, so leaving
        // depends on the Escape path in Update or on a control in the task view.
        isDailyTask = true;
        yield return new WaitForSeconds(0.5f);
        MainContent.SetActive(true);
        CharacterContent.SetActive(false);
        SettingContent.SetActive(false);
        btnBack.SetActive(false);
        ShopContent.SetActive(false);
        DailyBonusContent.SetActive(false);
        ContenSelectItem.SetActive(false);
        ListMapContent.SetActive(false);
        DailyTaskContent.SetActive(true);
    }
    /// <summary>
    /// Animates the top widgets out and clears isDailyTask after 0.4 s. DelayShowMain turns off the
    /// task content itself.
    /// </summary>
    IEnumerator DelayHideMission()
    {
        bgTopLeft.transform.GetComponent<Animator>().Play("Out");
        bgBotRight.transform.GetComponent<Animator>().Play("Out");
        for (int i = 0; i < ListMainTop.Count; i++)
        {
            ListMainTop[i].transform.GetComponent<Animator>().Play("Out");
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(0.4f);
        isDailyTask = false;
        ContenSelectItem.SetActive(false);
    }

    /// <summary>
    /// ////////////////////////////////Rank slot///////////////////////////////
    /// </summary>
    IEnumerator DelayShowRank()
    {
        // Only waits 0.5 s and changes no content.
        yield return new WaitForSeconds(0.5f);
    }
    IEnumerator DelayHideRank()
    {
        yield return null;
    }
    IEnumerator DelayShowRate()
    {
        yield return new WaitForSeconds(0.5f);
    }
    IEnumerable DelayHideRate()
    {
        yield return null;
    }

    /// <summary>
    /// Opens the spin panel over main with the back button hidden, then has SpinController load its
    /// data. isSpin is set before and after the wait so it holds throughout.
    /// </summary>
    IEnumerator DelayShowSpin()
    {
        isSpin = true;
        yield return new WaitForSeconds(0.5f);
        MainContent.SetActive(true);
        CharacterContent.SetActive(false);
        SettingContent.SetActive(false);
        btnBack.SetActive(false);
        ShopContent.SetActive(false);
        DailyBonusContent.SetActive(false);
        ContenSelectItem.SetActive(false);
        ListMapContent.SetActive(false);
        DailyTaskContent.SetActive(false);
        PanelSpin.SetActive(true);
        SpinController.instance.LoadAllData();
        isSpin = true;
    }
    /// <summary>
    /// Animates widgets out, then after 0.4 s clears isSpin and hides the spin panel. _btnBack
    /// pairs it with DelayShowMain.
    /// </summary>
    IEnumerator DelayHideSpin()
    {
        bgTopLeft.transform.GetComponent<Animator>().Play("Out");
        bgBotRight.transform.GetComponent<Animator>().Play("Out");
        for (int i = 0; i < ListItem.Count; i++)
        {
            ListItem[i].transform.GetComponent<Animator>().Play("Out");
        }
        for (int i = 0; i < ListMainTop.Count; i++)
        {
            ListMainTop[i].transform.GetComponent<Animator>().Play("Out");
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(0.4f);
        isSpin = false;
        PanelSpin.SetActive(false);
    }
    #endregion

}
