/*
 * Steps this object's ParticleSystem by real elapsed time each frame, so it keeps playing when
 * Time.timeScale is zero or reduced.
 */
using UnityEngine;

public class TimeScalePatical : MonoBehaviour
{
    private ParticleSystem particle;
    double lastTime;

    void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

    void Start()
    {
        lastTime = Time.realtimeSinceStartup;
    }


    void Update()
    {
        float currentDeltaTime = Time.realtimeSinceStartup - (float)lastTime;
        // Children are simulated too, and restart false continues the effect from its current
        // state rather than replaying it.
        particle.Simulate(currentDeltaTime, true, false);
        lastTime = Time.realtimeSinceStartup;
    }
}
