// The player's side of the start: registers the scene builders, loads the first scene, and runs one
// input line at a time (wait, tap, hold, release, key, show), answering with the text that line shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    // Sets the game up as a fresh launch: every object gone, the game's static fields back to their
    // initial values, the three scenes registered, "[1]Loading" built. The save (PlayerPrefs file) stays.
    public static void Start()
    {
        EngineHost.Reset();
        ResetGameStatics();
        EngineHost.RegisterScene("[1]Loading", LoadingScene.Build);
        EngineHost.RegisterScene("[2]MainMenu", MainMenuScene.Build);
        EngineHost.RegisterScene("[3]GamePlay", GamePlayScene.Build);
        SceneManager.LoadScene("[1]Loading");
    }

    // A new process starts the game's statics (GameManager.gameInfo, SoundController._isMusic ...) from
    // their initial values; a later Start in the same process (tests) puts back the values the first
    // Start found, before any game code ran.
    static List<KeyValuePair<FieldInfo, object>> s_InitialStatics;

    static void ResetGameStatics()
    {
        if (s_InitialStatics == null)
        {
            s_InitialStatics = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Type type in typeof(GameManager).Assembly.GetTypes())
            {
                if (type.ContainsGenericParameters) continue;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) s_InitialStatics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
            }
            return;
        }
        foreach (var pair in s_InitialStatics) pair.Key.SetValue(null, pair.Value);
    }

    // Runs one line and returns what it prints (empty for lines that print nothing).
    public static string Execute(string line)
    {
        string[] w = (line ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return "";
        switch (w[0].ToLowerInvariant())
        {
            case "wait":
                float s;
                if (w.Length != 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out s))
                    return "error: wait needs seconds, e.g. wait 2.5";
                EngineHost.Run(s);
                return "";
            case "tap":
                if (w.Length < 2 || w.Length > 3) return "error: tap needs Script.Method [arg] or a button's object name";
                if (w.Length == 2 && !w[1].Contains(".")) return Press(w[1]);
                return Tap(w[1], w.Length == 3 ? w[2] : null);
            case "hold":
                return Hold(w);
            case "release":
                foreach (var j in EngineHost.FindAll<SimpleJoystick>(true)) j.Release();
                return "";
            case "key":
                KeyCode key;
                if (w.Length != 2 || !Enum.TryParse(w[1], true, out key)) return "error: key needs a KeyCode name, e.g. key Escape";
                Input.PressKey(key);
                return "";
            case "show":
                return Show();
            default:
                return "error: unknown command '" + w[0] + "' (wait, tap, hold, release, key, show)";
        }
    }

    // ---------- tap ----------

    // Invokes the public handler of the first live, active and enabled script of that type, as the
    // button wired to it would.
    static string Tap(string target, string arg)
    {
        int dot = target.LastIndexOf('.');
        if (dot <= 0 || dot == target.Length - 1) return "error: tap needs Script.Method, got '" + target + "'";
        string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
        Type type = FindScriptType(typeName);
        if (type == null) return "error: no script type named " + typeName;
        int argc = arg == null ? 0 : 1;
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == argc);
        if (method == null) return "error: " + typeName + " has no public " + methodName + " taking " + argc + " argument(s)";
        Component script = LiveScripts(type).FirstOrDefault(IsActive);
        if (script == null) return "error: no live, active " + typeName + " to tap " + methodName;
        object[] args = new object[0];
        if (argc == 1)
        {
            object value;
            if (!TryConvert(arg, method.GetParameters()[0].ParameterType, out value))
                return "error: cannot read '" + arg + "' as " + method.GetParameters()[0].ParameterType.Name;
            args = new object[] { value };
        }
        try
        {
            method.Invoke(script, args);
        }
        catch (TargetInvocationException e) { Report(e.InnerException ?? e, type.Name + "." + methodName); }
        return "";
    }

    // As the engine does for a script callback: written to the console and kept in Errors; the game goes on.
    static void Report(Exception e, string where)
    {
        string msg = e.GetType().Name + ": " + e.Message + " (" + where + ")";
        EngineHost.Errors.Add(msg);
        Console.Error.WriteLine("Exception: " + msg + Environment.NewLine + e.StackTrace);
    }

    // Clicks the Button on the active object of that name, as a finger would: nothing happens when it
    // is not interactable.
    static string Press(string objectName)
    {
        foreach (var go in EngineHost.Objects)
        {
            if (go.name != objectName || !go.activeInHierarchy) continue;
            var button = go.GetComponent<Button>();
            if (button == null) continue;
            try { button.OnPointerClick(new UnityEngine.EventSystems.PointerEventData()); }
            catch (Exception e) { Report(e, objectName + ".onClick"); }
            return "";
        }
        return "error: no active button named " + objectName;
    }

    static Type FindScriptType(string name)
    {
        foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
        {
            Type[] types;
            try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            foreach (var t in types)
                if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
        }
        return null;
    }

    static IEnumerable<Component> LiveScripts(Type type)
    {
        var findAll = typeof(EngineHost).GetMethod("FindAll").MakeGenericMethod(type);
        foreach (var c in (IEnumerable)findAll.Invoke(null, new object[] { false })) yield return (Component)c;
    }

    static bool IsActive(Component c)
    {
        if (c == null || !c.gameObject.activeInHierarchy) return false;
        var b = c as Behaviour;
        return b == null || b.enabled;
    }

    static bool TryConvert(string s, Type t, out object value)
    {
        value = null;
        try
        {
            if (t == typeof(string)) value = s;
            else if (t == typeof(bool)) value = s == "1" || bool.Parse(s);
            else if (t.IsEnum) value = Enum.Parse(t, s, true);
            else value = Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
            return true;
        }
        catch (Exception) { return false; }
    }

    // ---------- joystick ----------

    static readonly Dictionary<string, Vector2> Directions = new Dictionary<string, Vector2>
    {
        { "up", new Vector2(0f, 1f) }, { "down", new Vector2(0f, -1f) },
        { "left", new Vector2(-1f, 0f) }, { "right", new Vector2(1f, 0f) },
        { "upleft", new Vector2(-1f, 1f) }, { "upright", new Vector2(1f, 1f) },
        { "downleft", new Vector2(-1f, -1f) }, { "downright", new Vector2(1f, -1f) },
    };

    static string Hold(string[] w)
    {
        Vector2 dir;
        float x, y;
        if (w.Length == 2 && Directions.TryGetValue(w[1].ToLowerInvariant(), out dir)) { }
        else if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                 && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            dir = new Vector2(x, y);
        else return "error: hold needs a direction (up, down, left, right, upleft, upright, downleft, downright) or X Y";
        var stick = EngineHost.Find<SimpleJoystick>();
        if (stick == null) return "error: no active joystick";
        stick.Hold(dir);
        return "";
    }

    // ---------- show ----------

    static readonly Regex RichText = new Regex("</?(color|size|b|i|material|quad)(=[^>]*)?>", RegexOptions.IgnoreCase);

    // The active scene, then every active, non-empty Text as "ObjectName: text", in hierarchy order
    // (roots in creation order, each followed by its children depth first). Rich-text tags are
    // dropped as the screen would render them; a line break shows as " / ".
    static string Show()
    {
        var sb = new StringBuilder(EngineHost.ActiveScene);
        foreach (var go in EngineHost.Objects.ToList())
            if (go != null && go.transform.parent == null) ShowTexts(go.transform, sb);
        return sb.ToString();
    }

    static void ShowTexts(Transform t, StringBuilder sb)
    {
        if (!t.gameObject.activeInHierarchy) return;
        var text = t.gameObject.GetComponent<Text>();
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
        {
            string s = RichText.Replace(text.text, "").Replace("\r", "").Replace("\n", " / ").Trim();
            if (s.Length > 0) sb.Append('\n').Append(t.gameObject.name).Append(": ").Append(s);
        }
        for (int i = 0; i < t.childCount; i++) ShowTexts(t.GetChild(i), sb);
    }
}
