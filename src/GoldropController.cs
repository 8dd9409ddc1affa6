/*
 * Animates a dropped gold object. It rests 0.25 s, falls for 0.25 s, then flies to the gold panel.
 * Half a second after arriving it adds points through UIPlayController and destroys itself.
 * FlyAfterDrop sets the phase flags that Update reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoldropController : MonoBehaviour
{
    public bool isCombo;
    TrailRenderer trail;
    Vector3 goldPanelPos;
    bool run, isdrop;
    void Start()
    {
        trail = transform.GetComponent<TrailRenderer>();
        trail.sortingLayerName = "Enemy";
        trail.sortingOrder = 2;
        StartCoroutine(FlyAfterDrop());
        UIPlayController.instance.currentShowCombo = 0;

    }
    void Update()
    {
        if (isdrop)
        {
            // The target always sits 0.5 below the current position, so the fall runs at the full
            // 10 units per second, about 2.5 units in total.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z), 10 * Time.deltaTime);
        }

        if (run)
        {
            // Read every frame so the flight follows the panel if it moves.
            goldPanelPos = UIPlayController.instance.PanelGold.transform.position;
            transform.position = Vector3.MoveTowards(transform.position, goldPanelPos, 25 * Time.deltaTime);
            if (transform.position == goldPanelPos)
            {
                // Clearing run ensures DestroyGO starts once.
                run = false;
                StartCoroutine(DestroyGO());
            }
        }

    }
    IEnumerator FlyAfterDrop()
    {
        yield return new WaitForSeconds(0.25f);
        isdrop = true;
        yield return new WaitForSeconds(0.25f);
        run = true;
        isdrop = false;
    }
    IEnumerator DestroyGO()
    {
        transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        if (isCombo)
        {
            // Adds 194 for a combo drop, 97 otherwise.
            UIPlayController.instance.ChangeValuePoint(184 + 10);
        }
        else
        {
            UIPlayController.instance.ChangeValuePoint(88 + 9);
        }
        Destroy(gameObject);
    }
}
