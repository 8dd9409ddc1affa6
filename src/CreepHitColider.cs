/*
 * Charges per-second damage to a CreepController in the same way as the boss hit collider: the
 * first sample, or one more than 0.1 s after the last, only re-anchors the time. Closer samples
 * subtract elapsed time × rate from health, refresh the bar and update timeToDie.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class CreepHitColider : MonoBehaviour,ICreep
{
    public CreepController currentt;
    float timeLeftToLive;
    float timeCurrentLaserAttack;
    /// <summary>
    /// A rate of zero or less does nothing; health below zero disables the PolygonCollider2D, while
    /// health of exactly zero still takes samples.
    /// </summary>
    public void TimeTakeDameToCreep(float timeStart,  float dameOSeconds)
    {
        if (dameOSeconds > 0)
        {
            if (currentt.currentM.HealthPoint >= 0)
            {
                if (!currentt.isHit)
                {
                    currentt.isHit = true;
                    currentt.timeToDie = (currentt.currentM.HealthPoint / (dameOSeconds));
                    timeLeftToLive = currentt.timeToDie;
                    timeCurrentLaserAttack = timeStart;
                }
                else if (Mathf.Abs(timeCurrentLaserAttack - timeStart) > 0.1f)
                {
                    currentt.timeToDie = currentt.currentM.HealthPoint / (dameOSeconds);
                    timeLeftToLive = currentt.timeToDie;
                    timeCurrentLaserAttack = timeStart;
                }
                else
                {
                    timeLeftToLive -= (timeStart - timeCurrentLaserAttack);
                    currentt.currentM.HealthPoint -= (timeStart - timeCurrentLaserAttack) * dameOSeconds;
                    currentt.HeathFillAmin(true, Time.time);
                    timeCurrentLaserAttack = timeStart;
                    currentt.timeToDie = timeLeftToLive;

                }
                currentt.timeLasteHitDame = Time.time;
            }    
            else
            {
                GetComponent<PolygonCollider2D>().enabled = false;

            }      
        }
    }

    /// <summary>
    /// Re-enables the collider each time the object is activated, undoing the disable from an
    /// earlier death.
    /// </summary>
    private void OnEnable()
    {
        GetComponent<PolygonCollider2D>().enabled = true;
    }
}
