// Stands in for UnityEngine.UI: Graphic/Text/Image, Selectable/Button and ScrollRect as plain state holders.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public abstract class Graphic : UIBehaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public virtual bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        // Runtime listeners belong to this button alone: a copy (Instantiate) gets its own empty event, as in Unity.
        ButtonClickedEvent m_OnClick;
        public ButtonClickedEvent onClick
        {
            get { return m_OnClick ?? (m_OnClick = new ButtonClickedEvent()); }
            set { m_OnClick = value; }
        }

        // A player's click, as Unity's Button.Press: nothing happens while inactive, disabled or not interactable.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            onClick.Invoke();
        }
    }

    // No dragging or inertia here: velocity is whatever was last set (the host's drag), StopMovement zeroes it.
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public Vector2 velocity;
        public void StopMovement() { velocity = new Vector2(0f, 0f); }
    }
}
