/*
 * Once another script sets issStart, drops an object, flies it to a world target with iTween and
 * then destroys it. Update turns issStart into a one-time start. FlyAfterDrop switches from the
 * drop phase to the flight after 0.25 s, and DestroyGO removes the object 0.1 s after it reaches
 * taget.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropSpin : MonoBehaviour
{
    public Vector3 taget;
    bool run, isdrop;
    bool iSRun;
    public bool issStart ;
    void Start()
    {
    }
    void Update()
    {
        if (issStart)
        {
       
            StartCoroutine(FlyAfterDrop());
            iSRun = true;
            isdrop = true;
            issStart = false;
        }
        if (iSRun)
        {
            if (isdrop)
            {
                // isdrop holds from the start until FlyAfterDrop ends the 0.25 s drop.
                iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.position.x, transform.position.y - 200, transform.position.z), "easetype", iTween.EaseType.easeInOutSine, "time", 0.25f));
            }

            if (run)
            {
                // Re-issued every frame until Vector3 equality, which allows a tiny tolerance,
                // sees taget reached.
                iTween.MoveTo(gameObject, iTween.Hash("position", taget, "easetype", iTween.EaseType.easeInOutSine, "time", 0.75f));
                if (transform.position == taget)
                {
                    run = false;
                    StartCoroutine(DestroyGO());
                }
            }
        }


    }
    IEnumerator FlyAfterDrop()
    {
        yield return new WaitForSeconds(0.25f);
        run = true;
        isdrop = false;
    }
    IEnumerator DestroyGO()
    {
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject);
    }
}
