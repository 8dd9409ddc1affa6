/*
 * Drains the health of a Boss2Controller under a continuous damage rate while the boss fires its
 * laser. Consecutive calls whose timeStart values differ by at most 0.1 subtract elapsed time
 * times the rate, and a first call or a larger gap just records the new time. The head pool in
 * currentLaser drains only while isLaserAction is set, and the boss HealthPoint drains on every
 * call with a positive rate.
 */
using UnityEngine;

public class Boss2HitLazer : MonoBehaviour, IBoss
{

    public Boss2Controller currenttBoss;

    private float timeLeftToLive;
    private float timeCurrentLaserAttack;

    private float timeLeftToLiveH;
    private float timeCurrentLaserAttackH;
    public void TimeTakeDameToBoss(float timeStart, float dameOSeconds)
    {
        
        // A rate of zero or below applies no damage and disables this object's BoxCollider2D.
        if (dameOSeconds>0)
        {
            // Damage applies only while HealthPoint is not negative, but the hit time and the UI
            // refresh still run.
            if (currenttBoss.curentBoss.HealthPoint >= 0)
            {
                if (currenttBoss.isLaserAction)
                {
                    if(!currenttBoss.isHitHead)
                    {
                        currenttBoss.isHitHead = true;
                        timeLeftToLiveH = currenttBoss.currentLaser.HealHead / dameOSeconds;
                        timeCurrentLaserAttackH = timeStart;
                    }
                    else if (Mathf.Abs(timeCurrentLaserAttackH - timeStart) > 0.1)
                    {
                        timeLeftToLiveH = currenttBoss.currentLaser.HealHead / dameOSeconds;
                        timeCurrentLaserAttackH = timeStart;
                    }
                    else
                    {
                        // Example: rate 4, stored 1.00, timeStart 1.10, so the difference is 0.10,
                        // which is not over 0.1, and HealHead falls by 0.4.
                        timeLeftToLiveH = timeLeftToLiveH - (timeStart - timeCurrentLaserAttackH);
                        currenttBoss.currentLaser.HealHead = currenttBoss.currentLaser.HealHead - (timeStart - timeCurrentLaserAttackH) * dameOSeconds;
                        timeCurrentLaserAttackH = timeStart;
                    }
                    currenttBoss.HeathFillAminForLaser(true, Time.time, currenttBoss.currentLaser);
                }
                if (!currenttBoss.isHit)
                {
                    currenttBoss.isHit = true;
                    timeLeftToLive = currenttBoss.curentBoss.HealthPoint / dameOSeconds;
                    timeCurrentLaserAttack = timeStart;
                }
                else if (Mathf.Abs(timeCurrentLaserAttack - timeStart) > 0.1)
                {
                    timeLeftToLive = currenttBoss.curentBoss.HealthPoint / dameOSeconds;
                    timeCurrentLaserAttack = timeStart;
                }
                else
                {
                    // The same step applies to the whole boss; timeLeftToLive is the remaining
                    // HealthPoint over the rate, reduced by elapsed time.
                    timeLeftToLive = timeLeftToLive - (timeStart - timeCurrentLaserAttack);
                    currenttBoss.curentBoss.HealthPoint = currenttBoss.curentBoss.HealthPoint - (timeStart - timeCurrentLaserAttack) * dameOSeconds;
                    timeCurrentLaserAttack = timeStart;
                }
            }
            currenttBoss.timeLasteHitDame = Time.time;
            UIPlayController.instance.ShowValueHeathBossChange();
        }
        else
        {
            transform.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
