/*
 * Each physics step clamps the followed point to a rectangle, moves toward it at a rate set by the
 * gap, derives z from height and adds a shake offset while its timer lasts. Other code fills the
 * boss list and calls the static boss and shake helpers, which share static fields with
 * FixedUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Follows Target, offset by TargetBoss, within a box, moves z back with height, and adds a timed
/// random shake.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static CameraFollow instance;
    public GameObject bgmap1;
	public float interpVelocity;
	public float minDistance;
	public float followDistance;
	public static GameObject Target;
    public static GameObject TargetBoss;
    public static List<Vector3> LstPositionBoss;
    public static GameObject Player;
	public Vector3 offset;
	Vector3 targetPos;
	
    public float MaxBotPos = -0.8f;
    public float MaxTopPos = 5f;
    /// <summary>
    /// Despite the names, MaxLeftPos is the upper x bound and MaxRightPos the lower one: x above 3
    /// is clamped to 3, and x below -3 is clamped to -3.
    /// </summary>
    public float MaxLeftPos = 3f;
    public float MaxRightPos = -3f;
    public static float shakeTimer;
    public static float shakeAmount;
    public static float ZoomSize;
    public static float TimeSlepZoom;
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
		targetPos = transform.position;
        TimeSlepZoom = 20;
        ZoomSize = -12.35f;
        LstPositionBoss = new List<Vector3>();
        // Map IDs 0 to 9 give page 0, the only page that shows bgmap1; ID 14 gives page 1 and
        // hides it.
        int page = StStorageLocal.GetValueIDMap() / 10;
        if (page == 0)
            bgmap1.gameObject.SetActive(true);
        else
            bgmap1.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        // The double negation uses UnityEngine.Object's bool conversion, so a destroyed Target
        // also counts as absent. TargetBoss must be set whenever Target is.
        if(!!Target)
        {
			Vector3 posNoZ = transform.position;
            // The point followed is Target offset by TargetBoss; Target itself stays where it is.
            Vector3 tgPos = Target.transform.position + TargetBoss.transform.position;
            Vector3 velocity = new Vector3();
            posNoZ.z = tgPos.z;
            if (tgPos.y < MaxBotPos)
            {
                if (tgPos.x > MaxLeftPos)
                {
                    velocity = new Vector3(MaxLeftPos, MaxBotPos, tgPos.z) - posNoZ;
                }
                else if (tgPos.x < MaxRightPos)
                {
                    velocity = new Vector3(MaxRightPos, MaxBotPos, tgPos.z) - posNoZ;
                }
                else
                    velocity = new Vector3(tgPos.x, MaxBotPos, tgPos.z) - posNoZ;
            }
            else if (tgPos.y > MaxTopPos)
            {
                velocity = new Vector3(tgPos.x, MaxTopPos, tgPos.z) - posNoZ;
                if (tgPos.x > MaxLeftPos)
                {
                    velocity = new Vector3(MaxLeftPos, MaxTopPos, tgPos.z) - posNoZ;
                }
                else if (tgPos.x < MaxRightPos)
                {
                    velocity = new Vector3(MaxRightPos, MaxTopPos, tgPos.z) - posNoZ;
                }
                else velocity = new Vector3(tgPos.x, MaxTopPos, tgPos.z) - posNoZ;

            }
            else if (tgPos.x > MaxLeftPos)
            {
                velocity = new Vector3(MaxLeftPos, tgPos.y, tgPos.z) - posNoZ;
            }
            else if (tgPos.x < MaxRightPos)
            {
                velocity = new Vector3(MaxRightPos, tgPos.y, tgPos.z) - posNoZ;
            }
            else
                velocity = tgPos - posNoZ;
            // The step works out to velocity * 10 * deltaTime, since normalized times magnitude
            // gives velocity back: a 2-unit gap with deltaTime 0.02 moves 0.4 units. A zero gap
            // normalizes to zero, so the camera does not move.
            interpVelocity = velocity.magnitude * 10f;
			targetPos = transform.position + (velocity.normalized * interpVelocity * Time.deltaTime);
			// Z pulls back with height: y = 4 gives -12.35 - 2 = -14.35. The Slerp then covers
			// TimeSlepZoom * deltaTime of the way, which is 0.4 at a deltaTime of 0.02.
			Vector3 runPos = new Vector3(targetPos.x, targetPos.y, ZoomSize - 0.5f * Mathf.Abs(targetPos.y));
            transform.position = Vector3.Slerp(transform.position, runPos, TimeSlepZoom * Time.deltaTime);
            
        }
        // Shake applies while the timer is zero or positive, so its starting value of 0 runs one
        // step with whatever shakeAmount holds.
        if (shakeTimer >= 0)
        {
            Vector2 ShakePos = Random.insideUnitCircle * shakeAmount;
            transform.position = new Vector3(transform.position.x + ShakePos.x, transform.position.y + ShakePos.y, transform.position.z);
            shakeTimer -= Time.deltaTime;
        }
        
    }
    public static void SetPotisionTagetBoss()
    {
        Vector3 sum;
        sum = new Vector3();
        // Averages the reported boss positions: (0,0,0) and (4,2,0) give (2,1,0). An empty list
        // leaves TargetBoss where it is.
        if (LstPositionBoss.Count>0)
        {
            for(int i=0;i<LstPositionBoss.Count;i++)
            {
                sum += LstPositionBoss[i];
            }
            TargetBoss.transform.position = sum/LstPositionBoss.Count;
            
        }
        
    }
    public static void SetPotisionTagetBossZero()
    {
        if (LstPositionBoss.Count > 0)
        {
            TargetBoss.transform.position =Vector3.zero;
        }
    }
    public static void SakeCamera(float sakePow,float sakeDur)
    {
        shakeAmount = sakePow;
        shakeTimer = sakeDur;
    }
}
