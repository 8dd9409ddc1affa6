/*
 * Each frame after updates, stretches this sprite to fill the main orthographic camera's view
 * exactly and recentres it on the camera, keeping its own depth.
 */
using UnityEngine;

public class ScaleBg : MonoBehaviour
{
 
    private void LateUpdate()
    {
   
  
    var spriteRenderer = GetComponent<SpriteRenderer>();
    if(spriteRenderer == null){return;};
    transform.localScale = new Vector3(1, 1, 1);
    float width = spriteRenderer.sprite.bounds.size.x;
    float height = spriteRenderer.sprite.bounds.size.y;
   float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
    // Width follows the screen's aspect ratio: orthographic size 5 gives height 10, and a
    // 1920x1080 screen gives width 10 / 1080 * 1920 ≈ 17.78.
    float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
    
    transform.localScale = new Vector3(
        worldScreenWidth / width,
        worldScreenHeight / height,
        1);
     transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, transform.position.z);
    }
}
