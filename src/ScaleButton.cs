using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Press effect for a button: on pointer down it shrinks a little and springs back. Start wires
/// the pointer-down entry into the button's EventTrigger; SpinController takes that entry off
/// during a spin and adds the same one back afterward.
/// </summary>
public class ScaleButton : MonoBehaviour
{
    void Start()
    {
        EventTrigger trigger = GetComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((data) => { OnPointerDownDelegate((PointerEventData)data); });
        trigger.triggers.Add(entry);
    }

    public void OnPointerDownDelegate(PointerEventData data)
    {
        Common.ValueFromTo(gameObject, 1f, 0.9f, 0.05f, "Scale", "Unscale", iTween.EaseType.easeInOutQuad);
    }

    void Scale(float a)
    {
        transform.localScale = new Vector3(a, a, a);
    }
    void Unscale()
    {
        Common.ValueFromTo(gameObject, 0.9f, 1f, 0.1f, "Scale", iTween.EaseType.easeInOutQuad);
    }
}
