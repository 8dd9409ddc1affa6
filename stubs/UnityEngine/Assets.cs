// Stands in for UnityEngine's asset and presentation types, as state holders with no output: Renderer, SpriteRenderer,
// MeshRenderer, LineRenderer, TrailRenderer, Material, Texture, Sprite, AudioSource, AudioClip, Animator, Animation,
// AnimationState, AnimationClip, ParticleSystem, CanvasGroup, Canvas, TextAsset, ScriptableObject and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public class Texture : Object { public int width = 1, height = 1; }
    public class Texture2D : Texture { public Texture2D() { } public Texture2D(int width, int height) { this.width = width; this.height = height; } }

    public class Material : Object
    {
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        public Material() { }
        public Material(Material source) { if (source is null) return; name = source.name; CopyFrom(source); }
        void CopyFrom(Material s)
        {
            foreach (var kv in s.m_Floats) m_Floats[kv.Key] = kv.Value;
            foreach (var kv in s.m_Colors) m_Colors[kv.Key] = kv.Value;
            mainTextureOffset = s.mainTextureOffset; mainTextureScale = s.mainTextureScale; mainTexture = s.mainTexture; renderQueue = s.renderQueue;
        }
        internal Material Copy() => new Material(this) { name = name + " (Instance)" };
        public Vector2 mainTextureOffset { get; set; } = Vector2.zero;
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetFloat(string name, float value) => m_Floats[name] = value;
        public float GetFloat(string name) => m_Floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetInt(string name, int value) => m_Floats[name] = value;
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetColor(string name, Color value) => m_Colors[name] = value;
        public Color GetColor(string name) => m_Colors.TryGetValue(name, out var v) ? v : Color.white;
        /// <summary>
        /// True only for names already passed to SetFloat, SetInt or SetColor (or set through
        /// color); Unity asks the material's shader instead, so a shader property that was never
        /// set reads false here.
        /// </summary>
        public bool HasProperty(string name) => m_Floats.ContainsKey(name) || m_Colors.ContainsKey(name);
    }

    public class Sprite : Object
    {
        /// <summary>Blank sprites are 1 x 1 world units.</summary>
        public Bounds bounds = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
        public Rect rect = new Rect(0, 0, 100, 100);
        public Texture2D texture;
        public float pixelsPerUnit = 100f;
    }

    public class Renderer : Component
    {
        Material m_SharedMaterial;
        [NonSerialized] Material m_Material;     // own copy: not carried to clones
        [NonSerialized] bool m_Instanced;
        public bool enabled { get; set; } = true;
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        public int sortingOrder;
        /// <summary>
        /// Here this is only enabled and active in hierarchy, with no camera check; Unity sets
        /// isVisible only while some camera renders the renderer.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        /// <summary>First access makes this renderer's own copy of the shared material, as Unity does.</summary>
        public Material material
        {
            get
            {
                if (!m_Instanced) { m_Material = m_SharedMaterial != null ? m_SharedMaterial.Copy() : new Material { name = "Default-Material (Instance)" }; m_Instanced = true; }
                return m_Material;
            }
            set { m_Material = value; m_SharedMaterial = value; m_Instanced = true; }
        }
        public Material sharedMaterial { get => m_Instanced ? m_Material : m_SharedMaterial; set { m_SharedMaterial = value; m_Material = value; m_Instanced = value != null; } }
        /// <summary>
        /// This array always has one element, the instanced material, and a set keeps only
        /// value[0]; Unity's array holds every material slot of the renderer.
        /// </summary>
        public Material[] materials { get => new[] { material }; set { if (value != null && value.Length > 0) material = value[0]; } }
        /// <summary>
        /// This is a box at the transform position sized by lossyScale, so a scale of (2, 3, 1)
        /// gives a size of (2, 3, 1); Unity derives renderer bounds from the mesh or sprite.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(Vector3.one, transform.lossyScale));
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
        public Vector2 size = Vector2.one;
    }
    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[2];
        public float startWidth = 1f, endWidth = 1f, widthMultiplier = 1f;
        public Color startColor = Color.white, endColor = Color.white;
        public bool useWorldSpace = true;
        public int positionCount { get => m_Positions.Length; set => Array.Resize(ref m_Positions, Math.Max(0, value)); }
        public void SetPosition(int index, Vector3 position) { if (index < 0 || index >= m_Positions.Length) throw new UnityException("LineRenderer.SetPosition index out of bounds!"); m_Positions[index] = position; }
        public Vector3 GetPosition(int index) => m_Positions[index];
        public void SetPositions(Vector3[] positions) { positionCount = positions.Length; Array.Copy(positions, m_Positions, positions.Length); }
        public int GetPositions(Vector3[] positions) { int n = Math.Min(positions.Length, m_Positions.Length); Array.Copy(m_Positions, positions, n); return n; }
    }
    public class TrailRenderer : Renderer
    {
        public float time = 5f, startWidth = 1f, endWidth = 1f;
        public bool emitting = true;
        public void Clear() { }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
        public int samples, frequency = 44100, channels = 1;
    }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time;
        public bool loop, mute, playOnAwake = true;
        /// <summary>Playing state: Play sets it, Stop/Pause clear it. Nothing ends a clip by itself.</summary>
        public bool isPlaying { get; private set; }
        /// <summary>Clips passed to PlayOneShot, in order.</summary>
        internal readonly List<AudioClip> oneShots = new List<AudioClip>();
        public void Play() { isPlaying = true; }
        public void Play(ulong delay) { isPlaying = true; }
        public void PlayDelayed(float delay) { isPlaying = true; }
        public void Stop() { isPlaying = false; time = 0f; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { if (clip != null) isPlaying = true; }
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
        /// <summary>
        /// This does nothing here; Unity creates a temporary object that plays the clip at that
        /// position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }
    public class AudioListener : Behaviour { public static float volume = 1f; public static bool pause; }

    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
    public class RuntimeAnimatorController : Object { }
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        public AnimatorUpdateMode updateMode = AnimatorUpdateMode.Normal;
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public bool applyRootMotion;
        /// <summary>State name passed to the last Play.</summary>
        public string CurrentState { get; private set; }
        public void Play(string stateName) { CurrentState = stateName; }
        public void Play(string stateName, int layer) { CurrentState = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { CurrentState = stateName; }
        public void SetTrigger(string name) => m_Params[name] = true;
        public void ResetTrigger(string name) => m_Params.Remove(name);
        public void SetBool(string name, bool value) => m_Params[name] = value;
        public bool GetBool(string name) => m_Params.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => m_Params[name] = value;
        public float GetFloat(string name) => m_Params.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => m_Params[name] = value;
        public int GetInteger(string name) => m_Params.TryGetValue(name, out var v) && v is int i ? i : 0;
        /// <summary>
        /// Rebind and Update do nothing here, so no state machine runs: Play only records
        /// CurrentState, and a trigger stays set until ResetTrigger, whereas Unity's transitions
        /// consume triggers.
        /// </summary>
        public void Rebind() { }
        public void Update(float deltaTime) { }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public class AnimationClip : Object
    {
        public float length = 1f;
        public float frameRate = 60f;
        public WrapMode wrapMode;
        public bool legacy = true;
    }
    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public int layer;
        public float length => clip != null ? clip.length : 0f;
        public float normalizedTime, time, speed = 1f, weight;
        public bool enabled;
        public WrapMode wrapMode;
    }
    /// <summary>Legacy animation: clips by name; Play marks the state enabled and playing. No sampling is done.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public bool isPlaying { get; private set; }
        public AnimationState this[string name] => m_States.TryGetValue(name, out var s) ? s : null;
        public void AddClip(AnimationClip clip, string newName) { m_States[newName] = new AnimationState { clip = clip, name = newName, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default }; }
        public void RemoveClip(string clipName) => m_States.Remove(clipName);
        public int GetClipCount() => m_States.Count;
        public bool Play() => clip != null && Play(clip.name);
        public bool Play(string animation)
        {
            if (!m_States.TryGetValue(animation, out var s)) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            foreach (var o in m_States.Values) o.enabled = false;
            s.enabled = true; s.time = 0f; s.normalizedTime = 0f; isPlaying = true;
            return true;
        }
        public bool IsPlaying(string name) => isPlaying && m_States.TryGetValue(name, out var s) && s.enabled;
        public void Stop() { isPlaying = false; foreach (var s in m_States.Values) s.enabled = false; }
        public void Sample() { }
        public IEnumerator GetEnumerator() => m_States.Values.GetEnumerator();
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public float time { get; set; }
        public bool playOnAwake = true;
        public void Play() => Play(true);
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void Clear() { }
        public void Simulate(float t) => Simulate(t, true, true);
        public void Simulate(float t, bool withChildren) => Simulate(t, withChildren, true);
        public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; isPlaying = false; }
        public void Emit(int count) { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
    }
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public float planeDistance = 100f, scaleFactor = 1f;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public bool overrideSorting;
    }

    public class TextAsset : Object
    {
        readonly string m_Text;
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Text = text ?? ""; m_Bytes = System.Text.Encoding.UTF8.GetBytes(m_Text); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; m_Text = System.Text.Encoding.UTF8.GetString(bytes); }
        public string text => m_Text;
        public byte[] bytes => m_Bytes;
        public override string ToString() => m_Text;
    }

    /// <summary>Text assets are files under the output folder's Resources/ (.txt, .json, .bytes); every other asset type is a
    /// blank placeholder of that type named after the path.</summary>
    public static class Resources
    {
        static readonly string[] s_Ext = { ".txt", ".json", ".bytes", ".csv", ".xml" };
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (var ext in s_Ext)
                {
                    var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                }
                if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object)) return null;
            }
            if (systemTypeInstance.IsAbstract || !typeof(Object).IsAssignableFrom(systemTypeInstance)) return null;
            if (systemTypeInstance == typeof(GameObject)) { var g = EngineHost.NewPlaceholder(Path.GetFileName(path)); g.m_IsPrefab = true; return g; }
            // Component types always give null here; Unity's Load can return such a component from
            // a prefab stored under Resources.
            if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return null;
            var o = (Object)Serialization.NewInstance(systemTypeInstance);
            o.name = Path.GetFileName(path);
            return o;
        }
        /// <summary>
        /// This always returns an empty array; Unity returns every asset of type T under that
        /// folder.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object => new T[0];
        public static void UnloadUnusedAssets() { }
    }
}
