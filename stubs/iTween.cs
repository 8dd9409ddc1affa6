// Stands in for iTween: ValueTo / MoveTo / MoveBy run as an iTween component on the target, with iTween's ease curves and callbacks by name.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
        easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
        easeInElastic, easeOutElastic, easeInOutElastic,
    }

    // "value" or "move"; for a move, "to" or "by".
    public string type, method;
    public float time, delay;
    public EaseType easeType;
    public bool isRunning;

    [NonSerialized] Hashtable args;
    [NonSerialized] bool started, disposed, realTime, isLocal;
    [NonSerialized] double runningTime, lastRealTime, delayLeft;
    [NonSerialized] float percentage;
    [NonSerialized] Vector3 from, to, prev; // float values ride in x
    [NonSerialized] bool isFloat;

    // Pairs of key and value; keys are matched without regard to case.
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0) { Debug.LogError("Tween Error: Hash requires an even number of arguments!"); return null; }
        var h = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    // Calls "onupdate" each frame with the eased value (float or Vector3 as "from"/"to"), ending on "to" exactly.
    public static void ValueTo(GameObject target, Hashtable args)
    {
        args = CleanArgs(args);
        if (!args.ContainsKey("onupdate") || !args.ContainsKey("from") || !args.ContainsKey("to"))
        {
            Debug.LogError("iTween Error: ValueTo() requires an 'onupdate' callback function and a 'from' and 'to' property.");
            return;
        }
        Launch(target, args, "value", "");
    }

    // "position" (Vector3 or Transform) or "x"/"y"/"z"; "islocal" moves localPosition.
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, CleanArgs(args), "move", "to"); }

    // Moves by "amount" or "x"/"y"/"z" from where the object is, along its own axes.
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, CleanArgs(args), "move", "by"); }

    static void Launch(GameObject target, Hashtable args, string type, string method)
    {
        var t = target.AddComponent<iTween>();
        t.type = type;
        t.method = method;
        t.args = args;
        t.time = args.ContainsKey("time") ? (float)args["time"] : 1f;
        t.delay = args.ContainsKey("delay") ? (float)args["delay"] : 0f;
        t.delayLeft = t.delay;
        t.realTime = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        t.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        t.easeType = EaseType.easeOutExpo;
        if (args.ContainsKey("easetype"))
        {
            object e = args["easetype"];
            if (e is EaseType) t.easeType = (EaseType)e;
            else
            {
                EaseType parsed;
                if (Enum.TryParse(e.ToString(), true, out parsed)) t.easeType = parsed;
            }
        }
    }

    // Keys to lower case, int and double values to float, as iTween does.
    static Hashtable CleanArgs(Hashtable args)
    {
        var clean = new Hashtable(args.Count);
        foreach (DictionaryEntry item in args)
        {
            object v = item.Value;
            if (v is int) v = (float)(int)v;
            else if (v is double) v = (float)(double)v;
            clean[item.Key.ToString().ToLowerInvariant()] = v;
        }
        return clean;
    }

    void Update()
    {
        if (disposed || args == null) return;
        if (!started)
        {
            if (delayLeft > 0)
            {
                delayLeft -= Time.deltaTime; // iTween waits its delay in scaled time
                if (delayLeft > 0) return;
            }
            started = true;
            TweenStart();
            if (disposed) return;
        }
        if (percentage < 1f) TweenUpdate();
        else TweenComplete();
    }

    void TweenStart()
    {
        CallBack("onstart");
        if (type == "move" && ConflictCheck()) return;
        if (type == "value")
        {
            isFloat = args["from"] is float;
            from = isFloat ? new Vector3((float)args["from"], 0f, 0f) : ToVector3(args["from"]);
            to = isFloat ? new Vector3((float)args["to"], 0f, 0f) : ToVector3(args["to"]);
        }
        else
        {
            from = prev = isLocal ? transform.localPosition : transform.position;
            if (method == "by" && args.ContainsKey("amount")) to = from + (Vector3)args["amount"];
            else if (method == "to" && args.ContainsKey("position"))
                to = args["position"] is Transform ? ((Transform)args["position"]).position : (Vector3)args["position"];
            else
            {
                to = from;
                if (args.ContainsKey("x")) to.x = (method == "by" ? from.x : 0f) + (float)args["x"];
                if (args.ContainsKey("y")) to.y = (method == "by" ? from.y : 0f) + (float)args["y"];
                if (args.ContainsKey("z")) to.z = (method == "by" ? from.z : 0f) + (float)args["z"];
            }
        }
        lastRealTime = Time.realtimeSinceStartup;
        isRunning = true;
    }

    // A move replaces a running move of the same kind on the object, unless it is the very same tween
    // (same arguments), which then goes on and this one is dropped: MoveTo issued every frame still arrives.
    bool ConflictCheck()
    {
        foreach (var other in GetComponents<iTween>())
        {
            if (other == this || other.disposed || !other.isRunning || other.type != type || other.method != method) continue;
            bool same = other.args.Count == args.Count;
            if (same)
                foreach (DictionaryEntry kv in args)
                    if (!other.args.ContainsKey(kv.Key) || !Equals(other.args[kv.Key], kv.Value)) { same = false; break; }
            if (same) { Dispose(); return true; }
            other.Dispose();
            return false;
        }
        return false;
    }

    void TweenUpdate()
    {
        Apply();
        CallBack("onupdate");
        // Advance after applying, as iTween: the first frame shows "from".
        if (realTime)
        {
            runningTime += Time.realtimeSinceStartup - lastRealTime;
            lastRealTime = Time.realtimeSinceStartup;
        }
        else runningTime += Time.deltaTime;
        percentage = (float)(runningTime / time);
        if (float.IsNaN(percentage)) percentage = 1f;
    }

    void TweenComplete()
    {
        isRunning = false;
        percentage = 1f;
        Apply();
        if (type == "value") CallBack("onupdate");
        Dispose();
        CallBack("oncomplete");
    }

    void Apply()
    {
        Vector3 v = percentage >= 1f ? to : new Vector3(
            Ease(easeType, from.x, to.x, percentage), Ease(easeType, from.y, to.y, percentage), Ease(easeType, from.z, to.z, percentage));
        if (type == "value")
        {
            if (isFloat) args["onupdateparams"] = v.x;
            else args["onupdateparams"] = v;
        }
        else if (method == "by")
        {
            transform.position = transform.position + transform.rotation * (v - prev);
            prev = v;
        }
        else if (isLocal) transform.localPosition = v;
        else transform.position = v;
    }

    void Dispose()
    {
        disposed = true;
        isRunning = false;
        Destroy(this);
    }

    static Vector3 ToVector3(object o)
    {
        if (o is Vector2) { var v2 = (Vector2)o; return new Vector3(v2.x, v2.y, 0f); }
        return (Vector3)o;
    }

    // GameObject.SendMessage(name, params, DontRequireReceiver) on the callback's target, as iTween does.
    void CallBack(string callbackType)
    {
        if (!args.ContainsKey(callbackType)) return;
        var name = args[callbackType] as string;
        if (name == null) { Debug.LogError("iTween Error: Callback method references must be passed as a String!"); Destroy(this); return; }
        var target = args.ContainsKey(callbackType + "target") ? args[callbackType + "target"] as GameObject : gameObject;
        if (target != null) target.SendMessage(name, args[callbackType + "params"], SendMessageOptions.DontRequireReceiver);
    }

    // iTween's ease curves (Robert Penner's equations) from start to end at value in [0, 1].
    public static float Ease(EaseType ease, float start, float end, float value)
    {
        float c = end - start, v = value, s = 1.70158f, p = 0.3f, pi = MathF.PI;
        switch (ease)
        {
            case EaseType.easeInQuad: return c * v * v + start;
            case EaseType.easeOutQuad: return -c * v * (v - 2) + start;
            case EaseType.easeInOutQuad: v /= .5f; if (v < 1) return c * 0.5f * v * v + start; v--; return -c * 0.5f * (v * (v - 2) - 1) + start;
            case EaseType.easeInCubic: return c * v * v * v + start;
            case EaseType.easeOutCubic: v--; return c * (v * v * v + 1) + start;
            case EaseType.easeInOutCubic: v /= .5f; if (v < 1) return c * 0.5f * v * v * v + start; v -= 2; return c * 0.5f * (v * v * v + 2) + start;
            case EaseType.easeInQuart: return c * v * v * v * v + start;
            case EaseType.easeOutQuart: v--; return -c * (v * v * v * v - 1) + start;
            case EaseType.easeInOutQuart: v /= .5f; if (v < 1) return c * 0.5f * v * v * v * v + start; v -= 2; return -c * 0.5f * (v * v * v * v - 2) + start;
            case EaseType.easeInQuint: return c * v * v * v * v * v + start;
            case EaseType.easeOutQuint: v--; return c * (v * v * v * v * v + 1) + start;
            case EaseType.easeInOutQuint: v /= .5f; if (v < 1) return c * 0.5f * v * v * v * v * v + start; v -= 2; return c * 0.5f * (v * v * v * v * v + 2) + start;
            case EaseType.easeInSine: return -c * MathF.Cos(v * (pi * 0.5f)) + c + start;
            case EaseType.easeOutSine: return c * MathF.Sin(v * (pi * 0.5f)) + start;
            case EaseType.easeInOutSine: return -c * 0.5f * (MathF.Cos(pi * v) - 1) + start;
            case EaseType.easeInExpo: return c * MathF.Pow(2, 10 * (v - 1)) + start;
            case EaseType.easeOutExpo: return c * (-MathF.Pow(2, -10 * v) + 1) + start;
            case EaseType.easeInOutExpo: v /= .5f; if (v < 1) return c * 0.5f * MathF.Pow(2, 10 * (v - 1)) + start; v--; return c * 0.5f * (-MathF.Pow(2, -10 * v) + 2) + start;
            case EaseType.easeInCirc: return -c * (MathF.Sqrt(1 - v * v) - 1) + start;
            case EaseType.easeOutCirc: v--; return c * MathF.Sqrt(1 - v * v) + start;
            case EaseType.easeInOutCirc: v /= .5f; if (v < 1) return -c * 0.5f * (MathF.Sqrt(1 - v * v) - 1) + start; v -= 2; return c * 0.5f * (MathF.Sqrt(1 - v * v) + 1) + start;
            case EaseType.spring:
                v = Math.Clamp(v, 0f, 1f);
                v = (MathF.Sin(v * pi * (0.2f + 2.5f * v * v * v)) * MathF.Pow(1f - v, 2.2f) + v) * (1f + (1.2f * (1f - v)));
                return start + c * v;
            case EaseType.easeInBounce: return c - Ease(EaseType.easeOutBounce, 0, c, 1f - v) + start;
            case EaseType.easeOutBounce:
                if (v < 1 / 2.75f) return c * (7.5625f * v * v) + start;
                if (v < 2 / 2.75f) { v -= 1.5f / 2.75f; return c * (7.5625f * v * v + .75f) + start; }
                if (v < 2.5 / 2.75) { v -= 2.25f / 2.75f; return c * (7.5625f * v * v + .9375f) + start; }
                v -= 2.625f / 2.75f; return c * (7.5625f * v * v + .984375f) + start;
            case EaseType.easeInOutBounce:
                if (v < 0.5f) return Ease(EaseType.easeInBounce, 0, c, v * 2) * 0.5f + start;
                return Ease(EaseType.easeOutBounce, 0, c, v * 2 - 1) * 0.5f + c * 0.5f + start;
            case EaseType.easeInBack: return c * v * v * ((s + 1) * v - s) + start;
            case EaseType.easeOutBack: v -= 1; return c * (v * v * ((s + 1) * v + s) + 1) + start;
            case EaseType.easeInOutBack:
                s *= 1.525f; v /= .5f;
                if (v < 1) return c * 0.5f * (v * v * ((s + 1) * v - s)) + start;
                v -= 2; return c * 0.5f * (v * v * ((s + 1) * v + s) + 2) + start;
            case EaseType.easeInElastic:
                if (v == 0) return start; if (v == 1) return start + c;
                s = p / 4; v -= 1; return -(c * MathF.Pow(2, 10 * v) * MathF.Sin((v - s) * (2 * pi) / p)) + start;
            case EaseType.easeOutElastic:
                if (v == 0) return start; if (v == 1) return start + c;
                s = p / 4; return c * MathF.Pow(2, -10 * v) * MathF.Sin((v - s) * (2 * pi) / p) + c + start;
            case EaseType.easeInOutElastic:
                if (v == 0) return start; v /= 0.5f; if (v == 2) return start + c;
                s = p / 4; v -= 1;
                if (v < 0) return -0.5f * (c * MathF.Pow(2, 10 * v) * MathF.Sin((v - s) * (2 * pi) / p)) + start;
                return c * MathF.Pow(2, -10 * v) * MathF.Sin((v - s) * (2 * pi) / p) * 0.5f + c + start;
            default: return start + c * v; // linear
        }
    }
}
