/*
 * Holds serializable CreateCreep settings (timings, counts, a level, a LocationCreateBoss value
 * and a creep GameObject) for Inspector editing; it runs no logic.
 */
using UnityEngine;

public class InfoCreateCrep : MonoBehaviour
{
    public CreateCreep current;
   
}
[System.Serializable]
public class  CreateCreep
{
    [Header("Thông số chung")]
    public float TimeRunEF;
    public float TimeWaitNext;
    [Header("Thông số riêng")]
    public int CountCrep;
    public int CountCrepOnSecond;
    public  LocationCreateBoss LocationCreep;
    public int Level;
    public GameObject CreepGO;
}
