/*
 * Scrolls three background objects along x in a loop. Each object gets one linear iTween value
 * tween, which drives its x through one of the MoveBg callbacks. When a tween completes, all
 * tweens are removed and restarted, with the object that has passed x 190 moved to the back slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class BgClound : MonoBehaviour
{
    public List<GameObject> bg;
    public float Time;
    public float Location;
    // Use this for initialization
    void Start()
    {
        moveLock(-Location, 0, "MoveBg0", Time);
        moveLock(0, Location, "MoveBg1", Time);
        moveLock(Location, 2 * Location, "MoveBg2", Time);
    }

    void moveLock(float from, float to, string nameFunction, float time)
    {
        iTween.ValueTo(this.gameObject, iTween.Hash
            ("from", from, "to", to, "time", time, "easetype", iTween.EaseType.linear, "onupdate", nameFunction, "onupdatetarget", this.gameObject, "oncomplete", "Complete"));
    }
    void MoveBg0(float Value)
    {
        bg[0].transform.position = new Vector3(Value, bg[0].transform.position.y, bg[0].transform.position.z);
    }
    void MoveBg1(float Value)
    {
        bg[1].transform.position = new Vector3(Value, bg[1].transform.position.y, bg[1].transform.position.z);
    }
    void MoveBg2(float Value)
    {
        bg[2].transform.position = new Vector3(Value, bg[2].transform.position.y, bg[2].transform.position.z);
    }
    void Complete()
    {
        while (this.transform.GetComponent<iTween>() != null)
        {
            DestroyImmediate(this.transform.GetComponent<iTween>());
        }
        // Worked case with Location 100: bg0 runs -100 to 0, bg1 runs 0 to 100 and bg2 runs 100 to
        // 200. At the end only bg2 is past 190, so it restarts at -100 and bg0 and bg1 each shift
        // up one slot. If none is past 190, nothing restarts.
        if (bg[0].transform.position.x > 190)
        {
            moveLock(-Location, 0, "MoveBg0", Time);
            moveLock(0, Location, "MoveBg1", Time);
            moveLock(Location, 2 * Location, "MoveBg2", Time);
        }
        else if (bg[1].transform.position.x > 190)
        {
            moveLock(-Location, 0, "MoveBg1", Time);
            moveLock(0, Location, "MoveBg2", Time);
            moveLock(Location, 2 * Location, "MoveBg0", Time);
        }
        else if (bg[2].transform.position.x > 190)
        {
            moveLock(-Location, 0, "MoveBg2", Time);
            moveLock(0, Location, "MoveBg0", Time);
            moveLock(Location, 2 * Location, "MoveBg1", Time);
        }
    }
}
