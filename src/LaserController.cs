/*
 * Runs the player's laser and an optional wavy arc beside it. Each frame it scrolls the beam
 * texture and box-casts up to 25 units along the object's right direction. It then fits the beam,
 * arc, texture tiling and hit effects to the hit point, or stretches them to 25 units on a miss.
 * On a hit it starts HitTrigger. HitTrigger damages each monster, boss or creep component on the
 * hit object, choosing ultimate or normal laser damage by PlayerController.isRunUlty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserController : MonoBehaviour
{

    [Header("ArcLaser")]
    public LineRenderer ArcLaser;
    /// <summary>
    /// Limits for each arc point's y offset; the sine values, which lie in -1 to 1, are clamped to
    /// these.
    /// </summary>
    public float laserArcMaxYDown;
    public float laserArcMaxYUp;
    /// <summary>
    /// Number of arc points. Update overwrites it each frame: the hit distance on a hit, the start
    /// value on a miss.
    /// </summary>
    public int laserArcSegments = 20;

    [Header("Laser Core")]
    public LineRenderer laserLineRender;
    public float laserTexOffsetSpeed;
    public Rect BoxHit;
    [Header("Infomation")]
    public LayerMask mask;
    public string sortLayer;
    public int sortOrder;

    public GameObject PaticalHit;
    public List<GameObject> ListPaticalBlock;

    private float laserTextureOffset;
    private float laserTextureXScale;
    private float startLaserTextureXScale;

    /// <summary>
    /// laserArcSegments as set in the Inspector, kept in Start so a miss can restore it.
    /// </summary>
    private int startLaserSegmentLength;

    /// <summary>
    /// Initial point count given to ArcLaser in Start; the first Update replaces it.
    /// </summary>
    public int numberPointSegments = 25;


    // Start is called before the first frame update
    void Start()
    {
        laserLineRender.sortingLayerName = sortLayer;
        laserLineRender.sortingOrder = sortOrder;
        startLaserSegmentLength = laserArcSegments;
        startLaserTextureXScale = laserLineRender.material.mainTextureScale.x;
        if (ArcLaser != null)
        {
            ArcLaser.positionCount = numberPointSegments;
            ArcLaser.sortingLayerName = sortLayer;
            ArcLaser.sortingOrder = sortOrder;
        }
            

    }
    // Update is called once per frame
    void Update()
    {
        //Raycast.
        laserLineRender.material.mainTextureOffset = new Vector2(laserTextureOffset, 0);
        laserTextureOffset -= Time.deltaTime * laserTexOffsetSpeed;
        // The box's centre starts half its height below the object, then BoxHit.center is added.
        // With a zero center and no rotation, the box's top edge is level with the laser.
        RaycastHit2D hit = Physics2D.BoxCast(new Vector2(transform.position.x, (transform.position.y - BoxHit.size.y / 2)) + BoxHit.center, BoxHit.size, transform.eulerAngles.z, transform.right, 25f, mask);
        if (hit.collider != null)
        {
            float distanceHit = Vector2.Distance(hit.point, laserLineRender.transform.position);
            laserLineRender.SetPosition(1, new Vector2(distanceHit, 0));

            if (ArcLaser != null)
            {
                // Point count is the hit distance cut to whole units: a hit at 7.8 gives 7 points,
                // the last one pinned to the hit end.
                int tempcount = Mathf.Abs((int)distanceHit);
                ArcLaser.positionCount = tempcount;
                laserArcSegments = tempcount;
                SetLaserArcVertices(distanceHit, true);
            }
               
            laserTextureXScale = startLaserTextureXScale * distanceHit;
            laserLineRender.material.mainTextureScale = new Vector2(laserTextureXScale, 1f);
            PaticalHit.transform.position = hit.point;
            for (int i = 0; i < ListPaticalBlock.Count; i++)
            {
                ListPaticalBlock[i].transform.position = hit.point;
            }
            // Started again on every frame with a hit. The damage calls run at once, before
            // HitTrigger's single yield.
            StartCoroutine(HitTrigger(hit));
        }
        else
        {

            laserLineRender.SetPosition(1, new Vector2(25, 0));
            if (ArcLaser != null)
            {
                // A miss returns the arc to its start point count and draws it with no cut-off.
                ArcLaser.positionCount = startLaserSegmentLength;
                laserArcSegments = startLaserSegmentLength;
                SetLaserArcVertices(0, false);
            }
            // The hit effects go to the beam's end, 25 units from the laser.
            PaticalHit.transform.position = transform.position + (Quaternion.Euler(PlayerController.instance.Laser.transform.rotation.eulerAngles) * new Vector3(25, 0f, 0f));
            for (int i = 0; i < ListPaticalBlock.Count; i++)
            {
                ListPaticalBlock[i].transform.position = transform.position + (Quaternion.Euler(PlayerController.instance.Laser.transform.rotation.eulerAngles) * new Vector3(25, 0f, 0f));
            }
            laserTextureXScale = startLaserTextureXScale * 25;
            laserLineRender.material.mainTextureScale = new Vector2(laserTextureXScale, 1f);
        }
    }
    /// <summary>
    /// An object that has more than one of the three interfaces takes damage once for each of them.
    /// </summary>
    IEnumerator HitTrigger(RaycastHit2D hit)
    {
        IMonter hpE = hit.transform.GetComponent<IMonter>();
        if (hpE != null)
        {
            if (PlayerController.instance.isRunUlty)
            {
                PlayerController.instance.DameUltimateExpands(hit, hpE);
            }
            else
            {
                PlayerController.instance.DameLaser(hit, hpE);
            }
        }
        IBoss hpB = hit.transform.GetComponent<IBoss>();
        if (hpB != null)
        {
            if (PlayerController.instance.isRunUlty)
            {
                PlayerController.instance.DameUltimateExpandsForBoss(hit, hpB);
            }
            else
            {
                PlayerController.instance.DameLaserForBoss(hit, hpB);
            }
        }
        ICreep hpC = hit.transform.GetComponent<ICreep>();
        if (hpC != null)
        {
            if (PlayerController.instance.isRunUlty)
            {
                PlayerController.instance.DameUltimateExpands(hit, hpC);
            }
            else
            {
                PlayerController.instance.DameLaser(hit, hpC);
            }
        }

        yield return null;
    }
    /// <summary>
    /// Sets points 1 to laserArcSegments - 1; this method never sets point 0. Each point steps 1.2
    /// units along x. Its y is the sine of its index plus time scaled by a fresh random factor, so
    /// the arc flickers each frame. Example: a hit at 7.8 with 7 points puts points 1 to 5 at x =
    /// 1.2, 2.4, 3.6, 4.8 and 6.0, and point 6 at (7.8, 0).
    /// </summary>
    private void SetLaserArcVertices(float distancePoint, bool useHitPoint)
    {
        for (int i = 1; i < laserArcSegments; i++)
        {
            float y = Mathf.Sin(i + Time.time * Random.Range(0.5f, 1.3f));
            float clampedY = Mathf.Clamp(y, laserArcMaxYDown, laserArcMaxYUp);
            // With a hit, no point lies past the hit distance, so the arc does not overshoot it.
            Vector2 point = new Vector2(useHitPoint ? Mathf.Min(i * 1.2f, distancePoint) : i * 1.2f, clampedY);

            // On a hit, the last point is pinned to the beam's end on the centre line.
            if (useHitPoint && i == laserArcSegments - 1)
            {
                ArcLaser.SetPosition(i, new Vector2(distancePoint, 0));
            }
            else
            {
                ArcLaser.SetPosition(i, point);
            }
        }
    }
}
