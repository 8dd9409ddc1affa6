/*
 * Draws a boss laser each frame as a LineRenderer that ends at the first collider in mask within
 * 25 units along transform.right. It also scrolls the beam's texture and moves the hit particles
 * to the beam's end. Start fixes the sorting and stores the texture's base x scale, which Update
 * scales from.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaserBossController : MonoBehaviour
{
    public LineRenderer laserLineRender;
    public float laserTexOffsetSpeed;
    public LayerMask mask;
    public string sortLayer;
    public int sortOrder;
    public int numberPointSegments = 25;
    public GameObject PaticalHit;
    public List<GameObject> ListPaticalBlock;
    private float laserTextureOffset;
    private float laserTextureXScale;
    private float startLaserTextureXScale;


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
        laserLineRender.material.mainTextureOffset = new Vector2(laserTextureOffset, 0);
        // The offset falls by laserTexOffsetSpeed per second, which scrolls the texture.
        laserTextureOffset -= Time.deltaTime * laserTexOffsetSpeed;

        RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.right, 25, mask);
        if (hit.collider != null)
        {
            // Length is measured from the LineRenderer's transform, while the ray starts at this
            // object's transform.
            float dist = Vector2.Distance(hit.point, laserLineRender.transform.position);
            laserLineRender.SetPosition(1, new Vector2(dist, 0));
            // Scaling the tiling with length keeps the texture density constant: a base scale of
            // 0.5 over 10 units gives 5.
            laserTextureXScale = startLaserTextureXScale * dist;
            laserLineRender.material.mainTextureScale = new Vector2(laserTextureXScale, 1);
            PaticalHit.transform.position = hit.point;
            for(int i = 0;i<ListPaticalBlock.Count;i++)
            {
                ListPaticalBlock[i].transform.position = hit.point;
            }    
        }
        else
        {
            laserLineRender.SetPosition(1, new Vector2(25, 0));
            // With nothing hit, the hit effects are placed at the beam's end, 25 units along it.
            PaticalHit.transform.position = transform.position + transform.right * 25;
            for (int i = 0; i < ListPaticalBlock.Count; i++)
            {
                ListPaticalBlock[i].transform.position = transform.position + transform.right * 25;
            }
            laserTextureXScale = startLaserTextureXScale * 25;
            laserLineRender.material.mainTextureScale = new Vector2(laserTextureXScale, 1);
        }
    }

}
