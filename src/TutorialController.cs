/*
 * Runs the in-game tutorial as a step machine whose current step is stored in
 * GameManager.instance.currentTut, outside this object, where scene-loading code also reads it.
 * Each frame, Update polls that step along with the player's stick state and the number of living
 * monsters. Each matching branch either adjusts the UI or moves to a holding step and starts a
 * coroutine. The coroutines spawn monster waves through GameController, wait, and then set the
 * next step that Update is watching for. The branches are separate ifs, so a step set early in
 * Update can be handled by a later branch in the same frame.
 */
using System.Collections;
using System.Collections.Generic;
using CnControls;
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public static TutorialController instance;

    [Header("List GO UI")] public GameObject btnPause;
    public GameObject btnJoystic;
    public GameObject btnUlty;
    public GameObject btnHeath;
    public GameObject btnFight;
    public GameObject btnArmor;
    public GameObject panelHeath;
    public GameObject txtPoint;
    public GameObject LayerFuzzy;
    public GameObject RootUI;
    public bool IsShowTaget = false;
    [Header("Level1")] public GameObject Hold;
    public GameObject Caution3;
    public GameObject ExitJoyStic;
    public GameObject btnReplay;
    public GameObject btnX2Gold;
    public GameObject ReadyGO;
    public GameObject KillThatMonster;
    
    [Header("Level2")] public GameObject ClickUlty;
    public GameObject CautionLv2;
    [HideInInspector]
    public bool IsTapUlty = false;
    public GameObject KillThatMonsterlv2;

    [Header("Level3")] public GameObject clickSheld;
    public GameObject txtsheld;
    public GameObject txtShowFirt;

    [Header("Level4")] public GameObject txtupgrade;
    public GameObject panelUpgrade;

    private bool iscallBoss;
    private int indexturn = 0;
    private bool tg = false;
    public int CountTaget = 0;

    /// <summary>
    /// Only the first instance registers itself. The tutorial starts only while the saved progress
    /// is not complete, and SetEnableWatchVideoToReborn(false) is called at the same time.
    /// </summary>
    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        }

        if (!GameManager.instance.currentTut.isCompleteLevel)
        {
            RunTutorial();
            StStorageLocal.SetEnableWatchVideoToReborn(false);
        }
    }


    private void Update()
    {
        if (!GameManager.instance.currentTut.isCompleteLevel)
        {
            // The first touch after the paused joystick hint restores time, which delayShowbtnPlay
            // set to 0. It also moves the step to TimeUseJoystic, so this branch fires only once.
            if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.Joystic)
                if (PlayerController.instance.currentTouch == TypeJoystick.Touch)
                {
                    Time.timeScale = 1;
                    GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.TimeUseJoystic;
                    StartCoroutine(delayShowMonster());
                }

            // AppearOne does not change the step here. While the stick is touched, every frame
            // hides the hint and puts the stick back under RootUI at index 3.
            if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.AppearOne)
                if (PlayerController.instance.currentTouch == TypeJoystick.Touch)
                {
                    Hold.SetActive(false);
                    btnJoystic.transform.SetParent(RootUI.transform);
                    btnJoystic.transform.SetSiblingIndex(3);
                }


            // indexturn is 0 for the first wave and 1 after delayShowAppearOne. In the first wave,
            // a touch shows ExitJoyStic, and releasing the stick returns the step to Joystic and
            // spawns the second wave. In a later wave, releasing with no living monsters starts
            // ShowMisstion1.
            if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.MonsterDie)
            {
                if (PlayerController.instance.currentTouch == TypeJoystick.Touch)
                {
                    if (indexturn < 1)
                    {
                        ExitJoyStic.SetActive(true);
                        Hold.SetActive(false);
                    }
                    else
                    {
                        Hold.SetActive(false);
                    }
                }
                else
                {
                    if (indexturn < 1)
                    {
                        GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.Joystic;

                        StartCoroutine(delayShowAppearOne());
                        ExitJoyStic.SetActive(false);
                    }
                    else
                    {
                        ExitJoyStic.SetActive(false);

                        // ShowMisstion1 changes the step at once, so this condition cannot start
                        // it twice.
                        if (PlayerController.instance.LstMonsterLiving.Count <= 0)
                            StartCoroutine(ShowMisstion1());
                    }
                }
            }

            // UseUltymate has no branch here, so Update stays idle until ShowUltyMate sets Durring
            // after 0.5 s.
            if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.MonstersExplance)
            {
                if (PlayerController.instance.currentTouch != TypeJoystick.None)
                {
                    Hold.SetActive(false);
                    Caution3.SetActive(false);
                    btnJoystic.transform.SetParent(RootUI.transform);
                    btnJoystic.transform.SetSiblingIndex(3);

                    GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.UseUltymate;
                    StartCoroutine(ShowUltyMate());
                }
            }

            // In Durring, a touch keeps the ultimate hint visible. With the stick released and no
            // monsters left, another five-call wave starts and the step cycles back through
            // MonstersExplance.
            if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.Durring)
            {
                if (PlayerController.instance.currentTouch == TypeJoystick.None)
                {
                    ClickUlty.SetActive(false);
                    if (PlayerController.instance.LstMonsterLiving.Count <= 0)
                    {
                        tg = true;
                        GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.AppearMonsters;
                        StartCoroutine(DelayShowMonstersss());
                    }
                }
                else
                {
                    Caution3.SetActive(false);
                    Hold.SetActive(false);
                    ClickUlty.SetActive(true);
                    tg = true;
                }
            }

            // Setting AppearApterThen in the same frame stops the wave from being started again on
            // later frames.
            if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.AppearApter)
                if (PlayerController.instance.LstMonsterLiving.Count <= 0)
                {
                    StartCoroutine(DelayShowMonstersss());
                    GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.AppearApterThen;
                }


            // The step moves to BossAppear at once, so PlaySomeSecond starts only one time. The
            // BossAppear branch then waits, because iscallBoss is still false.
            if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.PlaySomeSecond)
            {
                StartCoroutine(PlaySomeSecond());
                GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.BossAppear;
            }

            if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.BossAppear)
            {
                // iscallBoss becomes true only at the end of PlaySomeSecond, about 7.1 s in (2 + 2
                // + 0.1 + 3). The boss is therefore called only after that last spawn and once no
                // monsters are alive.
                if (iscallBoss)
                {
                    if (PlayerController.instance.LstMonsterLiving.Count <= 0)
                    {
                        GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.BossTalking;
                        StartCoroutine(CallBossInTus());
                    }
                }
            }

            // The step passes to PlaySomeSecond only when monsters are alive and the stick is not
            // touched. ClickUlty is hidden every frame either way.
            if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.PressedUlty)
            {
                if (PlayerController.instance.LstMonsterLiving.Count > 0)
                {
                    if (PlayerController.instance.currentTouch != TypeJoystick.Touch)
                    {
                        ExitJoyStic.SetActive(false);
                        GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.PlaySomeSecond;
                    }
                }

                ClickUlty.SetActive(false);
            }

            // IsShowPane is set at the start of ShowPanelMustUpgrade, so that coroutine runs once
            // even though this branch is checked every frame.
            if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.BossTalking)
                if (BossController.instance.currentActionBoss == BossAction.PlayerDie)
                    if (!IsShowPane)
                    {
                        StartCoroutine(ShowPanelMustUpgrade());
                    }
        }
    }

    /// <summary>
    /// The play buttons' animators are switched off so each stays still until its step enables it
    /// again, as delayShowbtnPlay does for the stick and ShowUltyMate does for the ultimate button.
    /// </summary>
    private void RunTutorial()
    {
        btnPause.GetComponent<Animator>().enabled = false;
        btnArmor.GetComponent<Animator>().enabled = false;
        btnFight.GetComponent<Animator>().enabled = false;
        btnHeath.GetComponent<Animator>().enabled = false;
        btnUlty.GetComponent<Animator>().enabled = false;
        btnJoystic.GetComponent<Animator>().enabled = false;
        txtPoint.GetComponent<Animator>().enabled = false;
        LayerFuzzy.SetActive(false);
        UIPlayController.instance.PanelCreep.GetComponent<Animator>().enabled = false;
        RuntusJoystic();
    }

    void RuntusJoystic()
    {
        StartCoroutine(delayShowbtnPlay());
    }

    IEnumerator delayShowbtnPlay()
    {
        yield return new WaitForSeconds(1.5f);
        {
            btnJoystic.GetComponent<Animator>().enabled = true;
            // UnscaledTime keeps the stick's animation playing after timeScale is set to 0 at the
            // end of this coroutine.
            btnJoystic.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
            // The stick stays off during the intro so no touch can skip the hint before it is
            // fully shown; a touch from before it is cleared too, as the later steps do.
            btnJoystic.transform.GetComponent<SimpleJoystick>().enabled = false;
            PlayerController.instance.currentTouch = TypeJoystick.None;
            GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.Joystic;
            yield return new WaitForSeconds(0.4f);
            LayerFuzzy.SetActive(true);

            // The stick takes the overlay's sibling index so it is ordered against the dimming
            // layer. Later steps put it back at index 3 once the layer is hidden.
            btnJoystic.transform.SetSiblingIndex(LayerFuzzy.transform.GetSiblingIndex());
            yield return new WaitForSeconds(0.4f);
            Hold.SetActive(true);
            yield return new WaitForSeconds(0.4f);
            Hold.transform.GetChild(0).gameObject.SetActive(true);
            btnJoystic.transform.GetComponent<SimpleJoystick>().enabled = true;
            // Pausing must be the last step, because WaitForSeconds counts scaled time and would
            // never finish while timeScale is 0. Update resumes time on the first touch.
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Gives the player 3 s of free movement under TimeUseJoystic, then disables the stick and
    /// spawns the first wave. The step becomes AppearOne about 4.3 s after the touch, and the stick
    /// is turned back on a second later.
    /// </summary>
    IEnumerator delayShowMonster()
    {
        LayerFuzzy.SetActive(false);
        Hold.SetActive(false);
        btnJoystic.transform.parent = RootUI.transform;
        btnJoystic.transform.SetSiblingIndex(3);
        btnJoystic.GetComponent<Animator>().enabled = false;
        yield return new WaitForSeconds(3f);
        PlayerController.instance.currentTouch = TypeJoystick.None;
        {
            btnJoystic.transform.GetChild(0).gameObject.SetActive(true);
            btnJoystic.transform.GetChild(1).gameObject.SetActive(false);
            btnJoystic.transform.GetComponent<SimpleJoystick>().enabled = false;
            yield return new WaitForSeconds(0.1f);
            // IsShowTaget is raised only for the 0.2 s around the spawn call, with CountTaget
            // reset to 0 first.
            IsShowTaget = true;
            CountTaget = 0;
            GameController.instance.instaneMonsterForLv1(3, 2, 1);
            yield return new WaitForSeconds(0.2f);
            IsShowTaget = false;
            yield return new WaitForSeconds(1f);
            GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.AppearOne;
            yield return new WaitForSeconds(1f);
            btnJoystic.transform.GetComponent<SimpleJoystick>().enabled = true;
            btnJoystic.transform.GetChild(0).gameObject.GetComponent<CanvasGroup>().alpha = 1;
            btnJoystic.transform.SetSiblingIndex(3);
        }
    }

    /// <summary>
    /// Spawns the second wave with the same reset-and-spawn pattern as delayShowMonster, but
    /// without the free-play delay. Incrementing indexturn is what sends later MonsterDie frames
    /// down the ShowMisstion1 path.
    /// </summary>
    IEnumerator delayShowAppearOne()
    {
        PlayerController.instance.currentTouch = TypeJoystick.None;
        {
            btnJoystic.transform.GetChild(0).gameObject.SetActive(true);
            btnJoystic.transform.GetChild(1).gameObject.SetActive(false);
            btnJoystic.transform.GetComponent<SimpleJoystick>().enabled = false;
            yield return new WaitForSeconds(0.2f);
            IsShowTaget = true;
            CountTaget = 0;
            GameController.instance.instaneMonsterForLv1(5, 2, 1);
            indexturn++;
            yield return new WaitForSeconds(0.1f);
            IsShowTaget = false;
            yield return new WaitForSeconds(1f);
            GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.AppearOne;
            yield return new WaitForSeconds(0.2f);
            btnJoystic.transform.GetComponent<SimpleJoystick>().enabled = true;
            btnJoystic.transform.SetSiblingIndex(3);
            btnJoystic.transform.GetComponent<SimpleJoystick>().enabled = true;
        }
    }

    /// <summary>
    /// AppearMonsters has no branch in Update, so it only holds for 1 s until AppearApter makes
    /// Update wait for the field to clear.
    /// </summary>
    IEnumerator ShowMisstion1()
    {
        GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.AppearMonsters;
        yield return new WaitForSeconds(1f);
        GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.AppearApter;
    }

    /// <summary>
    /// Makes five spawn calls 0.1 s apart with CountTaget set to 2, then locks the stick. About 1.7
    /// s after starting it sets MonstersExplance and shows Caution3, and it re-enables the stick
    /// 0.2 s after that.
    /// </summary>
    IEnumerator DelayShowMonstersss()
    {
        yield return new WaitForSeconds(0.1f);
        IsShowTaget = true;
        CountTaget = 2;
        yield return new WaitForSeconds(0.1f);
        GameController.instance.instaneMonsterForLv1(2, 2, 2);
        yield return new WaitForSeconds(0.1f);
        GameController.instance.instaneMonsterForLv1(2, 2, 2);
        yield return new WaitForSeconds(0.1f);
        GameController.instance.instaneMonsterForLv1(2, 2, 2);
        yield return new WaitForSeconds(0.1f);
        GameController.instance.instaneMonsterForLv1(2, 2, 2);
        yield return new WaitForSeconds(0.1f);
        GameController.instance.instaneMonsterForLv1(2, 2, 2);
        PlayerController.instance.currentTouch = TypeJoystick.None;
        {
            btnJoystic.transform.GetChild(0).gameObject.SetActive(true);
            btnJoystic.transform.GetChild(0).gameObject.GetComponent<CanvasGroup>().alpha = 1;
            btnJoystic.transform.GetChild(1).gameObject.SetActive(false);
            btnJoystic.transform.GetComponent<SimpleJoystick>().enabled = false;
            yield return new WaitForSeconds(0.1f);
            IsShowTaget = false;
            yield return new WaitForSeconds(1f);

            GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.MonstersExplance;
            Caution3.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            btnJoystic.transform.GetComponent<SimpleJoystick>().enabled = true;
            btnJoystic.transform.SetSiblingIndex(3);
        }
    }

    /// <summary>
    /// Enables the ultimate button's animator and shows the hint, shows its first child after 0.5
    /// s, then sets Durring.
    /// </summary>
    IEnumerator ShowUltyMate()
    {
        btnUlty.GetComponent<Animator>().enabled = true;
        ClickUlty.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        ClickUlty.transform.GetChild(0).gameObject.SetActive(true);
        GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.Durring;
    }

    /// <summary>
    /// Shows ReadyGO for 2 s, then spawns four waves over 5.1 s, the last through
    /// instaneMonsterForLv2, and only then sets iscallBoss.
    /// </summary>
    IEnumerator PlaySomeSecond()
    {
        Hold.SetActive(false);
        ClickUlty.SetActive(false);
        ReadyGO.SetActive(true);
        yield return new WaitForSeconds(2f);
        ReadyGO.SetActive(false);

        GameController.instance.instaneMonsterForLv1(3, 2, 1);
        yield return new WaitForSeconds(2f);
        GameController.instance.instaneMonsterForLv1(0, 0, 2);
        yield return new WaitForSeconds(0.1f);
        GameController.instance.instaneMonsterForLv1(4, 3, 1);
        yield return new WaitForSeconds(3f);
        GameController.instance.instaneMonsterForLv2(3, 2, 1);
        iscallBoss = true;
    }

    /// <summary>
    /// Locks the stick the same way as before a wave and calls the boss with argument 0. The step
    /// is already BossTalking by this point.
    /// </summary>
    IEnumerator CallBossInTus()
    {
        PlayerController.instance.currentTouch = TypeJoystick.None;
        {
            btnJoystic.transform.GetChild(0).gameObject.SetActive(true);
            btnJoystic.transform.GetChild(1).gameObject.SetActive(false);
            btnJoystic.transform.GetComponent<SimpleJoystick>().enabled = false;
            BossManager.instance.CallBoss(0);
            yield return null;
        }
    }

    private bool IsShowPane = false;

    /// <summary>
    /// Waits 2 s after the boss reports PlayerDie before calling ShowDieIntTus.
    /// </summary>
    IEnumerator ShowPanelMustUpgrade()
    {
        IsShowPane = true;
        yield return new WaitForSeconds(2f);
        UIPlayController.instance.ShowDieIntTus();
    }
}
