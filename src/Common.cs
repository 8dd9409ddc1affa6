using UnityEngine;

/// <summary>
/// Shared tween helpers. onUpdate (and onComplete) name methods on target, which iTween calls by
/// name: onUpdate with the current value each frame, onComplete once at the end.
/// </summary>
public static class Common
{
    public static void ValueFromTo(GameObject target, float from, float to, float time, string onUpdate, iTween.EaseType easeType)
    {
        iTween.ValueTo(target, iTween.Hash("from", from, "to", to, "time", time, "easetype", easeType, "onupdate", onUpdate, "onupdatetarget", target, "ignoretimescale", true));
    }
    public static void ValueFromTo(GameObject target, float from, float to, float time, string onUpdate, string onComplete, iTween.EaseType easeType)
    {
        iTween.ValueTo(target, iTween.Hash("from", from, "to", to, "time", time, "easetype", easeType, "onupdate", onUpdate, "onupdatetarget", target, "oncomplete", onComplete, "ignoretimescale", true));
    }
}
