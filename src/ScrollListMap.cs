/*
 * Snaps a horizontal ScrollRect of map pages so that one child sits at the viewport center, moved
 * by the next/back buttons or by dragging. Both drags and clicks end in setMidChild, which clamps
 * the index and tweens the content by the x gap between the chosen child's center and the viewport
 * center. Each physics step stores the centered child's index in IndexIDScroll, and that index
 * sets the button visibility and the translated page title.
 */
using UnityEngine.UI;
using UnityEngine;

public class ScrollListMap : MonoBehaviour {
    public static int IndexIDScroll = 0;
    public ScrollRect scrollRect;
    private ScrollRectDrag dragListener;
    public Button next;
    public Button back;

    public int clampIndex;
    public float slowDownSpeed = 13000;
    public float buttonMoveTime = 0.25f;
    public float dragStandardSpeed = 2500;
    public float dragMaximumTime = 0.8f;
    void Start() {
        dragListener = scrollRect.GetComponent<ScrollRectDrag>();
        if(dragListener == null) {
            dragListener = scrollRect.gameObject.AddComponent<ScrollRectDrag>();
        }
        dragListener.onBeginDrag.AddListener(onBeginDrag);
        dragListener.onEndDrag.AddListener(onEndDrag);
		next.onClick.AddListener(delegate { nextContent(1); });
		back.onClick.AddListener(delegate { nextContent(-1); });
    }
    void OnEnable() {
		int itemIndexSelected = 0;
		for(int i = 0; i < GameManager.gameInfo.ListMap.ListAllMap.Count; i++)
		{
			if(GameManager.gameInfo.ListMap.ListAllMap[i].IsDuringPlay)
			{
				// The first map in play chooses the opening page, at ten maps per page: map 23
				// opens page 2. With no map in play, page 0 opens.
				itemIndexSelected = i / 10;
				break;
			}
		}
		
		setMidChild(itemIndexSelected, buttonMoveTime);
		if(childID(getMidChild()) == 0)
		{
			back.gameObject.SetActive(false);
			next.gameObject.SetActive(true);
		}
		else if(childID(getMidChild()) == scrollRect.content.childCount - 1){
			next.gameObject.SetActive(false);
			back.gameObject.SetActive(true);
		}
		else
		{
			next.gameObject.SetActive(true);
			back.gameObject.SetActive(true);
		}
		
    }
	void FixedUpdate()
	{
		if(childID(getMidChild()) == 0)
		{
			back.gameObject.SetActive(false);
			next.gameObject.SetActive(true);
		}
		else if(childID(getMidChild()) == scrollRect.content.childCount - 1){
			next.gameObject.SetActive(false);
			back.gameObject.SetActive(true);
		}
		else {
			next.gameObject.SetActive(true);
			back.gameObject.SetActive(true);
		}
		IndexIDScroll = childID(getMidChild());
		// Indexes 4 and above show the PlanetEarth title, the same as page 0.
		switch (IndexIDScroll) {
		case 0:
			MainMenuController.instance.txtStatCollert.text = LanguageManager.Instance.getTranslation("PlanetEarth");
			break;
		case 1:
			MainMenuController.instance.txtStatCollert.text = LanguageManager.Instance.getTranslation("PlanetMars");
			break;
		case 2:
			MainMenuController.instance.txtStatCollert.text = LanguageManager.Instance.getTranslation("PlanetSaturn");
			break;
		case 3:
			MainMenuController.instance.txtStatCollert.text = LanguageManager.Instance.getTranslation("PlanetJupiter");
			break;
		default:
			MainMenuController.instance.txtStatCollert.text = LanguageManager.Instance.getTranslation("PlanetEarth");
			break;
		}
	}
    public RectTransform getMidChild() {
        return getChild(0);
    }
    /// <summary>
    /// Returns the child whose x offset from the viewport center, plus deviation, is nearest zero.
    /// Ties keep the lower index, and with no children it returns null.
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
    /// <summary>
    /// Returns -1 when the transform is not a direct child of the content.
    /// </summary>
    int childID(RectTransform child) {
        for(int i = 0; i < scrollRect.content.childCount; i++) {
            if(scrollRect.content.GetChild(i) == child.transform) {
                return i;
            }
        }
        return -1;
    }
    public void setMidChild(int _id, float duration) {
        // The first clamp allows values up to childCount; the clampIndex checks then keep the
        // index that many children from either end. With 4 children and clampIndex 0, id 4 gives 4
        // - 1 - 4 = -1 < 0, so id becomes 3.
        int id = Mathf.Min( Mathf.Max(0, _id), scrollRect.content.childCount );
        if(id < clampIndex)
        {
            id = clampIndex;
        }
        else if(scrollRect.content.childCount - 1 - id < clampIndex)
        {
            id = scrollRect.content.childCount - clampIndex - 1;
        }
        
        // Stopping the ScrollRect's inertia and removing old tweens first leaves the new MoveBy as
        // the only thing moving the content.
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
    
    public void nextContent(int plus)
    {
        int pos = childID(getMidChild()) + plus;
        setMidChild(pos, buttonMoveTime);
    }
	
    public Vector2 getCenterPosition() {
        return scrollRect.transform.TransformPoint(scrollRect.transform.GetComponent<RectTransform>().rect.center);
    }
    Vector2 getMidPosition(RectTransform transform) {
        return transform.TransformPoint(new Vector2(transform.rect.min.x + (transform.rect.max.x - transform.rect.min.x)/2, transform.rect.min.y + (transform.rect.max.y - transform.rect.min.y)/2));
    }
    /// <summary>
    /// stopiTween re-shows the arrow children and the star button, so they must be hidden after it
    /// runs, not before.
    /// </summary>
    void onBeginDrag() {
        stopiTween();
        next.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        back.gameObject.transform.GetChild(0).gameObject.SetActive(false);
		MainMenuController.instance.btnStarColect.SetActive(false);

    }
    void onEndDrag() {
        float speed = scrollRect.velocity.x;
        // Projects where the drag would coast to. Speed 3125 gives 3125^0.2 = 5, t = 5 / 13000 ≈
        // 0.000385 and distance ≈ 1.2. Speed 0 gives a distance of 0, so the nearest child wins.
        // getChild then finds the child nearest the center shifted by that distance.
        float t = Mathf.Abs(Mathf.Pow(Mathf.Abs(speed), 0.2f)/slowDownSpeed);
        var distance = speed * t + slowDownSpeed * t * t / 2; //s = vt + 1/2a(t^2)
        scrollRect.StopMovement();
        stopiTween();
        int id = childID(getChild(-distance));
		setMidChild(id, dragMaximumTime);
    }
    
    
    void stopiTween()
    {
        next.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        back.gameObject.transform.GetChild(0).gameObject.SetActive(true);
		MainMenuController.instance.btnStarColect.SetActive(true);
		// Common.ValueFromTo is given 0.5f, 1f and 0.5f with Slide as its callback, and Slide
		// writes the star button's CanvasGroup alpha.
		Common.ValueFromTo(gameObject, 0.5f, 1f, 0.5f, "Slide", iTween.EaseType.easeInOutQuad);
        var ts = scrollRect.content.GetComponents<iTween>();
        foreach(var item in ts)
        {
            Destroy(item);
        }
    }
	
	public void Slide(float a){
		MainMenuController.instance.btnStarColect.GetComponent<CanvasGroup>().alpha = a;
	}
}
