/*
 * Tells BossController, via its instance, that the boss-target event ended.
 */
using UnityEngine;

public class EventEndTagetBoss : MonoBehaviour
{
    public void EndEven()
    {
        BossController.instance.isEndTagetBoss = true;
    }

}
