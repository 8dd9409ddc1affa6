/*
 * Drains the health of a Boss2Controller under a continuous damage rate while the boss attacks.
 * Each call compares its timeStart with the previous call's time: calls no more than 0.1 apart
 * deal elapsed time times the rate, while a first call or a longer gap only restarts the clock.
 * The head pool in currentAttack drains only while isAttaclAction is set, and the boss HealthPoint
 * drains on every call with a positive rate.
 */
using UnityEngine;

public class Boss2HitAttack : MonoBehaviour, IBoss
{

    public Boss2Controller currenttBoss;

    private float timeLeftToLive;
    private float timeCurrentLaserAttack;

    private float timeLeftToLiveH;
    private float timeCurrentLaserAttackH;
    public void TimeTakeDameToBoss(float timeStart, float dameOSeconds)
    {

        // A zero or negative rate deals no damage and instead turns off this object's
        // BoxCollider2D.
        if (dameOSeconds > 0)
        {
            // Damage applies only while HealthPoint is not negative, but the hit time and the UI
            // refresh below run in both cases.
            if (currenttBoss.curentBoss.HealthPoint >= 0)
            {
                if (currenttBoss.isAttaclAction)
                {
                    if (!currenttBoss.isHitHead)
                    {
                        currenttBoss.isHitHead = true;
                        timeLeftToLiveH = currenttBoss.currentAttack.HealHead / dameOSeconds;
                        timeCurrentLaserAttackH = timeStart;
                    }
                    else if (Mathf.Abs(timeCurrentLaserAttackH - timeStart) > 0.1)
                    {
                        timeLeftToLiveH = currenttBoss.currentAttack.HealHead / dameOSeconds;
                        timeCurrentLaserAttackH = timeStart;
                    }
                    else
                    {
                        // Example: rate 10, previous call at 2.00, this call at 2.05, so HealHead
                        // drops by 0.5.
                        timeLeftToLiveH = timeLeftToLiveH - (timeStart - timeCurrentLaserAttackH);
                        currenttBoss.currentAttack.HealHead = currenttBoss.currentAttack.HealHead - (timeStart - timeCurrentLaserAttackH) * dameOSeconds;
                        timeCurrentLaserAttackH = timeStart;
                    }
                    currenttBoss.HeathFillAminForAttack(true, Time.time, currenttBoss.currentAttack);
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
                    // The whole-boss pool follows the same steps; timeLeftToLive is the remaining
                    // HealthPoint divided by the rate, counted down by elapsed time.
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
