using UnityEngine;

/// <summary>
/// Offsets this background by camera travel times paralaxSpeed and follows camera height times
/// hightBg.
/// </summary>
public class BackgroundController : MonoBehaviour
{
    private Transform cameraTranform;
    private float lastCameraX;
    public float paralaxSpeed;
    public float hightBg;
    // Use this for initialization
    void Start()
    {
        cameraTranform = Camera.main.transform;
        lastCameraX = cameraTranform.position.x;
    }
    void FixedUpdate()
    {
        // lastCameraX is set only in Start, so deltaX is total travel: 10 units with speed 0.5
        // puts x at 5.
        float deltaX = cameraTranform.position.x - lastCameraX;
		this.transform.position = new Vector3((Vector3.right * deltaX * paralaxSpeed).x, cameraTranform.position.y * hightBg, this.transform.position.z);
    }
}
