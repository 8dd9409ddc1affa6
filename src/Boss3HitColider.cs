using UnityEngine;

/// <summary>
/// Hit box of one part of Boss 3: Part 0 is the body (BoxHitBody), 1 to 3 the turrets (BoxHitVoi1
/// to BoxHitVoi3). Every hit lowers the boss's health; while the part charges its laser the same
/// hit also drains the head health of that part's skill copy, which stuns the part at zero.
/// </summary>
public class Boss3HitColider : MonoBehaviour, IBoss
{
    public Boss3Controller currenttBoss;
    public int Part;
    float timeCurrentLaserAttack;
    float timeCurrentLaserAttackH;

    /// <summary>
    /// timeStart is the attacker's current time and dameOSeconds the damage per second. As in the
    /// other boss hit boxes, the first call of a beam (or one after a gap over 0.1 s) only starts
    /// the clock. Zero or negative damage turns the collider off.
    /// </summary>
    public void TimeTakeDameToBoss(float timeStart, float dameOSeconds)
    {
        if (dameOSeconds > 0)
        {
            Boss3Controller b = currenttBoss;
            if (b.curentBoss.HealthPoint >= 0)
            {
                switch (Part)
                {
                    case 0:
                        if (b.isLaserAction)
                        {
                            b.currentLaser.HealHead -= HeadDame(ref b.isHitHead, timeStart, dameOSeconds);
                            b.HeathFillAminForLaserBody(true, Time.time, b.currentLaser);
                        }
                        break;
                    case 1:
                        if (b.isLaserVoi1Action)
                        {
                            b.currentLaserVoi1.HealHead -= HeadDame(ref b.isHitHeadVoi1, timeStart, dameOSeconds);
                            b.HeathFillAminForLaserVoi1(true, Time.time, b.currentLaserVoi1);
                        }
                        break;
                    case 2:
                        if (b.isLaserVoi2Action)
                        {
                            b.currentLaserVoi2.HealHead -= HeadDame(ref b.isHitHeadVoi2, timeStart, dameOSeconds);
                            b.HeathFillAminForLaserVoi2(true, Time.time, b.currentLaserVoi2);
                        }
                        break;
                    case 3:
                        if (b.isLaserVoi3Action)
                        {
                            b.currentLaserVoi3.HealHead -= HeadDame(ref b.isHitHeadVoi3, timeStart, dameOSeconds);
                            b.HeathFillAminForLaserVoi3(true, Time.time, b.currentLaserVoi3);
                        }
                        break;
                }
                // Boss health keeps its own clock, apart from the head's.
                if (b.isHit && Mathf.Abs(timeCurrentLaserAttack - timeStart) <= 0.1f)
                {
                    b.curentBoss.HealthPoint -= (timeStart - timeCurrentLaserAttack) * dameOSeconds;
                }
                b.isHit = true;
                timeCurrentLaserAttack = timeStart;
            }
            b.timeLasteHitDame = Time.time;
            UIPlayController.instance.ShowValueHeathBossChange();
        }
        else
        {
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    /// <summary>
    /// Head damage of this call: elapsed time since the last call times the rate, or 0 when the
    /// call starts the head's clock.
    /// </summary>
    float HeadDame(ref bool isHitHead, float timeStart, float dameOSeconds)
    {
        float dame = 0;
        if (isHitHead && Mathf.Abs(timeCurrentLaserAttackH - timeStart) <= 0.1f)
        {
            dame = (timeStart - timeCurrentLaserAttackH) * dameOSeconds;
        }
        isHitHead = true;
        timeCurrentLaserAttackH = timeStart;
        return dame;
    }
}
