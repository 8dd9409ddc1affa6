/*
 * Turns a beam's damage-per-second rate into health loss on a Boss1Controller. Each call is one
 * time sample, and damage is charged only for the time since the previous sample. While the boss's
 * isBossTuLaser flag is set, the current laser skill's HealHead is drained the same way, before
 * the main health.
 */
using UnityEngine;

public class BossHitColider : MonoBehaviour, IBoss
{
    public Boss1Controller currenttBoss;
    /// <summary>
    /// Seconds the main health would last at the current rate, e.g. 100 HP at 50 per second gives
    /// 2; the H fields hold the same pair for HealHead.
    /// </summary>
    float timeLeftToLive;
    float timeCurrentLaserAttack;
    float timeLeftToLiveH;
    float timeCurrentLaserAttackH;
    /// <summary>
    /// A rate of zero or less takes no health and disables this object's BoxCollider2D instead.
    /// </summary>
    public void TimeTakeDameToBoss(float timeStart, float dameOSeconds)
    {
        if (dameOSeconds > 0)
        {
            if (currenttBoss.curentBoss.HealthPoint >= 0)
            {
                if (currenttBoss.isBossTuLaser)
                {
                    if (!currenttBoss.isHitHead)
                    {
                        currenttBoss.isHitHead = true;
                        timeLeftToLiveH = currenttBoss.currentLaser.HealHead / dameOSeconds;
                        timeCurrentLaserAttackH = timeStart;
                    }
                    else if (Mathf.Abs(timeCurrentLaserAttackH - timeStart) > 0.1f)
                    {
                        // More than 0.1 s since the last sample starts a new burst: the anchor
                        // time moves and nothing is charged for the gap.
                        timeLeftToLiveH = currenttBoss.currentLaser.HealHead / dameOSeconds;
                        timeCurrentLaserAttackH = timeStart;
                    }
                    else
                    {
                        timeLeftToLiveH -= (timeStart - timeCurrentLaserAttackH);
                        currenttBoss.currentLaser.HealHead -= (timeStart - timeCurrentLaserAttackH) * dameOSeconds;
                        timeCurrentLaserAttackH = timeStart;
                    }
                    currenttBoss.HeathFillAmin(true, Time.time, currenttBoss.currentLaser);
                }

                if (!currenttBoss.isHit)
                {
                    currenttBoss.isHit = true;
                    timeLeftToLive = currenttBoss.curentBoss.HealthPoint / dameOSeconds;
                    timeCurrentLaserAttack = timeStart;
                }
                else if (Mathf.Abs(timeCurrentLaserAttack - timeStart) > 0.1f)
                {
                    timeLeftToLive = currenttBoss.curentBoss.HealthPoint / dameOSeconds;
                    timeCurrentLaserAttack = timeStart;
                }
                else
                {
                    // Samples at 1.00 and 1.02 with a rate of 50 remove 0.02 × 50 = 1 point.
                    timeLeftToLive -= (timeStart - timeCurrentLaserAttack);
                    currenttBoss.curentBoss.HealthPoint -= (timeStart - timeCurrentLaserAttack) * dameOSeconds;            
                    timeCurrentLaserAttack = timeStart;
                }
            }
            // Runs for any positive rate, even once health is below zero, so the hit time and the
            // UI refresh still update.
            currenttBoss.timeLasteHitDame = Time.time;
            UIPlayController.instance.ShowValueHeathBossChange();
        }
        else
        {
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
