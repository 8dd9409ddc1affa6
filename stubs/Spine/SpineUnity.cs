// Stands in for spine-unity (namespace Spine.Unity): SkeletonDataAsset read from Resources/Skeleton/<name>.txt or .json, SkeletonAnimation playing it.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// Empty here: nothing is meshed or drawn.
    /// </summary>
    public class MeshGenerator { }

    // A skeleton's data. Load reads {"animations": {"idle": {"duration": 1.0, "events": [{"name": "attack", "time": 0.5}]}}};
    // an asset made otherwise (a blank placeholder) plays any animation for 1 s with no events.
    public class SkeletonDataAsset : ScriptableObject
    {
        [NonSerialized] SkeletonData skeletonData;

        /// <summary>
        /// quiet is ignored, and an asset not made by Load gets blank data, whereas spine-unity
        /// reads the asset's skeleton JSON and returns null when it has none, logging an error
        /// unless quiet.
        /// </summary>
        public SkeletonData GetSkeletonData(bool quiet)
        {
            return skeletonData ?? (skeletonData = new SkeletonData(null));
        }

        public static SkeletonDataAsset Load(string resourceName)
        {
            var asset = Resources.Load("Skeleton/" + resourceName) as TextAsset;
            if (asset == null) throw new ArgumentException("Skeleton data not found: Resources/Skeleton/" + resourceName + " (.txt or .json)");
            return new SkeletonDataAsset { name = resourceName, skeletonData = Parse(asset.text) };
        }

        static SkeletonData Parse(string json)
        {
            var animations = new Dictionary<string, Animation>();
            var eventDatas = new Dictionary<string, EventData>();
            using (var doc = JsonDocument.Parse(json))
            {
                JsonElement anims;
                if (doc.RootElement.TryGetProperty("animations", out anims))
                    foreach (var a in anims.EnumerateObject())
                    {
                        JsonElement v, evs;
                        float duration = a.Value.TryGetProperty("duration", out v) ? v.GetSingle() : 0f;
                        var events = new List<Event>();
                        if (a.Value.TryGetProperty("events", out evs))
                            foreach (var e in evs.EnumerateArray())
                            {
                                string name = e.GetProperty("name").GetString();
                                EventData data;
                                if (!eventDatas.TryGetValue(name, out data)) eventDatas[name] = data = new EventData(name);
                                var ev = new Event(e.TryGetProperty("time", out v) ? v.GetSingle() : 0f, data);
                                if (e.TryGetProperty("int", out v)) ev.Int = v.GetInt32();
                                if (e.TryGetProperty("float", out v)) ev.Float = v.GetSingle();
                                if (e.TryGetProperty("string", out v)) ev.String = v.GetString();
                                events.Add(ev);
                            }
                        animations[a.Name] = new Animation(a.Name, duration, events);
                    }
            }
            return new SkeletonData(animations);
        }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public float timeScale = 1f;

        [NonSerialized] AnimationState _state;
        [NonSerialized] SkeletonAnimation _stateOwner; // a copied component makes its own state
        [NonSerialized] SkeletonDataAsset _boundAsset;

        public AnimationState state
        {
            get
            {
                if (_state == null || !ReferenceEquals(_stateOwner, this))
                {
                    _stateOwner = this;
                    _boundAsset = skeletonDataAsset;
                    _state = new AnimationState(new AnimationStateData(DataOf(skeletonDataAsset)));
                }
                else if (!ReferenceEquals(_boundAsset, skeletonDataAsset))
                {
                    // The asset was set after the state was made (e.g. AddComponent then a field set): play from it.
                    _boundAsset = skeletonDataAsset;
                    _state.Data.SkeletonData = DataOf(skeletonDataAsset);
                }
                return _state;
            }
        }

        static SkeletonData DataOf(SkeletonDataAsset asset)
        {
            return asset == null ? null : asset.GetSkeletonData(true);
        }

        void Awake() { var s = state; }

        /// <summary>
        /// Only the animation clock and its events advance here, with no skeleton posed, whereas
        /// spine-unity also applies the state to the skeleton.
        /// </summary>
        void Update() { state.Update(Time.deltaTime * timeScale); }
    }
}
