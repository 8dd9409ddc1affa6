/*
 * Plays a one-shot "Lurch" animation on a UI element when it is pressed, and raises onClicked when
 * a full click completes. Input comes from one of two paths. Awake can wire an EventTrigger with
 * PointerDown and PointerClick entries, or, when animateonEventTrigger is false, Update polls the
 * mouse and hit-tests the RectTransform itself. Both paths end in onPointerDown, which restarts
 * the Play coroutine, and onPointerClicked, which invokes the event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonLurchController : MonoBehaviour
{
    public UnityEvent onClicked = new UnityEvent();
    private Animation anim;
    private AnimationClip clip;
    public bool animateonEventTrigger = true;
    bool pressedInside = false;
    public bool canLurch = true;

    void Awake()
    {
        clip = Resources.Load("Lurch", typeof(AnimationClip)) as AnimationClip;
        anim = GetComponent<Animation>();
        if(anim == null)
        {
            anim = gameObject.AddComponent<Animation>();
        }
        anim.AddClip(clip, clip.name);
        anim[clip.name].wrapMode = WrapMode.Once;
        // A high layer gives this clip priority over lower-layer animations on the same Animation
        // component.
        anim[clip.name].layer = 100;

        if(animateonEventTrigger)
        {
            // EventTrigger only receives pointer events on a raycast target, so a fully
            // transparent Image is added to make the element hittable while staying invisible.
            if(GetComponent<Image>() == null)
            {
                Image img = gameObject.AddComponent<Image>();
                img.color = new Color(1, 1, 1, 0);
            }
            EventTrigger trigger = GetComponent<EventTrigger>();
            if (trigger == null)
                trigger = gameObject.AddComponent<EventTrigger>();

            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerDown;
            entry.callback.AddListener((eventData) => { onPointerDown(); });

            EventTrigger.Entry entryclick = new EventTrigger.Entry();
            entryclick.eventID = EventTriggerType.PointerClick;
            entryclick.callback.AddListener((eventData) => { onPointerClicked(); });

            // Entries are appended, so any triggers already on a reused EventTrigger remain.
            trigger.triggers.Add(entry);
            trigger.triggers.Add(entryclick);
        }
    }

    void Update()
    {
        if (!animateonEventTrigger)
        {
            // canLurch is checked only on this polling path; the EventTrigger path never reads it.
            if (Input.GetMouseButtonDown(0) && canLurch)
            {
                RectTransform rt = GetComponent<RectTransform>();
                // The Vector2 conversion drops z, so the hit test compares world-space x and y
                // only, and it needs a camera tagged MainCamera.
                Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 rtPos1 = rt.TransformPoint(rt.rect.min);
                Vector2 rtPos2 = rt.TransformPoint(rt.rect.max);
                // The inequalities are strict, so the edges count as outside. For example, with
                // corners (-1,-0.5) and (1,0.5), a mouse at (0.2,0.1) counts as a press, but (1,0)
                // does not.
                if (mousePos.x > rtPos1.x && mousePos.x < rtPos2.x && mousePos.y > rtPos1.y && mousePos.y < rtPos2.y)
                {
                    onPointerDown();
                    pressedInside = true;
                }
                else
                {
                    pressedInside = false;
                }

            }
            if (Input.GetMouseButtonUp(0) && canLurch)
            {
                RectTransform rt = GetComponent<RectTransform>();
                Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 rtPos1 = rt.TransformPoint(rt.rect.min);
                Vector2 rtPos2 = rt.TransformPoint(rt.rect.max);
                // A release counts as a click only if the press also started inside; pressedInside
                // is cleared on every release.
                if (mousePos.x > rtPos1.x && mousePos.x < rtPos2.x && mousePos.y > rtPos1.y && mousePos.y < rtPos2.y && pressedInside)
                {
                    onPointerClicked();
                }
                pressedInside = false;
            }
        }
    }


    private void onPointerClicked(BaseEventData data = null)
    {
        onClicked.Invoke();
    }

    private void onPointerDown(BaseEventData data = null)
    {
        // Rewinds the clip so each press replays the pulse from its start.
        anim[clip.name].normalizedTime = 0;
        // A press during a pulse restarts it rather than running a second one alongside.
        StopAllCoroutines();
        StartCoroutine(Play(anim, clip.name));

    }
    //animation of the pushing
    IEnumerator Play(Animation animation, string clipName, bool useTimeScale = false)
    {
        if(!useTimeScale)
        {
            AnimationState currState = animation[clipName];

            bool isPlaying = true;
            float startTime = 0;
            float progressTime = 0.0f;
            float timeAtLastFrame = 0.0f;
            float timeAtCurrentFrame = 0.0f;
            float deltaTime = 0.0f;

            animation.Play(clipName);
            timeAtLastFrame = Time.realtimeSinceStartup;

            while (isPlaying)
            {
                timeAtCurrentFrame = Time.realtimeSinceStartup;
                deltaTime = timeAtCurrentFrame - timeAtLastFrame;
                timeAtLastFrame = timeAtCurrentFrame;

                // Progress accumulates from realtimeSinceStartup deltas, so the pulse advances
                // even when Time.timeScale is zero.
                progressTime += deltaTime;

                // For example, a 0.25 s clip after 0.1 s of progress gets normalizedTime 0.4.
                currState.normalizedTime = progressTime / currState.length;

                // Sample applies the pose for the new normalizedTime at once instead of waiting
                // for the animation system's update.
                animation.Sample();

                if (progressTime >= currState.length)
                {
                    // Awake sets WrapMode.Once, so this loop normally ends; only a looping clip
                    // would reset progress and continue.
                    if (currState.wrapMode != WrapMode.Loop)
                    {
                        isPlaying = false;
                    }
                    else
                    {
                        progressTime = 0.0f;
                    }
                }
                // One step is taken per rendered frame.
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }
        else
        {
            // With useTimeScale the clip is just handed to Animation.Play, which runs on scaled
            // game time.
            animation.Play(clipName);
        }
    }
}
