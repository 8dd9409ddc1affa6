using UnityEngine;

/// <summary>
/// Base of Boss1Controller, Boss2Controller and Boss3Controller: the state every boss shares and
/// that the HUD, the hero, the tutorial and the hit boxes reach through BossController.instance.
/// </summary>
public class BossController : MonoBehaviour
{
    /// <summary>
    /// The boss now in play. Only one boss is called per level, so the one that wakes last is it.
    /// </summary>
    public static BossController instance;

    /// <summary>
    /// Shake of the boss body, counted down by the subclass's Update while it is non-negative, as
    /// CameraFollow does for the camera.
    /// </summary>
    public static float shakeTimer;
    public static float shakeAmount;

    [Header("Boss")]
    public GameObject BossGO;
    public GameObject bossStun;
    public GameObject EFBossDie;
    /// <summary>
    /// World points of the entrance: BossGO starts at StartPosBoss and moves to EndPosBoss.
    /// </summary>
    public Vector3 StartPosBoss;
    public Vector3 EndPosBoss;
    public Transform tagetCamera;

    [HideInInspector]
    public BossRoot curentBoss;
    [HideInInspector]
    public BossAction currentActionBoss;
    /// <summary>
    /// Set by EventEndTagetBoss when the tutorial's target animation has ended.
    /// </summary>
    [HideInInspector]
    public bool isEndTagetBoss;

    /// <summary>
    /// Written by the boss hit boxes: isHit once the beam has started on the boss, isHitHead once
    /// it has started on the charging head, timeLasteHitDame the time of the last hit.
    /// </summary>
    [HideInInspector]
    public bool isHit;
    [HideInInspector]
    public bool isHitHead;
    [HideInInspector]
    public float timeLasteHitDame;

    protected void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Replaces any running shake of the boss body with strength amount for dur seconds.
    /// </summary>
    public void SakeBossGO(float amount, float dur)
    {
        shakeAmount = amount;
        shakeTimer = dur;
    }
}
