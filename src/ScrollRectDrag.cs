/*
 * Passes the UI system's begin-drag and end-drag events on this object on as parameterless
 * UnityEvents. Awake creates them when missing, so listeners added in other components' Start
 * calls have something to attach to.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;

public class ScrollRectDrag : MonoBehaviour, IBeginDragHandler, IEndDragHandler {

    [HideInInspector] public UnityEvent onBeginDrag;
    [HideInInspector] public UnityEvent onEndDrag;

    void Awake() {
        if(onBeginDrag == null)
            onBeginDrag = new UnityEvent();
        if(onEndDrag == null)
            onEndDrag = new UnityEvent();
    }

    public void OnBeginDrag(PointerEventData data) {
        if(onBeginDrag != null) {
            onBeginDrag.Invoke();
        }
    }

    public void OnEndDrag(PointerEventData data) {
        if(onEndDrag != null) {
            onEndDrag.Invoke();
        }
    }
}
