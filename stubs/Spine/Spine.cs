// Stands in for the Spine runtime (namespace Spine): animation names, durations and timed events, played by AnimationState.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton { }
    public class AtlasPage { }

    public class EventData
    {
        public string Name { get; private set; }
        public int Int;
        public float Float;
        public string String;
        public EventData(string name) { Name = name; }
    }

    public class Event
    {
        public EventData Data { get; private set; }
        public float Time { get; private set; }
        public int Int;
        public float Float;
        public string String;
        public Event(float time, EventData data) { Time = time; Data = data; Int = data.Int; Float = data.Float; String = data.String; }
    }

    public class Animation
    {
        public string Name { get; private set; }
        public float Duration { get; private set; }
        // Sorted by time.
        internal readonly List<Event> Events;
        public Animation(string name, float duration, List<Event> events)
        {
            Name = name; Duration = duration;
            Events = events ?? new List<Event>();
            Events.Sort((a, b) => a.Time.CompareTo(b.Time));
        }
    }

    // The animations of one skeleton. A blank one (a placeholder's) has every animation: 1 s, no events.
    public class SkeletonData
    {
        readonly Dictionary<string, Animation> animations;
        public SkeletonData(Dictionary<string, Animation> animations) { this.animations = animations; }
        public bool IsBlank { get { return animations == null; } }

        public Animation FindAnimation(string animationName)
        {
            if (animationName == null) throw new ArgumentNullException("animationName");
            Animation a;
            if (animations == null) return new Animation(animationName, 1f, null);
            return animations.TryGetValue(animationName, out a) ? a : null;
        }
    }

    public class AnimationStateData
    {
        readonly Dictionary<string, float> mixes = new Dictionary<string, float>();
        public SkeletonData SkeletonData { get; internal set; }
        public AnimationStateData(SkeletonData skeletonData) { SkeletonData = skeletonData; }

        // Crossfade times are recorded only: nothing here is drawn. Unknown names throw, as in Spine.
        public void SetMix(string fromName, string toName, float duration)
        {
            Find(fromName); Find(toName);
            mixes[fromName + "\n" + toName] = duration;
        }

        internal Animation Find(string name)
        {
            var a = (SkeletonData ?? new SkeletonData(null)).FindAnimation(name);
            if (a == null) throw new ArgumentException("Animation not found: " + name, "animationName");
            return a;
        }
    }

    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public Animation Animation { get; internal set; }
        public bool Loop;
        public float TimeScale = 1f;
        internal double time, last = -1; // track time now and when last applied (-1: never)
        public float TrackTime { get { return (float)time; } }
        // A non-looping entry is complete once played through; a looping one after its first loop.
        public bool IsComplete { get { return time >= Animation.Duration; } }
        public override string ToString() { return Animation.Name; }
    }

    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
        public event TrackEntryEventDelegate Event;

        public float TimeScale = 1f;
        public AnimationStateData Data { get; private set; }
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(AnimationStateData data) { Data = data; }

        // Starts the animation from its beginning on the track, replacing what played there (whose events stop).
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { TrackIndex = trackIndex, Animation = Data.Find(animationName), Loop = loop };
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        // Advances every track by delta * TimeScale * entry.TimeScale, then fires the events passed, in time order;
        // a looping entry fires its events on every loop, a non-looping one only up to its end.
        public void Update(float delta)
        {
            var fired = new List<KeyValuePair<TrackEntry, Event>>();
            foreach (var entry in tracks.ToArray())
            {
                if (entry == null) continue;
                double lo = entry.last, hi = entry.time + (double)delta * TimeScale * entry.TimeScale;
                entry.time = hi;
                entry.last = hi;
                double d = entry.Animation.Duration;
                if (entry.Loop && d > 0)
                {
                    for (long k = Math.Max(0, (long)Math.Floor(lo / d)); k <= (long)Math.Floor(hi / d); k++)
                        foreach (var e in entry.Animation.Events)
                        {
                            double t = k * d + e.Time;
                            if (t > lo && t <= hi) fired.Add(new KeyValuePair<TrackEntry, Event>(entry, e));
                        }
                }
                else
                {
                    foreach (var e in entry.Animation.Events)
                        if (e.Time > lo && e.Time <= hi && e.Time <= d) fired.Add(new KeyValuePair<TrackEntry, Event>(entry, e));
                }
            }
            // Events already passed are all delivered, even when a handler sets a new animation.
            foreach (var f in fired)
                if (Event != null) Event(f.Key, f.Value);
        }
    }
}
