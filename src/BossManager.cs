using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Brings in the level's boss. ListBoss holds one boss per index (0 Boss1, 1 Boss2, 2 Boss3); the
/// called one is cloned and switched on, and its own OnEnable and Start run the warning and the
/// entrance.
/// </summary>
public class BossManager : MonoBehaviour
{
    public static BossManager instance;
    public List<GameObject> ListBoss;

    /// <summary>
    /// True once a boss has been called in this level; a revive then leaves the waves stopped.
    /// </summary>
    [HideInInspector]
    public bool isEnibleBoss = false;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// GameController passes (map id + 1) / BossAppearinLevel - 1, the tutorial 0; the index must
    /// be within ListBoss.
    /// </summary>
    public void CallBoss(int index)
    {
        isEnibleBoss = true;
        GameObject boss = Instantiate(ListBoss[index], ListBoss[index].transform.position, Quaternion.identity);
        boss.SetActive(true);
    }
}
