/*
 * Drives a straight laser beam. Each frame it scrolls the beam's texture and box-casts up to 25
 * units along the object's right direction against mask. It then sets the line's end point,
 * texture tiling and hit particle to the hit, or to the full 25-unit length when nothing is hit.
 */
using UnityEngine;

public class LaserBasic : MonoBehaviour
{
    public LineRenderer laserLineRender;
    public float laserTexOffsetSpeed;


    private float laserTextureOffset;
    private float laserTextureXScale;
    private float startLaserTextureXScale;

    public int numberPointSegments = 25;

    public LayerMask mask;
    public string sortLayer;
    public int sortOrder;

    public GameObject PaticalHit;

    public Rect BoxHit;
    // Start is called before the first frame update
    void Start()
    {
        laserLineRender.sortingLayerName = sortLayer;
        laserLineRender.sortingOrder = sortOrder;
        startLaserTextureXScale = laserLineRender.material.mainTextureScale.x;
    }

    // Update is called once per frame
    void Update()
    {
        //Raycast.
        laserLineRender.material.mainTextureOffset = new Vector2(laserTextureOffset, 0);
        // Decreases by deltaTime × speed × 2 per frame, twice the rate LaserController uses, so
        // the texture slides along the beam.
        laserTextureOffset -= Time.deltaTime * laserTexOffsetSpeed * 2;
        RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.right,25f, mask);
        // The box is centred at the object's position plus BoxHit.center and turned by the
        // object's z rotation, so it finds hits across the beam's width, not just on its centre
        // line.
        hit = Physics2D.BoxCast((Vector2)transform.position + BoxHit.center, BoxHit.size, transform.eulerAngles.z,transform.right,25f, mask);
        if (hit.collider != null)
        {
            laserLineRender.SetPosition(1, Quaternion.Euler(PlayerController.instance.Laser.transform.rotation.eulerAngles) * new Vector3(hit.distance, 0f, 0f));
            float distanceHit = Vector2.Distance(hit.point, laserLineRender.transform.position);
            laserLineRender.SetPosition(1, new Vector2(distanceHit, 0));

            // Tiling grows with length so the texture keeps its size: a start scale of 0.5 and a
            // hit at 8 units give 4 repeats.
            laserTextureXScale = startLaserTextureXScale * distanceHit;
            laserLineRender.material.mainTextureScale = new Vector2(laserTextureXScale, 1f);

            PaticalHit.transform.position = hit.point;
        }
        else
        {
            laserLineRender.SetPosition(1, Quaternion.Euler(PlayerController.instance.Laser.transform.rotation.eulerAngles) * new Vector3(25, 0f, 0f));
            laserLineRender.SetPosition(1, new Vector2(25, 0));
            // With no hit, the particle sits at the beam's far end, 25 units along the rotation of
            // PlayerController's Laser object.
            PaticalHit.transform.position = transform.position + (Quaternion.Euler(PlayerController.instance.Laser.transform.rotation.eulerAngles) * new Vector3(25, 0f, 0f));
            laserTextureXScale = startLaserTextureXScale * 25;
            laserLineRender.material.mainTextureScale = new Vector2(laserTextureXScale, 1f);
        }
    }
}
