/*
 * Snaps a horizontal ScrollRect so that one child is centered after each drag, with no buttons or
 * labels. A ScrollRectDrag on the scroll view, added if missing, reports when a drag starts and
 * ends. On start, any running tweens are removed; on end, the fling distance is projected and
 * setMidChild tweens the content to the chosen child.
 */
using UnityEngine.UI;
using UnityEngine;

public class ScrollRectButtonController : MonoBehaviour {
    public ScrollRect scrollRect;
    private ScrollRectDrag dragListener;
	
    public int clampIndex;
    public float slowDownSpeed = 13000;
    public float dragStandardSpeed = 2500;
    public float dragMaximumTime = 0.8f;
    void Start() {
        dragListener = scrollRect.GetComponent<ScrollRectDrag>();
        if(dragListener == null) {
            dragListener = scrollRect.gameObject.AddComponent<ScrollRectDrag>();
        }
        dragListener.onBeginDrag.AddListener(onBeginDrag);
        dragListener.onEndDrag.AddListener(onEndDrag);
    }
    public RectTransform getMidChild() {
        return getChild(0);
    }
    /// <summary>
    /// Picks the child nearest the viewport center once deviation is added to its x offset. The
    /// first child wins ties, and a null result means there are no children.
    /// </summary>
    public RectTransform getChild(float deviation) {
        var scrollRectPos = getCenterPosition();
        var miniumDistance = 0f;
        RectTransform midChild = null;
        for(int i = 0; i < scrollRect.content.childCount; i++) {
            var child = scrollRect.content.GetChild(i).GetComponent<RectTransform>();
            var childPos = getMidPosition(child);
			var distance = (scrollRectPos - childPos).x + deviation;

            if(i == 0 || Mathf.Abs(distance) < miniumDistance) {
                miniumDistance = Mathf.Abs(distance);
                midChild = child;
            }
        }
        return midChild;
    }
    int childID(RectTransform child) {
        for(int i = 0; i < scrollRect.content.childCount; i++) {
            if(scrollRect.content.GetChild(i) == child.transform) {
                return i;
            }
        }
        return -1;
    }
    public void setMidChild(int _id, float duration) {
        // clampIndex keeps the target that many children from either end: with 6 children and
        // clampIndex 1, id 0 becomes 1 and id 5 becomes 4.
        int id = Mathf.Min( Mathf.Max(0, _id), scrollRect.content.childCount );
        if(id < clampIndex)
        {
            id = clampIndex;
        }
        else if(scrollRect.content.childCount - 1 - id < clampIndex)
        {
            id = scrollRect.content.childCount - clampIndex - 1;
        }
        
        scrollRect.StopMovement();
        stopiTween();
        var child = scrollRect.content.GetChild(id).GetComponent<RectTransform>();
        var scrollRectPos = getCenterPosition();
        var childPos = getMidPosition(child);
        var movement = scrollRectPos - childPos;
        iTween.MoveBy(scrollRect.content.gameObject, iTween.Hash(
            "x", movement.x,
            "easeType", "easeOutExpo",
            "time", duration));
    }
	
    public Vector2 getCenterPosition() {
        return scrollRect.transform.TransformPoint(scrollRect.transform.GetComponent<RectTransform>().rect.center);
    }
    Vector2 getMidPosition(RectTransform transform) {
        return transform.TransformPoint(new Vector2(transform.rect.min.x + (transform.rect.max.x - transform.rect.min.x)/2, transform.rect.min.y + (transform.rect.max.y - transform.rect.min.y)/2));
    }
    void onBeginDrag() {
        stopiTween();

    }
    void onEndDrag() {
        float speed = scrollRect.velocity.x;
        // A flick at speed -3125 gives t ≈ 0.000385 and distance ≈ -1.2, so getChild picks the
        // child nearest the center shifted that way. Speed 0 keeps the nearest child.
        float t = Mathf.Abs(Mathf.Pow(Mathf.Abs(speed), 0.2f)/slowDownSpeed);
        var distance = speed * t + slowDownSpeed * t * t / 2; //s = vt + 1/2a(t^2)
        scrollRect.StopMovement();
        stopiTween();
        int id = childID(getChild(-distance));
        setMidChild(id, dragMaximumTime);
    }
    
    
    void stopiTween()
    {
        // Destroying every iTween on the content means a new drag or snap is not moved by an
        // earlier tween.
        var ts = scrollRect.content.GetComponents<iTween>();
        foreach(var item in ts)
        {
            Destroy(item);
        }
    }
}
