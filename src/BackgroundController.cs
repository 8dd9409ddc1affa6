using UnityEngine;

/// <summary>
/// Offsets this background by camera travel times paralaxSpeed and follows camera height times
/// hightBg.
/// </summary>
public class BackgroundController : MonoBehaviour
{
    private Transform cameraTranform;
    private float startCameraX;
    public float paralaxSpeed;
    public float hightBg;
    // Use this for initialization
    void Start()
    {
        cameraTranform = Camera.main.transform;
        startCameraX = cameraTranform.position.x;
    }
    void FixedUpdate()
    {
        // startCameraX is set only in Start, so deltaX is total travel: 10 units with speed 0.5
        // puts x at 5.
        float deltaX = cameraTranform.position.x - startCameraX;
		this.transform.position = new Vector3((Vector3.right * deltaX * paralaxSpeed).x, cameraTranform.position.y * hightBg, this.transform.position.z);
    }
}
