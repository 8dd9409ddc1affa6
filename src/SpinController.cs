/*
 * Runs a prize wheel menu. LoadAllData reads the rewards and shuffles them into slots. It builds
 * each slot's prefab and takes the percentages as pick weights. It then grants a free spin if the
 * stored spin date falls on another day. Once a second, Update polls two cooldowns, a 24-hour free
 * spin and a 30-minute video spin, and redraws their timers. A spin press picks the winning index
 * by weight before any animation. RunSpin then flashes slots and lands on that index, and
 * RunEFAndAddItem adds the prize, saves, animates and unlocks the buttons; isDurringRun blocks a
 * second spin until that chain ends.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class SpinController : MonoBehaviour
{   
    /// <summary>
    /// Only the first enabled instance is stored here; any later one leaves it unchanged.
    /// </summary>
    public static SpinController instance;

    /// <summary>
    /// Gold price of a paid spin. Every reset sets it back to 2500.
    /// </summary>
    private float NumberSpinOnDay = 2500f;

    public Transform canvass, StartDrop;

    public GameObject SpinRewardGO, ChessEF;

    private GameObject rewardPopup;

    public Text txtGold, txtGoldSpin;

    public Button btnGoldSpin, btnWatchVideo;

    public Text txtCooldownTime,txtbtnSpin;

    public GameObject btnBack,btnWatchVideoGO;

    public Text txtHealth, txtMana, txtShield;

    public GameObject GoldDrop, ItemHealthDropSmall,ItemEnergyDropSmall, ItemShieldDropSmall,
                        ItemHealthDrop, ItemEnergyDrop, ItemShieldDrop;

    public Transform tagetGold, tagetHealth, tagetMana, tagetShield;

    [Header("RandomSpin")]
    public GameObject ItemGoldSmall, ItemHealth, ItemEnergy, ItemShield, ItemGoldBig, ItemHealthBig, ItemEnergyBig, 
                    ItemShieldBig;

    /// <summary>
    /// One slot per reward. Index i here matches dataSpin[i] and divideRatio[i], so a picked index
    /// names both the slot to light and the prize to grant.
    /// </summary>
    public List<Transform> ListTranItem;

    private List<RootSpin> dataSpin = new List<RootSpin>();

    public GameObject FuzzySpin,TimeCooldownSpinVideo;

    public bool isEnbleFree = false;

    public bool isBonusSpin = false;

    /// <summary>
    /// CountFreeSpin is the number of free spins waiting. CountSpined starts from storage and grows
    /// by one per spin.
    /// </summary>
    private int CountFreeSpin = 0, CountSpined = 0;

    public GameObject EFSelect,Icontien;

    /// <summary>
    /// Phase of RunSpin: isBegin, then isRoam, then isEnd, then isComplete; each while loop in
    /// RunSpin leaves by moving to the next phase.
    /// </summary>
    private IndexSpin currentSpin;

    private bool isDurringRun;

    /// <summary>
    /// Index of the current prize, set before RunSpin starts. RunEFAndAddItem resets it to 100 at
    /// the end.
    /// </summary>
    private int valueSpin = 0;

    private float speedStart,speedRoam,SpeedEnd;

    /// <summary>
    /// Time of the last once-a-second timer check in Update; starting at 0, the first check runs
    /// once Time.time passes 1.
    /// </summary>
    private float timeCheck;

    void OnEnable()
    {
        if (instance == null)
        {
            instance = this;
        }

        // Roam and end steps wait speedRoam and SpeedEnd seconds between highlights.
        speedStart = 0.2f;
        speedRoam = 0.1f;
        SpeedEnd = 0.1f;
    }
    /// <summary>
    /// Callbacks from the ad code are queued here and run in Update, so they touch Unity objects
    /// only on the main thread. The queue is locked on both sides, since the ad code may enqueue
    /// from another thread.
    /// </summary>
    public Queue<System.Action> ExecuteOnMainThread = new Queue<System.Action>();
    void Update()
    {
        lock (ExecuteOnMainThread)
        {
            while (ExecuteOnMainThread.Count > 0)
            {
                ExecuteOnMainThread.Dequeue()();
            }
        }
        // The cooldown texts show whole seconds, so they only need redrawing once a second, not
        // every frame.
        if (Time.time > timeCheck + 1f)
        {
            timeCheck = Time.time;
            checkTimeSpinFree();
            CheckTimeSpinVideo();
        }
    }
    public void LoadAllData()
    {
        // Order matters: the list is shuffled before the weights are copied, so each weight
        // follows its reward to its new slot. Only the first dataSpin.Count weights are replaced;
        // the rest keep the defaults in divideRatio.
        dataSpin = SaveGetJsonDataFromLocalStorege.LoadListDataSpin("Spin");
        dataSpin = randomData(dataSpin);
        for(int i=0;i< dataSpin.Count; i++)
        {
            // Percentage is scaled by 100, so 0.25 becomes a weight of 25.
            divideRatio[i] = dataSpin[i].Percentage * 100f;
        }
        LoadDataFromJson();

        CountSpined = StStorageLocal.GetValueSpinedCount();

        // checkControllerAll raises this count to 1 if the stored spin day is not today's day.
        CountFreeSpin = 0;

        checkControllerAll();
    }
    void LoadDataFromJson()
    {
        for (int i = 0; i < dataSpin.Count; i++)
        {          
            // Gold uses the big prefab from 10000 up. The other types use it for any count above
            // 1, so a count of 2 already shows the big icon.
            switch (dataSpin[i].TypeSpin)
            {
                case TypeSpin.Gold:
                    {
                        if (dataSpin[i].RewasdCount >= 10000)
                        {
                            InstanceSpin(i, ItemGoldBig, dataSpin[i]);
                        }
                        else
                        {
                            InstanceSpin(i, ItemGoldSmall, dataSpin[i]);
                        }
                        break;
                    }
                case TypeSpin.Health:
                    {
                        if (dataSpin[i].RewasdCount> 1)
                        {
                            InstanceSpin(i, ItemHealthBig, dataSpin[i]);
                        }
                        else
                        {
                            InstanceSpin(i, ItemHealth, dataSpin[i]);
                        }
                        break;
                    }
                case TypeSpin.Energy:
                    {
                        if (dataSpin[i].RewasdCount > 1)
                        {
                            InstanceSpin(i, ItemEnergyBig, dataSpin[i]);
                        }
                        else
                        {
                            InstanceSpin(i, ItemEnergy, dataSpin[i]);
                        }
                        break;
                    }
                case TypeSpin.Shield:
                    {
                        if (dataSpin[i].RewasdCount > 1)
                        {
                            InstanceSpin(i, ItemShieldBig, dataSpin[i]);
                        }
                        else
                        {
                            InstanceSpin(i, ItemShield, dataSpin[i]);
                        }
                        break;
                    }
            }          
        }
    }

    public void InstanceSpin(int Index, GameObject go, RootSpin value)
    {
        // Old children are removed so a reload does not stack a second prefab in the slot; Destroy
        // takes effect at the end of the frame.
        for (int i = ListTranItem[Index].childCount - 1; i >= 0; i--)
        {
            Destroy(ListTranItem[Index].GetChild(i).gameObject);
        }
        GameObject instanceItem = Instantiate(go, ListTranItem[Index]);
        // The prefab's fourth child must carry a Text; it shows the count as, for example, "+500".
        instanceItem.transform.GetChild(3).GetComponent<Text>().text = "+"+value.RewasdCount;
    }
    /// <summary>
    /// Shuffles the list in place and returns the same list. Each position t swaps with a random
    /// position from t to the end. Random.Range with ints excludes the upper bound, so r stays
    /// below value.Count.
    /// </summary>
    List<RootSpin> randomData(List<RootSpin> value)
    {
        for (int t = 0; t <value.Count; t++)
        {
            RootSpin tmp = value[t];
            int r = UnityEngine.Random.Range(t, value.Count);
            value[t] = value[r];
            value[r] = tmp;
        }
        return value;
    }
    void HandleEvent(Spine.TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name == "effect_fly")
        {           
           
        }
        if (e.Data.Name == "effect_item")
        {
            
        }
    }
    /// <summary>
    /// Spawns a drop icon for the prize type at vectorStart under the canvas and aims it at the
    /// matching counter. After 2.85s it sets issStart on the drop, and after 0.5s more it hides
    /// ChessEF.
    /// </summary>
    IEnumerator GoldAnimation(Vector2 vectorStart,int value)
    {      
        ChessEF.SetActive(true);
        GameObject tg;
        switch (dataSpin[value].TypeSpin)
        {
                    case TypeSpin.Gold:
                        {
                            tg = Instantiate(GoldDrop, vectorStart, Quaternion.identity, canvass);
                            tg.GetComponent<DropSpin>().taget = tagetGold.position;
                            break;
                        }
                    case TypeSpin.Health:
                        {                           
                            if (dataSpin[value].RewasdCount> 1)
                            {
                                 tg = Instantiate(ItemHealthDrop, vectorStart, Quaternion.identity, canvass);
                            }
                            else
                            {
                                 tg = Instantiate(ItemHealthDropSmall, vectorStart, Quaternion.identity, canvass);
                            }
                            tg.GetComponent<DropSpin>().taget = tagetHealth.position;
                            break;
                        }
                    case TypeSpin.Energy:
                        {                            
                            if (dataSpin[value].RewasdCount > 1)
                            {
                                tg = Instantiate(ItemEnergyDrop, vectorStart, Quaternion.identity, canvass);
                            }
                            else
                            {
                                tg = Instantiate(ItemEnergyDropSmall, vectorStart, Quaternion.identity, canvass);
                            }
                            tg.GetComponent<DropSpin>().taget = tagetMana.position;
                            break;
                        }
                    case TypeSpin.Shield:
                        {                            
                            if (dataSpin[value].RewasdCount > 1)
                            {
                                tg = Instantiate(ItemShieldDrop, vectorStart, Quaternion.identity, canvass);
                            }
                            else
                            {
                                tg = Instantiate(ItemShieldDropSmall, vectorStart, Quaternion.identity, canvass);
                            }
                            tg.GetComponent<DropSpin>().taget = tagetShield.position;
                            break;
                        }
                    default:
                        {
                            tg = Instantiate(GoldDrop, vectorStart, Quaternion.identity, canvass);
                            tg.GetComponent<DropSpin>().taget = tagetGold.position;
                            break;
                        }
                }
        // Instantiate made the drop the last child. With N children before it, index N+1-3 = N-2
        // puts it below the two topmost children, so the reward popup, when it is last, stays in
        // front.
        tg.transform.SetSiblingIndex(canvass.transform.childCount - 3);
        yield return new WaitForSeconds(2.85f);
        tg.GetComponent<DropSpin>().issStart = true;
        yield return new WaitForSeconds(0.5f);
        ChessEF.SetActive(false);
    }
    void checkControllerAll()
    {
        DateTime dateValue = new DateTime();

        dateValue = StStorageLocal.GetTimeSpin();

        DateTime currentTime = System.DateTime.Now;

        // Only the day of the month is compared. A stored spin on the 5th and a current date on
        // the 6th differ, so one free spin is granted and the price goes back to 2500 in storage.
        if(dateValue.Day != currentTime.Day)
        {
            CountFreeSpin++;
            isEnbleFree = true;
            NumberSpinOnDay = 2500f;
            StStorageLocal.SetValuePriceSpine(NumberSpinOnDay);
        }

        txtGold.text = GameManager.gameInfo.Gold.ToString();

        txtHealth.text = GameManager.gameInfo.CountHealth.ToString();
        txtMana.text = GameManager.gameInfo.CountMana.ToString();
        txtShield.text = GameManager.gameInfo.CountShield.ToString();

    }
    void checkTimeSpinFree()
    {
        // While a free spin waits, the label shows how many are queued and the price icon is
        // hidden.
        if (isEnbleFree)
        {
            txtCooldownTime.text = "<color=#08FFFFFF>" +Resource.FreeSpin+ "</color>\n<color=white> " + CountFreeSpin + "</color>";
            txtbtnSpin.text = string.Empty + Resource.FREE + string.Empty;
            Icontien.SetActive(false);
        }
        else
        {
            DateTime dateValue = new DateTime();

            dateValue = StStorageLocal.GetTimeSpin();

            DateTime currentTime = System.DateTime.Now;

            TimeSpan value = currentTime.Subtract(dateValue);

            int secondValue = TimesController._SecondsElapsed(currentTime, dateValue);
            // Past 24 hours the flag turns on and one spin is queued. The flag then routes later
            // calls to the branch above, so the count rises only once per expiry.
            if (secondValue > 86400)
            {
                isEnbleFree = true;
                CountFreeSpin++;
            }
            else
            {
                txtbtnSpin.text = "2500";
                Icontien.SetActive(true);
                NumberSpinOnDay = 2500f;
                // Remaining time is split into fields without zero padding. For example, 80000
                // seconds elapsed leaves 6400, so hours 1, minutes (6400-3600)/60 = 46 and seconds
                // 40, shown as 1:46:40.
                int second = (86400 - secondValue);
                int hours = second / 3600;
                int minute = (second - (hours * 60 * 60)) / 60;
                int secondlast = second % 60;
                txtCooldownTime.text = "<color=#08FFFFFF>" + Resource.FreeSpin + " </color>\n <color=red>" + hours + ":" + minute + ":" + secondlast + "</color>";
            }
        }
    }
    void CheckTimeSpinVideo()
    {
        if (isBonusSpin)
        {
            btnWatchVideoGO.SetActive(true);
            TimeCooldownSpinVideo.SetActive(false);
        }
        else
        {
            DateTime dateValue = new DateTime();

            dateValue = StStorageLocal.GetTimeWatchSpin();

            DateTime currentTime = System.DateTime.Now;

            TimeSpan value = currentTime.Subtract(dateValue);

            int secondValue = TimesController._SecondsElapsed(currentTime, dateValue);
            // The video spin has a 30-minute cooldown. For example, 600 seconds elapsed leaves
            // 1200, shown as 0:20:0, and the watch button stays hidden until it ends.
            if (secondValue > 1800)
            {
                isBonusSpin = true;
            }
            else
            {
                int second = (1800 - secondValue);
                int hours = second / 3600;
                int minute = (second - (hours * 60 * 60)) / 60;
                int secondlast = second % 60;
                TimeCooldownSpinVideo.SetActive(true);
                TimeCooldownSpinVideo.transform.GetChild(0).GetComponent<Text>().text = hours + ":" + minute + ":" + secondlast;
                btnWatchVideoGO.SetActive(false);
                isBonusSpin = false;
            }
        }
    }
    /// <summary>
    /// Default pick weights, summing to 100. LoadAllData overwrites the first dataSpin.Count
    /// entries with the stored percentages.
    /// </summary>
    private float[] divideRatio = new float[] { 10,10,10f,30f,1f,24,5,5,5};

    public int getRandomIndex()
    {
        return getRandomIndex(divideRatio);
    }

    /// <summary>
    /// Weighted pick. Each index owns a band of length ratio[i] on a line from 0 to the total, and
    /// a uniform draw on that line returns the band it falls in. With the default weights, a draw
    /// of 25 skips 0–10 and 10–20 and lands in 20–30, giving index 2.
    /// </summary>
    private int getRandomIndex(float[] ratio)
    {
        // Add to get total value of ratios
        float total = ratio.Aggregate(0f, (result, value) => result + value);

        // Generate percent value
        float randomValue = UnityEngine.Random.Range(0f, total);

        float lastValuable = 0f;

        for (int rate = 0; rate < ratio.Length; rate++)
        {
            float currValuable = lastValuable + ratio[rate];
            // Bands share their ends and are tested in order, so a draw of exactly 10 goes to
            // index 0.
            if (isBeetween(randomValue, lastValuable, currValuable))
            {
                return rate;
            }
            lastValuable = currValuable;
        }
        // Reached only if no band matched the draw; the last index is returned.
        return ratio.Length - 1;
    }

    /// <summary>
    /// True when param lies between a and b inclusive, whichever bound is larger.
    /// </summary>
    private bool isBeetween(float param, float a, float b)
    {
        return (param <= a && param >= b) || (param >= a && param <= b);
    }

    /// <summary>
    /// Turns on the highlight (child 0 of child 0) for slot id and turns it off for every other
    /// slot. isReward also turns on the prize mark (child 1), and without it the mark is turned off
    /// for that slot. Other slots keep their mark as it was. Each call plays the spin sound once.
    /// </summary>
    void SelectItem(int id, bool isReward)
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.soundSpin);
        for (int i = 0; i < ListTranItem.Count; i++)
        {
            if (i == id)
            {
                if (isReward)
                {
                    ListTranItem[i].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                    ListTranItem[i].transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    ListTranItem[i].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                    ListTranItem[i].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                }
            }
            else
            {
                ListTranItem[i].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
        }
    }
    IEnumerator RunSpin(int value)
    {
        if (!isDurringRun)
        {
            isDurringRun = true;

            FuzzySpin.SetActive(true);
            btnGoldSpin.interactable = false;
            btnBack.GetComponent<Button>().interactable = false;

            // The first trigger entry is removed so the pressed-button effect cannot run during a
            // spin, and RunEFAndAddItem adds a PointerDown entry back. This needs at least one
            // entry in the list.
            EventTrigger trigger = btnGoldSpin.gameObject.GetComponent<EventTrigger>();
            EventTrigger.Entry entry = new EventTrigger.Entry();
            trigger.triggers.RemoveAt(0);

            int step = 0;
            float random = UnityEngine.Random.Range(0f, 2f);

            // Clears the prize marks left from the previous spin.
            for (int i = 0; i < ListTranItem.Count; i++)
            {
                ListTranItem[i].transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            }

            while (currentSpin == IndexSpin.isBegin)
            {
                currentSpin = IndexSpin.isRoam;
            }

            // Flashes random slots 11 times, speedRoam apart, then moves to the end phase with
            // step reset.
            while (currentSpin == IndexSpin.isRoam)
            {
                int id = UnityEngine.Random.Range(0, 10);
                SelectItem(id, false);
                yield return new WaitForSeconds(speedRoam);
                step++;
                if (step > 10)
                {
                    currentSpin = IndexSpin.isEnd;
                    step = 0;
                }
            }
            while (currentSpin == IndexSpin.isEnd)
            {
                int id = UnityEngine.Random.Range(0, 10);
                SelectItem(id, false);
                step++;
                // The first four end steps flash random slots. The fifth step flashes value, then
                // 11, then value, then value with its prize mark. If the list holds no slot 11,
                // that call clears every highlight for one beat, which makes a blink before the
                // final pick.
                if (step < 5)
                {
                    // step/25 is integer division, so for step below 5 this is always 0 and the
                    // wait stays fixed at 0.22s.
                    yield return new WaitForSeconds(0.22f + step / 25);
                }
                else
                {
                    yield return new WaitForSeconds(SpeedEnd);
                    SelectItem(value, false);
                    yield return new WaitForSeconds(SpeedEnd);
                    SelectItem(11, false);
                    yield return new WaitForSeconds(SpeedEnd);
                    SelectItem(value, false);
                    yield return new WaitForSeconds(SpeedEnd);
                    SelectItem(value, true);

                    currentSpin = IndexSpin.isComplete;
                    // Passes the field valueSpin, which _btnSpinGold set to the same index it gave
                    // this coroutine.
                    StartCoroutine(RunEFAndAddItem(valueSpin));
                }
            }
        }
    }
    /// <summary>
    /// Reward sequence, about 5s in all. It shows the popup on top, adds the prize and saves,
    /// restores the button trigger, starts the drop animation, then lowers the popup and pulses the
    /// counter that got the prize. Only then does it clear isDurringRun and unlock the buttons.
    /// </summary>
    IEnumerator RunEFAndAddItem(int value)
    {       
        SoundController.instance.PlayRandomSfx(SoundController.instance.EndSpin);
        yield return new WaitForSeconds(0.75f);
        rewardPopup = Instantiate(SpinRewardGO, canvass);
        rewardPopup.transform.SetSiblingIndex(canvass.transform.childCount - 1);       
        yield return new WaitForSeconds(0.25f);       
        SoundController.instance.PlayRandomSfx(SoundController.instance.SpinEF);
        // Gold takes RewasdCount as it is. The item counts take it through an int cast, which
        // drops any fraction.
        switch (dataSpin[value].TypeSpin)
        {
                        case TypeSpin.Gold:
                            {
                                GameManager.gameInfo.Gold += dataSpin[value].RewasdCount;                                
                break;
                            }
                        case TypeSpin.Health:
                            {
                                GameManager.gameInfo.CountHealth += (int)dataSpin[value].RewasdCount;                                
                                break;
                            }
                        case TypeSpin.Energy:
                            {
                                GameManager.gameInfo.CountMana += (int)dataSpin[value].RewasdCount;                                
                                break;
                            }
                        case TypeSpin.Shield:
                            {
                                GameManager.gameInfo.CountShield += (int)dataSpin[value].RewasdCount;                                
                                break;
                            }
         }
        // Saving right after the grant keeps the prize even if the object is disabled and Unity
        // stops the rest of this coroutine.
        GameManager.SaveData();
        EventTrigger trigger = btnGoldSpin.gameObject.GetComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();

        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((data) => { btnGoldSpin.GetComponent<ScaleButton>().OnPointerDownDelegate((PointerEventData)data); });
        trigger.triggers.Add(entry);

        StartCoroutine(GoldAnimation(StartDrop.position,value));
       
        yield return new WaitForSeconds(1.5f);      
        SoundController.instance.PlayRandomSfx(SoundController.instance.SpinFly); //sound item -> up
        // Moves the popup down four places from the top so the drop and the newer children show in
        // front of it.
        rewardPopup.transform.SetSiblingIndex(canvass.transform.childCount - 4);
        yield return new WaitForSeconds(2.5f);
        MainMenuController.instance.LoadGoldAndDiamondOfGame();
                // Starts a 1 → 2.5 pulse on the matching counter text. The update and finish
                // methods are passed by name as strings, so renaming Scale or Unscale and their
                // variants breaks the pulse without a compile error.
                switch (dataSpin[value].TypeSpin)
                {
                    case TypeSpin.Gold:
                        {                          
                            Common.ValueFromTo(gameObject, 1f, 2.5f, 0.1f, "Scale", "Unscale", iTween.EaseType.easeInOutQuad);
                            break;
                        }
                    case TypeSpin.Health:
                        {
                            Common.ValueFromTo(gameObject, 1f, 2.5f, 0.1f, "ScaletxtHealth", "UnscaletxtHealth", iTween.EaseType.easeInOutQuad);
                            break;
                        }
                    case TypeSpin.Energy:
                        {
                            Common.ValueFromTo(gameObject, 1f, 2.5f, 0.1f, "ScaletxtMana", "UnscaletxtMana", iTween.EaseType.easeInOutQuad);
                            break;
                        }
                    case TypeSpin.Shield:
                        {
                            Common.ValueFromTo(gameObject, 1f, 2.5f, 0.1f, "ScaletxtShield", "UnscaletxtShield", iTween.EaseType.easeInOutQuad);
                            break;
                        }
                }

        txtGold.text = GameManager.gameInfo.Gold.ToString();

        txtHealth.text = GameManager.gameInfo.CountHealth.ToString();
        txtMana.text = GameManager.gameInfo.CountMana.ToString();
        txtShield.text = GameManager.gameInfo.CountShield.ToString();

        valueSpin = 100;

        isDurringRun = false;
        FuzzySpin.SetActive(false);
        btnGoldSpin.interactable = true;
        btnBack.GetComponent<Button>().interactable = true;
        Destroy(rewardPopup);

    }

    /// <summary>
    /// Update callback for the gold pulse: sets the gold text's uniform scale to the current value.
    /// </summary>
    void Scale(float a)
    {
        txtGold.transform.localScale = new Vector3(a, a, a);
    }

    /// <summary>
    /// Finish callback of the gold pulse: eases the scale back from 2.5 to 1 in 0.2s.
    /// </summary>
    void Unscale()
    {
        Common.ValueFromTo(gameObject, 2.5f, 1f, 0.2f, "Scale", iTween.EaseType.easeInOutQuad);
    }
    void ScaletxtHealth(float a)
    {
        txtHealth.transform.localScale = new Vector3(a, a, a);
    }

    void UnscaletxtHealth()
    {
        Common.ValueFromTo(gameObject, 2.5f, 1f, 0.2f, "ScaletxtHealth", iTween.EaseType.easeInOutQuad);
    }
    void ScaletxtMana(float a)
    {
        txtMana.transform.localScale = new Vector3(a, a, a);
    }

    void UnscaletxtMana()
    {
        Common.ValueFromTo(gameObject, 2.5f, 1f, 0.2f, "ScaletxtMana", iTween.EaseType.easeInOutQuad);
    }
    void ScaletxtShield(float a)
    {
        txtShield.transform.localScale = new Vector3(a, a, a);
    }

    void UnscaletxtShield()
    {
        Common.ValueFromTo(gameObject, 2.5f, 1f, 0.2f, "ScaletxtShield", iTween.EaseType.easeInOutQuad);
    }
    /// <summary>
    /// The date is saved only when the day's free spin is taken (the daily timer has run out or the
    /// day has changed), so a free spin from a video keeps the daily cooldown where it was.
    /// </summary>
    public void _btnSpinGold()
    {
        if (!isDurringRun)
        {
            if (isEnbleFree)
            {
                currentSpin = IndexSpin.isBegin;
                valueSpin = getRandomIndex();
                StartCoroutine(RunSpin(valueSpin));

                DateTime dateValue = new DateTime();

                dateValue = StStorageLocal.GetTimeSpin();

                DateTime currentTime = System.DateTime.Now;

                int secondValue = TimesController._SecondsElapsed(currentTime, dateValue);

                // A later free spin in the same window, from a video, skips this, so it does not
                // restart the daily timer.
                if (secondValue > 86400 || dateValue.Day != currentTime.Day)
                {
                    StStorageLocal.SetTimeSpin(System.DateTime.Now);
                }

                // When this was the last queued spin (count 1 or less), free mode ends and the
                // next press costs gold. For example, a count of 2 falls to 1 and stays free.
                if (CountFreeSpin > 1)
                {
                    CountFreeSpin--;
                    CountSpined++;
                }
                else
                {
                    isEnbleFree = false;
                    CountFreeSpin--;
                    CountSpined++;
                }
            }
            else
            {
                // Strictly greater: with exactly 2500 gold the notification shows instead of a
                // spin. Gold is taken as soon as the spin starts.
                if (GameManager.gameInfo.Gold > NumberSpinOnDay)
                {
                    currentSpin = IndexSpin.isBegin;
                    valueSpin = getRandomIndex();
                    StartCoroutine(RunSpin(valueSpin));

                    GameManager.gameInfo.Gold -= NumberSpinOnDay;
                    txtGold.text = GameManager.gameInfo.Gold.ToString();

                    CountSpined++;
                }
                else
                {
                    MainMenuController.instance.ShowPaneNotification();
                }
            }
        }
    }

    public void _btnWatchVideoToSpin()
    {
        if (isBonusSpin)
        {
            UnityEvent eventShowAd = new UnityEvent();
            // The ShowAd call receives this event with callsuccesswatchvideotospin as its only
            // listener.
            eventShowAd.AddListener(callsuccesswatchvideotospin);
            ShowAdmob.Instance.ShowAd(eventShowAd);
        }
    }

    public void callsuccesswatchvideotospin()
    {
        lock (ExecuteOnMainThread)
        {
            ExecuteOnMainThread.Enqueue(() => {
                // Storing the watch time starts the 30-minute video cooldown. The queued spin
                // switches the button to free mode.
                StStorageLocal.SetTimeWatchSpin(System.DateTime.Now);
                isBonusSpin = false;
                isEnbleFree = true;
                CountFreeSpin += 1;
            });
        }
    }
}
