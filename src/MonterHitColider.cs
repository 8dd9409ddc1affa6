/*
 * Turns a damage-per-second beam into health loss on the monster held in currenttMC and controls
 * its PolygonCollider2D. The collider starts disabled in OnEnable and switches on when the monster
 * sets isEnible, a one-shot flag that is cleared once read. Fast monsters turn it off while
 * jumping and back on after landing.
 */
using UnityEngine;

public class MonterHitColider : MonoBehaviour, IMonter {

	public MonterController currenttMC;
	private float timeLeftToLive;
	private float timeCurrentLaserAttack;

	void Update(){
		if (currenttMC.isEnible) {
			transform.GetComponent<PolygonCollider2D> ().enabled = true;
			currenttMC.isEnible = false;
		}           
		if (currenttMC.Typemonster == TypeMonster.Fast) {
			if (currenttMC.IsBeginJump) {
				transform.GetComponent<PolygonCollider2D> ().enabled = false;
				currenttMC.IsBeginJump = false;
			}
			if (currenttMC.IsEndJump) {
				transform.GetComponent<PolygonCollider2D> ().enabled = true;
				currenttMC.IsEndJump = false;
			}
		}
	}

	public void TimeTakeDameToMonter(float timeStart,float dameOSeconds)
	{
		if (dameOSeconds > 0) {
			if (currenttMC.currentM.HealthPoint > 0) {

				if (!currenttMC.isHit) {				
					currenttMC.isHit = true;
					// The first hit only estimates time to die and records the start time, without
					// taking any health. For example, health 50 at 20 per second gives 2.5.
					currenttMC.timeToDie = currenttMC.currentM.HealthPoint / dameOSeconds;
					timeLeftToLive = currenttMC.timeToDie;
					timeCurrentLaserAttack = timeStart;
					currenttMC.tagetTutorial.SetActive (false);
					currenttMC.Textaget.SetActive (false);
				}         
				else {
					// If calls are more than 0.1 apart, this counts as a new beam and the estimate
					// restarts. Otherwise the elapsed time times the rate is subtracted, so a call
					// 0.05 later at 20 per second takes 1 from 50.
					if (Mathf.Abs (timeCurrentLaserAttack - timeStart) > 0.1) {
						currenttMC.timeToDie = currenttMC.currentM.HealthPoint / dameOSeconds;
						timeLeftToLive = currenttMC.timeToDie;
						timeCurrentLaserAttack = timeStart;
					}
                
					else {
						timeLeftToLive -= (timeStart - timeCurrentLaserAttack);
						currenttMC.currentM.HealthPoint -= (timeStart - timeCurrentLaserAttack) * dameOSeconds;
						currenttMC.HeathFillAmin (true, Time.time);	                    
						timeCurrentLaserAttack = timeStart;

						currenttMC.timeToDie = timeLeftToLive;
					}
				}           
				currenttMC.timeLasteHitDame = Time.time;
			} else {
				transform.GetComponent<PolygonCollider2D> ().enabled = false;
			}
		}
	}

	void OnEnable()
	{
		transform.GetComponent<PolygonCollider2D> ().enabled = false;
	}
}
