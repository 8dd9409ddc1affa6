/*
 * Drives the in-level HUD, the pause, win, lose and revive panels, and the actions of their
 * buttons. Gameplay code pushes values in through the public Show and ShowValue methods. Each of
 * these sets the main bar at once, and iTween animates a trailing red bar and the text from the
 * last shown value, which the tg fields hold. Win and lose run as coroutines: they stop input,
 * move the camera, then open a panel, count up its numbers, and credit gold to
 * GameManager.gameInfo before saving. Ad results arrive through a locked queue that Update drains,
 * and the revive countdown also runs in Update on unscaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIPlayController : MonoBehaviour {

    /// <summary>
    /// Start sets this only when it is still null, so a second instance leaves it pointing at the
    /// first one.
    /// </summary>
    public static UIPlayController instance;
    /// <summary>
    /// Backdrop that every panel method toggles. The panel methods set it together with all four
    /// panels, so at most one of them is left visible.
    /// </summary>
    public GameObject Canvas;                           // khung mo fail win active false

    public GameObject PanelPause;                       // pham chau 

    public GameObject PanelWin;                         // pham chien thang

    public GameObject PanelLose;                           // pham thua

    public GameObject PanelVideoToReBorn;               // pham video ve hoi sinh

    public Text txtHealpoint;                           // heath point

    public Text txtMana;                                //  mana

    public Image slideHealPoint;                        // slide heath

    public Image slideMana;                             // slide mana                  

    /// <summary>
    /// The main fill (slideHealPoint) jumps straight to the new ratio. This red fill is tweened
    /// behind it, so a loss shows as a red strip shrinking over one second. slideManaRed and
    /// slideBossRed work the same way.
    /// </summary>
    public Image slideHealthRed;

    public Image slideManaRed;

    /// <summary>
    /// Indexed by position: 0 is health, 1 is mana, 2 is shield. Each entry needs a Button and a
    /// child at index 1 that marks the item as available.
    /// </summary>
    public List<GameObject> ListItem;                   // danh sách các item có thể sử dụng

    /// <summary>
    /// Each star's child 0 is the lit image. delayShowWin and delayShowLose turn these off, and
    /// ShowStar turns them on.
    /// </summary>
    public GameObject Star1;

    public GameObject Star2;

    public GameObject Star3;


    [Header("Setting")]
    public  GameObject imgSoundOn;
    public  GameObject imgSoundOff;
    public  GameObject imgMusicOn;
    public  GameObject imgMusicOff;


    [Header("PanelBoss")]
    public GameObject PanelBoss;                        //Panel boss

    public Image slideBoss;

    public Image slideBossRed;

    public GameObject PanelBossWarning;                 //Panel Boss Warning (Chay file animation cho de nhin)





    [Header("PanelCreep")]
    public GameObject PanelCreep;                       // pham creep

    public GameObject isHaveBoss;                       // kiem tra xem map có boss khong (nếu có mới hiện slide mob còn không thì ẩn đi)

    public Image slideCreep;

    /// <summary>
    /// Marker moved along x from -262 at an empty bar to 262 at a full bar, in step with
    /// slideCreep.
    /// </summary>
    public Transform imCreep;

    public GameObject panelDieInTut;

    [Header("PanelWatchVideo")]
    public Text txtTimeRevice;

    public Image imSliderRevice;

    /// <summary>
    /// Bonus button on the win panel. callsuccessx2golds hides it after crediting the bonus, so the
    /// bonus is paid once per press that completes an ad.
    /// </summary>
    public GameObject X2Gold;


   [Header("GoldDrop")]
    public GameObject PanelGold;                        //Panel tính tổng vàng nhan duoc
    public Text TextGold;                               //Text tinh tong vang
    public GameObject GoldDrop;                         //Vàng roi trong game
    public GameObject ComboGO;

    [HideInInspector]
    public int currentShowCombo;
    [Header("Txt Level")]
    [HideInInspector]
    public  Text TxtLevelWin;
    public Text TxtGoldReviceW;
    public  Text TxtHealthPlayerW;
    public Text TxtLevelLose;
    public Text TxtGoldReviceL;
    public  Text TxtHealthPlayerL;
    public Text TxtPointWin;
    public Text TxtPointL;
    public Text TextRandom;

    [HideInInspector]
    public int ValuePoint;

    /// <summary>
    /// Last player health drawn on screen. ShowValueHealChange uses it as the start of the next
    /// red-bar tween and then replaces it. tgMana, tgHeathBoss and tgCountcrep play the same role
    /// for their bars.
    /// </summary>
    private float tgHealth;

    private float tgMana;

    private float tgHeathBoss;

    private float tgCountcrep;

    /// <summary>
    /// Value of realtimeSinceStartup when the revive panel opened. The countdown in Update measures
    /// from it.
    /// </summary>
    private float TimeStarSaveMe;

    /// <summary>
    /// True while the revive countdown runs. The timeout coroutine and both revive paths clear it.
    /// </summary>
    private bool isRunSvame;

    /// <summary>
    /// Handle kept so a revive can stop the pending timeout coroutine.
    /// </summary>
    private Coroutine runWaitForRealTime;
    /// <summary>
    /// Seconds the revive panel waits before falling through to the lose screen.
    /// </summary>
    private float TimeSkipSaveme = 6f;
    /// <summary>
    /// Bonus gold rolled once in Start. It is printed on the win panel and credited by the ad
    /// bonus.
    /// </summary>
    private int rdmorecoint;

    /// <summary>
    /// True during a boss-bar flash, so hits within the 0.2 s flash do not start another flash.
    /// </summary>
    private bool isNhay;

    /// <summary>
    /// Set on the first ShowWin and never cleared here, so the win sequence runs at most once per
    /// loaded scene.
    /// </summary>
    private bool isShowWin;

    /// <summary>
    /// Level gold from ShowWin, kept so the ad bonus can count up to the full total.
    /// </summary>
    private float tgMoney;

    /// <summary>
    /// Ad callbacks are queued here and run in Update, so they touch Unity objects from the main
    /// thread. The queue is locked on both sides, since the callbacks may come from another thread.
    /// </summary>
    public Queue<System.Action> ExecuteOnMainThread = new Queue<System.Action>();
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Every overlay panel starts hidden. The creep progress panel shows first, and
        // ShowpanelBoss later swaps it for the boss bar.
        Canvas.SetActive(false);
        PanelPause.SetActive(false);
        PanelLose.SetActive(false);
        PanelWin.SetActive(false);
        PanelVideoToReBorn.SetActive(false);
        PanelBoss.SetActive(false);
        PanelCreep.SetActive(true);
        // The extra creep-bar element is shown only on maps that have a boss.
        if (GameController.instance.IsHaveBoss)
        {
            isHaveBoss.SetActive(true);
        }
        else
        {
            isHaveBoss.SetActive(false);
        }
        LoadItem();
        // With int arguments the upper bound is exclusive, so the bonus is 400 to 549.
        rdmorecoint = Random.Range(400, 550);
        ComboGO.SetActive(false);
    }
    void Update()
    {
        // The whole queue is drained while the lock is held. Monitor locks are re-entrant, so an
        // action that enqueues another one on this thread still has it run in the same pass.
        lock (ExecuteOnMainThread)
        {
            while (ExecuteOnMainThread.Count > 0)
            {
                ExecuteOnMainThread.Dequeue().Invoke();
            }
        }
        // Revive countdown. The timeout, text and fill use realtimeSinceStartup because the panel
        // pauses the game with timeScale 0.
        if (isRunSvame)
        {
            // Once TimeSkipSaveme real seconds have passed, fall through to the lose screen.
            if (Time.realtimeSinceStartup - TimeStarSaveMe >= TimeSkipSaveme)
            {
                // StartCoroutine runs WaitForRealTime synchronously up to its first yield, and
                // that part clears isRunSvame. So the timeout coroutine starts only once and not
                // on every later frame.
                runWaitForRealTime = StartCoroutine(WaitForRealTime());
            }
            // Seconds left, truncated. For example, opened at 100.0 and now 102.3 gives 100 + 6 -
            // 102.3 = 3.7, shown as "03" after the label.
            txtTimeRevice.text = Resource.Revival + ": 0" + ((int)(TimeStarSaveMe + TimeSkipSaveme - Time.realtimeSinceStartup)).ToString();
            // Same remaining time as a fraction of 6: 3.7 / 6 gives about 0.62. It reaches 0 or
            // less when the timeout fires.
            imSliderRevice.fillAmount = (TimeStarSaveMe + TimeSkipSaveme - Time.realtimeSinceStartup) / TimeSkipSaveme;
        }

        // Keys 1, 2 and 3 mirror the three item buttons. They only act while the matching Button
        // is enabled, so a used or empty item can't be triggered from the keyboard either.
        if(Input.GetKeyUp(KeyCode.Alpha1) && ListItem[0].transform.GetComponent<Button>().enabled)
        {
            _btnHeath();
        }
     
        if (Input.GetKeyUp(KeyCode.Alpha2) && ListItem[1].transform.GetComponent<Button>().enabled)
        {
            _btnMana();
        }
     
        if (Input.GetKeyUp(KeyCode.Alpha3) && ListItem[2].transform.GetComponent<Button>().enabled)
        {
            _btnSheld();
        }
    }
    IEnumerator WaitForRealTime()
    {
        // timeScale must be 1 before the waits below, because WaitForSeconds counts scaled time
        // and would never finish while the revive panel has the game paused.
        Time.timeScale = 1;
        isRunSvame = false;

        // Quay lại game Play
        Canvas.SetActive(true);
        PanelPause.SetActive(false);
        PanelLose.SetActive(false);
        PanelWin.SetActive(false);
        // The Out animation gets 0.5 s to play before the panel is deactivated.
        PanelVideoToReBorn.transform.GetComponent<Animator>().Play("Out");
        yield return new WaitForSeconds(0.5f);
        PanelVideoToReBorn.SetActive(false);
        Canvas.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        // delayShowLose adds its own camera move and a 1.2 s wait, then pauses the game again for
        // the lose panel.
        StartCoroutine(delayShowLose());
    }
    public void LoadItem()
    {
        // Each item's button and marker follow its stored count. A count of 0 or less disables the
        // button. Start calls this, and it is also the only place here that re-enables a button
        // after use.
        if (GameManager.gameInfo.CountHealth > 0)
        {
            ListItem[0].transform.GetChild(1).gameObject.SetActive(true);
            ListItem[0].transform.GetComponent<Button>().enabled = true;
        }
        else
        {
            ListItem[0].transform.GetChild(1).gameObject.SetActive(false);
            ListItem[0].transform.GetComponent<Button>().enabled = false;
        }
        if (GameManager.gameInfo.CountMana > 0)
        {
            ListItem[1].transform.GetChild(1).gameObject.SetActive(true);
            ListItem[1].transform.GetComponent<Button>().enabled = true;
        }
        else
        {
            ListItem[1].transform.GetChild(1).gameObject.SetActive(false);
            ListItem[1].transform.GetComponent<Button>().enabled = false;
        }
        if (GameManager.gameInfo.CountShield > 0)
        {
            ListItem[2].transform.GetChild(1).gameObject.SetActive(true);
            ListItem[2].transform.GetComponent<Button>().enabled = true;
        }
        else
        {
            ListItem[2].transform.GetChild(1).gameObject.SetActive(false);
            ListItem[2].transform.GetComponent<Button>().enabled = false;
        }
    }
    /// <summary>
    /// hiển thị panelboss
    /// </summary>
    public void ShowpanelBoss()
    {
        // Replaces the creep progress panel with the boss bar. Enabling the Animator starts the
        // panel's animation.
        PanelCreep.SetActive(false);
        PanelBoss.SetActive(true);
        PanelBoss.GetComponent<Animator>().enabled = true;
    }
    /// <summary>
    /// hiển thị lượng máu và lửng mana của player
    /// </summary>
    public void ShowValueHealAndManaPlayer(float healthPoint, float maxHealthPoint, float magicPoint, float maxMagicPoint)
    {
        // Abbreviates by truncating: 2500 shows "2K", 1500000 shows "1M", and 1000 exactly shows
        // "1000", because the tests are strictly greater.
        string tempHP = "";
        if (healthPoint > 1000000)
            tempHP = Mathf.Floor(healthPoint / 1000000).ToString() + "M";
        else if (healthPoint > 1000)
            tempHP = Mathf.Floor(healthPoint / 1000).ToString() + "K";
        else
            tempHP = healthPoint.ToString();

        txtHealpoint.text = tempHP;
        // Sets the fill directly with no tween. The red bar is not touched here.
        slideHealPoint.fillAmount = healthPoint / maxHealthPoint;

          string tempMA = "";
        if (magicPoint > 1000000)
            tempMA = Mathf.Floor(magicPoint / 1000000).ToString() + "M";
        else if (magicPoint > 1000)
            tempMA = Mathf.Floor(magicPoint / 1000).ToString() + "K";
        else
            tempMA = magicPoint.ToString();

        txtMana.text = tempMA;
        slideMana.fillAmount = magicPoint / maxMagicPoint;

        // These become the start points of the next ShowValueHealChange and ShowValueMagicChange
        // tweens.
        tgHealth = healthPoint;
        tgMana = magicPoint;
    }

    /// <summary>
    /// hiển thị lượng máu boss
    /// </summary>
    public void ShowValueHeathBoss(float healthPoint, float maxHealthPoint)
    {
        slideBoss.fillAmount = healthPoint / maxHealthPoint;
        // Only the main boss fill and the baseline are set. slideBossRed moves only when
        // ShowValueHeathBossChange tweens it.
        tgHeathBoss = healthPoint;
    }

    /// <summary>
    /// hiển thị lượng quái trong map
    /// </summary>
    public void ShowValueCreepCount(float current, float count)
    {
        slideCreep.fillAmount = current / count;
        // For example, 5 of 20 gives a fill of 0.25, and the marker x is -262 + 524 × 0.25 = -131.
        imCreep.localPosition = new Vector3(-262f + (524f * (current / count)), 0, 0);
        // The baseline comes from GameController's current count, not from the current argument.
        tgCountcrep = GameController.instance.CurrentCountCreep;
    }

    /// <summary>
    /// hiển thị sự thay đổi lượng hp player
    /// </summary>
    public void ShowValueHealChange()
    {
        // For example, with max 200, a last shown value of 150 and a new value of 100: the main
        // fill drops at once to 0.5, and the red fill and the text tween from 0.75 (150) to 0.5
        // (100) over one second.
        slideHealPoint.fillAmount = PlayerController.instance.currentCharacter.HealthPoint / PlayerController.instance.currentCharacter.MaxHealthPoint;
        RunEffectValue(tgHealth / PlayerController.instance.currentCharacter.MaxHealthPoint, PlayerController.instance.currentCharacter.HealthPoint / PlayerController.instance.currentCharacter.MaxHealthPoint, "changeValueHealth", 1f);
        tgHealth = PlayerController.instance.currentCharacter.HealthPoint;
    }

    /// <summary>
    /// hiển thị sự thay đổi lượng mana player
    /// </summary>
    public void ShowValueMagicChange()
    {
        slideMana.fillAmount = PlayerController.instance.currentCharacter.MagicPoint / PlayerController.instance.currentCharacter.MaxMagicPoint;
        RunEffectValue(tgMana / PlayerController.instance.currentCharacter.MaxMagicPoint, PlayerController.instance.currentCharacter.MagicPoint / PlayerController.instance.currentCharacter.MaxMagicPoint, "changeValueMana", 1f);
        tgMana = PlayerController.instance.currentCharacter.MagicPoint;
    }

    /// <summary>
    /// hiển thị sự thay đổi lượng máu boss
    /// </summary>
    public void ShowValueHeathBossChange()
    {
        slideBoss.fillAmount = BossController.instance.curentBoss.HealthPoint / BossController.instance.curentBoss.MaxHealthPoint;
        RunEffectValue(tgHeathBoss / BossController.instance.curentBoss.MaxHealthPoint, BossController.instance.curentBoss.HealthPoint / BossController.instance.curentBoss.MaxHealthPoint, "changeValueBoss", 1f);
        tgHeathBoss = BossController.instance.curentBoss.HealthPoint;
        // Flashes the boss bar off for 0.1 s on each hit.
        StartCoroutine(NhayHealthBosss());
    }
    /// <summary>
    /// nháy khi đánh boss
    /// </summary>
    IEnumerator NhayHealthBosss()
    {
        if (isNhay == false)
        {
            StopCoroutine(NhayHealthBosss());
            isNhay = true;
            slideBoss.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.1f);
            slideBoss.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            isNhay = false;
        }
    }
    /// <summary>
    /// hiển thị sự thay đổi số lượng quái trong map
    /// </summary>
    public void ShowValueCountCreepChange()
    {
        // The creep bar moves linearly over GameController.TimeMonster seconds rather than the
        // fixed one second used by the other bars.
        RunEffectValue2(tgCountcrep / GameController.instance.MaxCountCreep, GameController.instance.CurrentCountCreep / GameController.instance.MaxCountCreep, "changeValueCountCreep", GameController.instance.TimeMonster);
        tgCountcrep = GameController.instance.CurrentCountCreep;
    }
    /// <summary>
    /// hiển thị cảnh báo boss
    /// </summary>
    public void ShowBossWarning()
    {
        PanelBossWarning.SetActive(true);
        // Clears the player's touch state when the warning appears.
        PlayerController.instance.currentTouch = TypeJoystick.None;
    }
    /// <summary>
    /// tât cảnh báo boss
    /// </summary>
    public void HideBossWarning()
    {
        PanelBossWarning.SetActive(false);
    }
 

    public void RunEffectValue(float startValue, float finishValue, string nameFunction, float time)
    {
        // iTween sends each interpolated value to the method named in nameFunction on this object.
        // The target is found by name, so renaming a callback such as changeValueHealth stops its
        // updates without a compile error. easeOutQuint moves fast at first, then settles.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", startValue, "to", finishValue, "time", time, "easetype", iTween.EaseType.easeOutQuint, "onupdate", nameFunction, "onupdatetarget", this.gameObject));
    }
    public void RunEffectValue2(float startValue, float finishValue, string nameFunction, float time)
    {
        // Same as RunEffectValue but with constant speed. It is used for the creep count.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", startValue, "to", finishValue, "time", time, "easetype", iTween.EaseType.linear, "onupdate", nameFunction, "onupdatetarget", this.gameObject));
    }
    void changeValueHealth(float value)
    {
        slideHealthRed.fillAmount = value;
        // Text follows the tween rather than the real value. A tween value of 0.6 with max 200
        // shows "120", and the K and M rules are the same as in ShowValueHealAndManaPlayer.
        int tgcurrent = (int)(value *  PlayerController.instance.currentCharacter.MaxHealthPoint);
        string tempHP = "";

        if (tgcurrent > 1000000)
            tempHP = Mathf.Floor(tgcurrent / 1000000).ToString() + "M";
        else if (tgcurrent > 1000)
            tempHP = Mathf.Floor(tgcurrent / 1000).ToString() + "K";
        else
            tempHP = tgcurrent.ToString();

        txtHealpoint.text = tempHP;
    }
    void changeValueMana(float value)
    {
        slideManaRed.fillAmount = value;
        int tgcurrent = (int)(value *  PlayerController.instance.currentCharacter.MaxMagicPoint);
        string tempMA = "";

        if (tgcurrent > 1000000)
            tempMA = Mathf.Floor(tgcurrent / 1000000).ToString() + "M";
        else if (tgcurrent > 1000)
            tempMA = Mathf.Floor(tgcurrent / 1000).ToString() + "K";
        else
            tempMA = tgcurrent.ToString();

        txtMana.text = tempMA;

    }
    void changeValueBoss(float value)
    {
        slideBossRed.fillAmount = value;
    }
    void changeValueCountCreep(float value)
    {
        slideCreep.fillAmount = value;
        // Same position mapping as ShowValueCreepCount, applied to each tweened value.
        imCreep.localPosition = new Vector3(-262f + (524f * value), 0, 0);
    }

    public void _btnPause()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
        // Freezes gameplay. Because timeScale is 0, the panel's In animation only plays if its
        // Animator uses unscaled time.
        Time.timeScale = 0;
        Canvas.SetActive(true);
        PanelPause.SetActive(true);
        PanelLose.SetActive(false);
        PanelWin.SetActive(false);
        PanelVideoToReBorn.SetActive(false);
        PanelPause.transform.GetComponent<Animator>().Play("In");
        // The toggle images are set from SoundController's static flags, so they match settings
        // changed elsewhere.
        if (SoundController._isMusic == true)
        {
            imgMusicOff.SetActive(false);
            imgMusicOn.SetActive(true);
        }
        else
        {
            imgMusicOff.SetActive(true);
            imgMusicOn.SetActive(false);
        }
        if (SoundController._isSound == true)
        {
            imgSoundOff.SetActive(false);
            imgSoundOn.SetActive(true);
        }
        else
        {
            imgSoundOff.SetActive(true);
            imgSoundOn.SetActive(false);
        }
    }
    public void _btnNextMatch()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
        Time.timeScale = 1;
        // The loop just picks out the entry at the current map ID. If the ID is outside the list,
        // nothing is marked or saved.
        for (int i = 0; i < GameManager.gameInfo.ListMap.ListAllMap.Count; i++)
        {
            if (i == StStorageLocal.GetValueIDMap())
            {
                // Once a passed map is left, IsInComeFirst is set, so later wins on it pay
                // InComeLater instead of InComeFirst.
                if (GameManager.gameInfo.ListMap.ListAllMap[i].IsPast && GameManager.gameInfo.ListMap.ListAllMap[i].IsInComeFirst == false)
                {
                    GameManager.gameInfo.ListMap.ListAllMap[i].IsInComeFirst = true;
                }
                GameManager.SaveData();
                break;
            }
        }
        // Next plays the following map; on the last map the same one is played again.
        if (StStorageLocal.GetValueIDMap() + 1 < GameManager.gameInfo.ListMap.ListAllMap.Count)
        {
            // For example, with 10 maps and ID 4, the next match is ID 5. With ID 9, 9 + 1 < 10
            // fails and map 9 is played again.
            StStorageLocal.SetValueIDMap(StStorageLocal.GetValueIDMap() + 1);
        }
        StStorageLocal.SetReturnListMap(true);
        SceneManager.LoadScene("[3]GamePlay");
    }
    public void ShowWin(float MoneyTg)
    {
        // Repeated calls, for example from several killing blows, are ignored after the first one.
        if (isShowWin == false)
        {
            isShowWin = true;
            StartCoroutine(delayShowWin(MoneyTg));
            tgMoney = MoneyTg;
        }
       
    }
    IEnumerator delayShowWin(float MoneyTg)
    {
        // The ad bonus is advertised here before it is earned. callsuccessx2golds credits it.
        TextRandom.text = "+" + rdmorecoint + " "+ Resource.GOLD+"";
        SoundController.instance.PlayRandomSfx(SoundController.instance.victory);
        PlayerController.instance.currentTouch = TypeJoystick.None;
        // Shows the joystick's first child, hides its second, and disables the SimpleJoystick, so
        // the player can't move during the outro.
        TutorialController.instance.btnJoystic.transform.GetChild(0).gameObject.SetActive(true);
        TutorialController.instance.btnJoystic.transform.GetChild(1).gameObject.SetActive(false);
        TutorialController.instance.btnJoystic.transform.GetComponent<CnControls.SimpleJoystick>().enabled = false;
        CameraFollow.Target.transform.position = this.transform.position + new Vector3(0, -10, 0);
        CameraFollow.TimeSlepZoom = 4000000;
        CameraFollow.LstPositionBoss.Add(new Vector3(0, 5, 0));
        CameraFollow.SetPotisionTagetBoss();
        CameraFollow.ZoomSize = -12;
        CameraFollow.TimeSlepZoom = 7;
        // This wait is in scaled time, and the win path never sets timeScale to 0, so gameplay
        // keeps running behind the win panel.
        yield return new WaitForSeconds(3);
        Canvas.SetActive(true);
        PanelPause.SetActive(false);
        PanelLose.SetActive(false);
        PanelWin.SetActive(true);
        PanelVideoToReBorn.SetActive(false);
        PanelWin.transform.GetComponent<Animator>().Play("In");
        // Stars are cleared first so that ShowStar can light them one by one.
        Star1.transform.GetChild(0).gameObject.SetActive(false);
        Star2.transform.GetChild(0).gameObject.SetActive(false);
        Star3.transform.GetChild(0).gameObject.SetActive(false);

        // For example, 75 of 200 health gives 37.5, truncated to 37 and shown as "37%".
        int healthPercent = ((int)((PlayerController.instance.currentCharacter.HealthPoint / PlayerController.instance.currentCharacter.MaxHealthPoint) * 100));
        Common.ValueFromTo(this.gameObject, 0, healthPercent, 3, "ChangeValueTextHelp", iTween.EaseType.linear);
        // Map IDs start at 0, so the level shown is ID + 1.
        Common.ValueFromTo(this.gameObject, 0, (StStorageLocal.GetValueIDMap() + 1), 1, "CHangeValueLEvel", iTween.EaseType.linear);

        Common.ValueFromTo(this.gameObject, 0, ValuePoint, 3, "ChangeValuePointWin", iTween.EaseType.linear);


        for (int i = 0; i < GameManager.gameInfo.ListMap.ListAllMap.Count; i++)
        {
            if (i == StStorageLocal.GetValueIDMap())
            {
                int starCount = 0;
                StarLevel star = new StarLevel();
                // Star results are read from a JSON string stored under "StarMap" plus the map ID.
                // Each of the three true flags adds one star.
                star = JsonUtility.FromJson<StarLevel>(StStorageLocal.GetString("StarMap" + StStorageLocal.GetValueIDMap()));
                if (star.LevelComplete)
                {
                    starCount = starCount + 1 ;
                }
                if (star.HealthPlayer)
                {
                    starCount = starCount + 1 ;
                }
                if (star.PointBattal)
                {
                    starCount = starCount + 1 ;
                }

                StartCoroutine(ShowStar(starCount));

                // For example, with InComeFirst 500, InComeLater 200 and MoneyTg 80: a first clear
                // adds 580 to Gold, and a later one adds 280. The shown gold counts from 0 to that
                // amount.
                if (GameManager.gameInfo.ListMap.ListAllMap[i].IsInComeFirst)
                {
                    GameManager.gameInfo.Gold =GameManager.gameInfo.Gold + GameManager.gameInfo.ListMap.ListAllMap[i].InComeLater + MoneyTg;

                    Common.ValueFromTo(this.gameObject, 0, GameManager.gameInfo.ListMap.ListAllMap[i].InComeLater + MoneyTg, 1, "ChangeValueGole", iTween.EaseType.linear);

                    GameManager.SaveData();

                    break;
                }
                else
                {
                    GameManager.gameInfo.Gold = GameManager.gameInfo.Gold + GameManager.gameInfo.ListMap.ListAllMap[i].InComeFirst + MoneyTg;

                    Common.ValueFromTo(this.gameObject, 0, GameManager.gameInfo.ListMap.ListAllMap[i].InComeFirst+ MoneyTg, 1, "ChangeValueGole", iTween.EaseType.linear);

                    GameManager.SaveData();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Lights stars in order, 0.5 s apart, after a 0.2 s delay. A starCount of 1 lights Star1 with
    /// no further wait, and anything outside 1 to 3 leaves all three dark.
    /// </summary>
    IEnumerator ShowStar(float starCount)
    {
        yield return new WaitForSeconds(0.2f);
        if (starCount == 3)
        {
            Star1.transform.GetChild(0).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            Star2.transform.GetChild(0).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            Star3.transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (starCount == 2)
        {
            Star1.transform.GetChild(0).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            Star2.transform.GetChild(0).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            Star3.transform.GetChild(0).gameObject.SetActive(false);
        }
        else if (starCount == 1)
        {
            Star3.transform.GetChild(0).gameObject.SetActive(false);
            Star2.transform.GetChild(0).gameObject.SetActive(false);
            Star1.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            Star3.transform.GetChild(0).gameObject.SetActive(false);
            Star2.transform.GetChild(0).gameObject.SetActive(false);
            Star1.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// This and the other callbacks below receive iTween values and truncate them to whole numbers
    /// for display.
    /// </summary>
    void ChangeValuePointWin(float a)
    {
        TxtPointWin.text = ((int)(a)) + "";

    }
    void ChangeValuePointLose(float a)
    {
        TxtPointL.text = ((int)(a)) + "";
    }
    void ChangeValueTextHelp(float a)
    {
        TxtHealthPlayerW.text = ((int)a) + "%";
    }
    void ChangeValueGole(float a)
    {
        TxtGoldReviceW.text = ((int)a) + "";
    }
    void CHangeValueLEvel(float a)
    {
        TxtLevelWin.text = ((int)a) + "";
    }
    void CHangeValueLEvelLose(float a)
    {
        TxtLevelLose.text = ((int)a) + "";
    }
    void ChangeValueTxtPoint(float a)
    {
        TextGold.text = ((int)a) + "";
    }
    public void ChangeValuePoint(float value)
    {
        // The display tweens by the full value, but the stored score adds the truncated value. A
        // value of 2.7 counts up 2.7 and adds 2.
        Common.ValueFromTo(this.gameObject, ValuePoint, (ValuePoint + value), 1, "ChangeValueTxtPoint", iTween.EaseType.linear);
        ValuePoint = ValuePoint + (int)value;
    }
    public void addValueCombo()
    {
        currentShowCombo++;
    }
    public void ScaleCurrentCombo()
    {
        // The combo number and its animation appear only while the player is not touching the
        // joystick.
        if (PlayerController.instance.currentTouch == TypeJoystick.None)
        {
            ComboGO.SetActive(true);
            ComboGO.GetComponent<Text>().text = currentShowCombo.ToString();
            ComboGO.GetComponent<Animator>().Play("Combo");
        }
    }

    public void ShowLose()
    {
        StartCoroutine(delayShowLose());
    }

    IEnumerator delayShowLose()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.defeat);
        // Mirrors the start of delayShowWin: input is stopped and the joystick disabled before the
        // camera zooms to a different position and size.
        PlayerController.instance.currentTouch = TypeJoystick.None;
        TutorialController.instance.btnJoystic.transform.GetChild(0).gameObject.SetActive(true);
        TutorialController.instance.btnJoystic.transform.GetChild(1).gameObject.SetActive(false);
        TutorialController.instance.btnJoystic.transform.GetComponent<CnControls.SimpleJoystick>().enabled = false;
        CameraFollow.Target.transform.position = this.transform.position + new Vector3(0, -10, 0);
        CameraFollow.TimeSlepZoom = 4000000;
        CameraFollow.LstPositionBoss.Add(new Vector3(0, 0, 0));
        CameraFollow.SetPotisionTagetBoss();
        CameraFollow.ZoomSize = -7;
        CameraFollow.TimeSlepZoom = 5;
        // Waits 1.2 s in scaled time so the camera move can play, then pauses the game for the
        // panel.
        yield return new WaitForSeconds(1.2f);
        Time.timeScale = 0;
        Canvas.SetActive(true);
        PanelPause.SetActive(false);
        PanelLose.SetActive(true);
        PanelWin.SetActive(false);
        PanelVideoToReBorn.SetActive(false);
        PanelLose.transform.GetComponent<Animator>().Play("In");
        Star1.transform.GetChild(0).gameObject.SetActive(false);
        Star2.transform.GetChild(0).gameObject.SetActive(false);
        Star3.transform.GetChild(0).gameObject.SetActive(false);
        // A loss always shows 0% health and no gold. Only the level and score are counted up.
        TxtHealthPlayerL.text = (0) + "%";
        TxtGoldReviceL.text = (0) + "";

        Common.ValueFromTo(this.gameObject, 0, (StStorageLocal.GetValueIDMap() + 1), 1, "CHangeValueLEvelLose", iTween.EaseType.linear);
        Common.ValueFromTo(this.gameObject, 0, ValuePoint, 1, "ChangeValuePointLose", iTween.EaseType.linear);
    }

    public void ShowDieIntTus()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.defeat);
        // Tutorial death: pauses and opens its own panel without the lose sequence. _btnConfirm
        // handles leaving it.
        Time.timeScale = 0;
        Canvas.SetActive(true);
        PanelPause.SetActive(false);
        PanelLose.SetActive(false);
        PanelWin.SetActive(false);
        PanelVideoToReBorn.SetActive(false);
        panelDieInTut.SetActive(true);
    }
    IEnumerator GoToMain()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("[2]MainMenu");
    }

    public void ShowPanelVideoReborn()
    {
        // Pauses the game and opens the revive offer. From here, the Update countdown, the gold
        // revive or the ad revive decides what happens next.
        Time.timeScale = 0;
        Canvas.SetActive(true);
        PanelPause.SetActive(false);
        PanelLose.SetActive(false);
        PanelWin.SetActive(false);
        PanelVideoToReBorn.SetActive(true);
        PanelVideoToReBorn.transform.GetComponent<Animator>().Play("In");
        // The countdown runs on real time, since the game is paused here.
        TimeStarSaveMe = Time.realtimeSinceStartup;
        isRunSvame = true;
    }

    public void _btnResume()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickOut);
        // Unpauses and hides every overlay, returning straight to play.
        Time.timeScale = 1;
        Canvas.SetActive(false);
        PanelPause.SetActive(false);
        PanelLose.SetActive(false);
        PanelWin.SetActive(false);
        PanelVideoToReBorn.SetActive(false);
    }

    public void _btnReplay()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
        Time.timeScale = 1;
        // Same income-flag bookkeeping as leaving the level, then reloads gameplay with the map ID
        // unchanged.
        for (int i = 0; i < GameManager.gameInfo.ListMap.ListAllMap.Count; i++)
        {
            if (i == StStorageLocal.GetValueIDMap())
            {
                if (GameManager.gameInfo.ListMap.ListAllMap[i].IsPast && GameManager.gameInfo.ListMap.ListAllMap[i].IsInComeFirst == false)
                {
                    GameManager.gameInfo.ListMap.ListAllMap[i].IsInComeFirst = true;
                }
                GameManager.SaveData();
                break;
            }
        }
        SceneManager.LoadScene("[3]GamePlay");
    }
    public void _btnConfirm()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
        Time.timeScale = 1;
        // In an unfinished tutorial at the BossTalking step, the tutorial advances to PlayerDie
        // and is saved, with the list-map flag set to false. Every other case sets the list-map
        // flag to true and the hero flag to false.
        if (GameManager.instance.currentTut.isCompleteLevel == false)
        {
            if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.BossTalking)
            {
                StStorageLocal.SetReturnListMap(false);
                GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.PlayerDie;
                StStorageLocal.SetCompleteTutorial(GameManager.instance.currentTut);
            }
            else
            {
                StStorageLocal.SetReturnListMap(true);
                StStorageLocal.SetReturnHero(false);
            }
        }
        else
        {
            StStorageLocal.SetReturnListMap(true);
            StStorageLocal.SetReturnHero(false);
        }

        for (int i = 0; i < GameManager.gameInfo.ListMap.ListAllMap.Count; i++)
        {
            if (i == StStorageLocal.GetValueIDMap())
            {
                if (GameManager.gameInfo.ListMap.ListAllMap[i].IsPast && GameManager.gameInfo.ListMap.ListAllMap[i].IsInComeFirst == false)
                {
                    GameManager.gameInfo.ListMap.ListAllMap[i].IsInComeFirst = true;
                }
                GameManager.SaveData();
                break;
            }
        }
        SceneManager.LoadScene("[2]MainMenu");
    }
    public void _btnLobby()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
        Time.timeScale = 1;
        // Both return flags are set to false before going to the main menu scene.
        StStorageLocal.SetReturnListMap(false);
        StStorageLocal.SetReturnHero(false);

        for (int i = 0; i < GameManager.gameInfo.ListMap.ListAllMap.Count; i++)
        {
            if (i == StStorageLocal.GetValueIDMap())
            {
                if (GameManager.gameInfo.ListMap.ListAllMap[i].IsPast && GameManager.gameInfo.ListMap.ListAllMap[i].IsInComeFirst == false)
                {
                    GameManager.gameInfo.ListMap.ListAllMap[i].IsInComeFirst = true;
                }
                GameManager.SaveData();
                break;
            }
        }
        SceneManager.LoadScene("[2]MainMenu");
    }

    public void _btnUpgradeHero()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.defeat);

        Time.timeScale = 1;
        StStorageLocal.SetReturnListMap(false);
        StStorageLocal.SetReturnHero(true);

        for (int i = 0; i < GameManager.gameInfo.ListMap.ListAllMap.Count; i++)
        {
            if (i == StStorageLocal.GetValueIDMap())
            {
                // Unlike the other exit buttons, this one saves only when the map is passed.
                if (GameManager.gameInfo.ListMap.ListAllMap[i].IsPast == true)
                {
                    if (GameManager.gameInfo.ListMap.ListAllMap[i].IsInComeFirst == false)
                    {
                        GameManager.gameInfo.ListMap.ListAllMap[i].IsInComeFirst = true;
                    }
                    GameManager.SaveData();
                }
                break;
            }
        }




        SceneManager.LoadScene("[2]MainMenu");
    }
    public void _btnMusic()
    {
        if (SoundController._isMusic == true)
        {
            imgMusicOff.SetActive(true);
            imgMusicOn.SetActive(false);
            // Turning music off plays the out click and turning it on plays the in click. The
            // toggle images switch before SoundController changes state.
            SoundController.instance._TurnMusicBackGround(false);
            SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickOut);
        }
        else
        {
            imgMusicOff.SetActive(false);
            imgMusicOn.SetActive(true);
            SoundController.instance._TurnMusicBackGround(true);
            SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
        }
    }
    public void _btnSound()
    {
        if (SoundController._isSound == true)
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
        // The click plays after the toggle, so it goes through the new sound setting.
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
    }

    public void _btnX2Gold()
    {
        UnityEngine.Events.UnityEvent evt = new UnityEngine.Events.UnityEvent();
        evt.AddListener(callsuccessx2golds);
       // The listener fires when the ad reports success. It may run off the main thread, which is
       // why callsuccessx2golds queues its work.
       ShowAdmob.Instance.ShowAd(evt);
    }

    public void callsuccessx2golds()
    {
        // The work runs later in Update on the main thread. The lock matches the one held while
        // the queue is drained.
        lock (ExecuteOnMainThread) ExecuteOnMainThread.Enqueue(() =>
        {
            SoundController.instance.PlayRandomSfx(SoundController.instance.soundAddGold);
            for (int i = 0; i < GameManager.gameInfo.ListMap.ListAllMap.Count; i++)
            {
                if (i == StStorageLocal.GetValueIDMap())
                {
                    if (GameManager.gameInfo.ListMap.ListAllMap[i].IsInComeFirst == true)
                    {
                        // Adds the rolled bonus once, not double the reward. For example, with
                        // InComeLater 200, a bonus of 450 and tgMoney 80: Gold rises by 450, and
                        // the display counts from 200 to 730.
                        GameManager.gameInfo.Gold = GameManager.gameInfo.Gold + rdmorecoint;

                        Common.ValueFromTo(this.gameObject, GameManager.gameInfo.ListMap.ListAllMap[i].InComeLater, GameManager.gameInfo.ListMap.ListAllMap[i].InComeLater + rdmorecoint + tgMoney, 1, "ChangeValueGole", iTween.EaseType.linear);

                        GameManager.SaveData();

                        break;
                    }
                    else
                    {
                        GameManager.gameInfo.Gold = GameManager.gameInfo.Gold + rdmorecoint;

                        Common.ValueFromTo(this.gameObject, GameManager.gameInfo.ListMap.ListAllMap[i].InComeFirst, rdmorecoint + GameManager.gameInfo.ListMap.ListAllMap[i].InComeFirst + tgMoney, 1, "ChangeValueGole", iTween.EaseType.linear);

                        GameManager.SaveData();
                        break;
                    }
                }
            }
            X2Gold.SetActive(false);
        });    
    }

    public void _btnUseGoldToReBorn()
    {
        // Requires strictly more than 2000. With exactly 2000 nothing happens, and the countdown
        // keeps running.
        if (GameManager.gameInfo.Gold > 2000)
        {
            Time.timeScale = 1;
            // Clearing the flag first stops Update from starting a new timeout. Stopping the
            // handle ends one that has already started.
            isRunSvame = false;
            // Stops the timeout already running, if any, so it shows no lose screen after the
            // revival.
            if (runWaitForRealTime != null) StopCoroutine(runWaitForRealTime);
            Canvas.SetActive(false);
            PanelPause.SetActive(false);
            PanelLose.SetActive(false);
            PanelWin.SetActive(false);
            PanelVideoToReBorn.SetActive(false);
            // The player comes back at full health and mana.
            PlayerController.instance.currentCharacter.HealthPoint = PlayerController.instance.currentCharacter.MaxHealthPoint;
            PlayerController.instance.currentCharacter.MagicPoint = PlayerController.instance.currentCharacter.MaxMagicPoint;
            for (int i = 0; i < PlayerController.instance.LstMonsterLiving.Count; i++)
            {
                // Each living monster gets HealthPoint -10 and isAddGold false.
                PlayerController.instance.LstMonsterLiving[i].GetComponent<MonterController>().currentM.HealthPoint = -10;
                PlayerController.instance.LstMonsterLiving[i].GetComponent<MonterController>().isAddGold = false;
            }
            SoundController.instance.PlayRandomSfx(SoundController.instance.monsterExplosion);
            //Hồi sinh
            GameController.instance.StopCreateM();
            GameController.instance.isRevice = true;
            if (GameController.instance.IsHaveBoss == false)
            {
                // IsTurnLate is reset only on maps without a boss.
                GameController.instance.IsTurnLate = false;
            }
            GameController.instance.Loop = true;
            // Posts OnPlayerAppear through the event extension so listeners can respawn or show
            // the player.
            this.PostEvent(EventIDPlayer.OnPlayerAppear);
            // Tweens the bars from the last shown values, which are usually those at death, up to
            // full.
            ShowValueHealChange();
            ShowValueMagicChange();
            // The 2000 gold is deducted and saved only after the revive has been applied.
            GameManager.gameInfo.Gold = GameManager.gameInfo.Gold - 2000;
            GameManager.SaveData();
        }
    }

    public void _btnWatchVideoToReborn()
    {
        UnityEngine.Events.UnityEvent evt = new UnityEngine.Events.UnityEvent();
        evt.AddListener(callsuccessreborn);
        ShowAdmob.Instance.ShowAd(evt);
    }

    public void callsuccessreborn()
    {
        // Same revive as _btnUseGoldToReBorn but free, run from the queue because the ad callback
        // may arrive off the main thread.
        lock (ExecuteOnMainThread) ExecuteOnMainThread.Enqueue(() =>
        {
            Time.timeScale = 1;
            isRunSvame = false;
            if (runWaitForRealTime != null) StopCoroutine(runWaitForRealTime);
            Canvas.SetActive(false);
            PanelPause.SetActive(false);
            PanelLose.SetActive(false);
            PanelWin.SetActive(false);
            PanelVideoToReBorn.SetActive(false);
            PlayerController.instance.currentCharacter.HealthPoint = PlayerController.instance.currentCharacter.MaxHealthPoint;
            PlayerController.instance.currentCharacter.MagicPoint = PlayerController.instance.currentCharacter.MaxMagicPoint;
            for (int i = 0; i < PlayerController.instance.LstMonsterLiving.Count; i++)
            {
                PlayerController.instance.LstMonsterLiving[i].GetComponent<MonterController>().currentM.HealthPoint = -10;
                PlayerController.instance.LstMonsterLiving[i].GetComponent<MonterController>().isAddGold = false;
            }
            SoundController.instance.PlayRandomSfx(SoundController.instance.monsterExplosion);
            //Hồi sinh
            GameController.instance.StopCreateM();
            GameController.instance.isRevice = true;
            if (GameController.instance.IsHaveBoss == false)
            {
                GameController.instance.IsTurnLate = false;
            }
            GameController.instance.Loop = true;
            this.PostEvent(EventIDPlayer.OnPlayerAppear);
            ShowValueHealChange();
            ShowValueMagicChange();
        });
    }

    public void _btnSheld()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.useShield);    
            // The button is disabled after one use, even if shields remain, until LoadItem runs
            // again. The count is decremented in gameInfo here, but this method does not call
            // GameManager.SaveData.
            ListItem[2].transform.GetChild(1).gameObject.SetActive(false);
            ListItem[2].transform.GetComponent<Button>().enabled = false;
            //hiệu ứng
            GameController.instance.CallUseNotSubjectDame();
            GameManager.gameInfo.CountShield = GameManager.gameInfo.CountShield - 1;
      
        // Every active daily task of the UseShield type gains one, and the task data is stored at
        // once.
        for (int i = 0; i < GameManager.DataDaiLyTask.ListTaskActive.Count; i++)
        {
            if (GameManager.DataDaiLyTask.ListTaskActive[i].TypeTask == TypeTask.UseShield)
            {
                GameManager.DataDaiLyTask.ListTaskActive[i].CurrentValue = GameManager.DataDaiLyTask.ListTaskActive[i].CurrentValue + 1;
            }
        }
        StStorageLocal.SetDataDailyTask(GameManager.DataDaiLyTask);

    }
    public void _btnHeath()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.useHealth);       
        // Same pattern as _btnSheld: one use per LoadItem, the count drops by one, and UseHealth
        // daily tasks advance.
        ListItem[0].transform.GetChild(1).gameObject.SetActive(false);
        ListItem[0].transform.GetComponent<Button>().enabled = false;
        //hiệu ứng
        GameController.instance.CallUseRecoverHeal();
        GameManager.gameInfo.CountHealth = GameManager.gameInfo.CountHealth - 1;
      

        for (int i = 0; i < GameManager.DataDaiLyTask.ListTaskActive.Count; i++)
        {
            if (GameManager.DataDaiLyTask.ListTaskActive[i].TypeTask == TypeTask.UseHealth)
            {
                GameManager.DataDaiLyTask.ListTaskActive[i].CurrentValue = GameManager.DataDaiLyTask.ListTaskActive[i].CurrentValue + 1;
            }
        }
        StStorageLocal.SetDataDailyTask(GameManager.DataDaiLyTask);
    }
    public void _btnMana()
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.useEnergy);      
            // Same pattern again for mana, advancing UseEnergy daily tasks.
            ListItem[1].transform.GetChild(1).gameObject.SetActive(false);
            ListItem[1].transform.GetComponent<Button>().enabled = false;
            //hiệu ứng
            GameController.instance.CallUseRecoverMana();
            GameManager.gameInfo.CountMana = GameManager.gameInfo.CountMana -1;
     
        for (int i = 0; i < GameManager.DataDaiLyTask.ListTaskActive.Count; i++)
        {
            if (GameManager.DataDaiLyTask.ListTaskActive[i].TypeTask == TypeTask.UseEnergy)
            {
                GameManager.DataDaiLyTask.ListTaskActive[i].CurrentValue = GameManager.DataDaiLyTask.ListTaskActive[i].CurrentValue + 1;
            }
        }
        StStorageLocal.SetDataDailyTask(GameManager.DataDaiLyTask);
    }
    public void GoldAnimation(Vector2 vectorStart, bool isCombo)
    {
        // The gold drop is parented to this object at vectorStart. The isCombo flag is passed on
        // to its GoldropController.
        GameObject gold = Instantiate(GoldDrop, vectorStart, Quaternion.identity, transform);
        gold.GetComponent<GoldropController>().isCombo = isCombo;
    }
}
