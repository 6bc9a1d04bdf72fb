// Stand-in for the Spine runtime (Esoteric Software), namespace Spine: AnimationState with its tracks,
// TrackEntry, Animation, Event, SkeletonData, Skeleton, Bone and Slot. Nothing is drawn: a named
// animation plays on its track on the frame loop, fires the events its skeleton data keys on it as
// its time passes them and Complete at the end of each loop. A skeleton's data, where there is any,
// is Spine's JSON export (SkeletonData.FromJson); an animation that no data holds lasts
// Animation.DefaultDuration and carries no event keys.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Spine
{
    public class Animation
    {
        /// <summary>Length given to every animation, as no skeleton data says how long one is.</summary>
        public const float DefaultDuration = 0.5f;

        public string Name { get; private set; }
        public float Duration { get; private set; }
        /// <summary>The event keys, by time.</summary>
        internal readonly List<Event> events = new List<Event>();

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }
    }

    public class EventData
    {
        public string Name { get; private set; }

        public EventData(string name)
        {
            Name = name;
        }
    }

    public class Event
    {
        public EventData Data { get; private set; }
        public float Time { get; private set; }
        public int Int;
        public float Float;
        public string String;

        public Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }

        public override string ToString()
        {
            return Data.Name;
        }
    }

    /// <summary>
    /// A skeleton's animations as Spine's JSON export gives them: "animations" by name, each a set of
    /// timelines whose keys carry a "time" (an animation lasts until its last key) and an "events"
    /// timeline of {"time", "name", "int", "float", "string"}.
    /// </summary>
    public class SkeletonData
    {
        readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

        public Animation FindAnimation(string animationName)
        {
            Animation animation;
            animations.TryGetValue(animationName, out animation);
            return animation;
        }

        public static SkeletonData FromJson(string json)
        {
            SkeletonData data = new SkeletonData();
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                JsonElement list;
                if (!document.RootElement.TryGetProperty("animations", out list))
                {
                    return data;
                }
                foreach (JsonProperty a in list.EnumerateObject())
                {
                    Animation animation = new Animation(a.Name, LastKeyTime(a.Value));
                    JsonElement keys;
                    if (a.Value.TryGetProperty("events", out keys))
                    {
                        foreach (JsonElement key in keys.EnumerateArray())
                        {
                            JsonElement v;
                            Event e = new Event(key.TryGetProperty("time", out v) ? v.GetSingle() : 0f, new EventData(key.GetProperty("name").GetString()));
                            if (key.TryGetProperty("int", out v)) e.Int = v.GetInt32();
                            if (key.TryGetProperty("float", out v)) e.Float = v.GetSingle();
                            if (key.TryGetProperty("string", out v)) e.String = v.GetString();
                            animation.events.Add(e);
                        }
                        animation.events.Sort((x, y) => x.Time.CompareTo(y.Time));
                    }
                    data.animations[a.Name] = animation;
                }
            }
            return data;
        }

        static float LastKeyTime(JsonElement e)
        {
            float last = 0f;
            if (e.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    last = Math.Max(last, p.Name == "time" && p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetSingle() : LastKeyTime(p.Value));
                }
            }
            else if (e.ValueKind == JsonValueKind.Array)
            {
                foreach (JsonElement item in e.EnumerateArray())
                {
                    last = Math.Max(last, LastKeyTime(item));
                }
            }
            return last;
        }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop;
        public float Delay;
        public float TrackTime;
        public float Alpha = 1f;
        public float AnimationEnd;

        internal int completedLoops;
        internal TrackEntry next;
        internal float nextStart;

        public event AnimationState.TrackEntryDelegate Complete;
        public event AnimationState.TrackEntryEventDelegate Event;

        internal void OnComplete()
        {
            if (Complete != null) Complete(this);
        }

        internal void OnEvent(Spine.Event e)
        {
            if (Event != null) Event(this, e);
        }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        /// <summary>The skeleton's data, or null when it has none.</summary>
        internal SkeletonData skeletonData;

        TrackEntry NewEntry(int trackIndex, string animationName, bool loop)
        {
            Animation animation = skeletonData == null ? null : skeletonData.FindAnimation(animationName);
            if (animation == null) animation = new Animation(animationName, Animation.DefaultDuration);
            return new TrackEntry { Animation = animation, AnimationEnd = animation.Duration, Loop = loop };
        }

        /// <summary>The event keys that the entry's time passes from from to to: [from, to), loops unrolled.</summary>
        bool FireEvents(int trackIndex, TrackEntry entry, float from, float to)
        {
            List<Spine.Event> events = entry.Animation.events;
            float duration = entry.Animation.Duration;
            if (events.Count == 0) return true;
            int lastLoop = duration > 0f ? (int)(to / duration) : 0;
            if (!entry.Loop) lastLoop = 0;
            for (int loop = duration > 0f ? (int)(from / duration) : 0; loop <= lastLoop; loop++)
            {
                foreach (Spine.Event e in events)
                {
                    float t = loop * duration + e.Time;
                    if (t < from || t >= to) continue;
                    entry.OnEvent(e);
                    if (Event != null) Event(entry, e);
                    if (GetCurrent(trackIndex) != entry) return false;
                }
            }
            return true;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = NewEntry(trackIndex, animationName, loop);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Queues an animation after the last one of the track; a delay of 0 or less counts from that one's end.</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last;
            if (!tracks.TryGetValue(trackIndex, out last))
            {
                TrackEntry first = SetAnimation(trackIndex, animationName, loop);
                first.Delay = delay;
                return first;
            }
            while (last.next != null) last = last.next;
            TrackEntry entry = NewEntry(trackIndex, animationName, loop);
            last.next = entry;
            last.nextStart = delay > 0f ? delay : last.Animation.Duration + delay;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            tracks.TryGetValue(trackIndex, out entry);
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            tracks.Remove(trackIndex);
        }

        public void ClearTracks()
        {
            tracks.Clear();
        }

        public void Update(float delta)
        {
            foreach (int trackIndex in new List<int>(tracks.Keys))
            {
                TrackEntry entry;
                if (!tracks.TryGetValue(trackIndex, out entry)) continue;
                float d = delta;
                if (entry.Delay > 0f)
                {
                    entry.Delay -= d;
                    if (entry.Delay > 0f) continue;
                    d = -entry.Delay;
                    entry.Delay = 0f;
                }
                entry.TrackTime += d;
                if (!FireEvents(trackIndex, entry, entry.TrackTime - d, entry.TrackTime)) continue;
                float duration = entry.Animation.Duration;
                while (duration > 0f && entry.TrackTime >= duration * (entry.completedLoops + 1) && (entry.Loop || entry.completedLoops == 0))
                {
                    entry.completedLoops++;
                    entry.OnComplete();
                    if (Complete != null) Complete(entry);
                    if (GetCurrent(trackIndex) != entry) break;
                }
                if (GetCurrent(trackIndex) == entry && entry.next != null && entry.TrackTime >= entry.nextStart)
                {
                    TrackEntry next = entry.next;
                    next.TrackTime = entry.TrackTime - entry.nextStart;
                    tracks[trackIndex] = next;
                }
            }
        }
    }

    public class Bone
    {
        public float Rotation;
        public float ScaleX = 1f;
        public float ScaleY = 1f;
        public float WorldX;
        public float WorldY;
    }

    public class Slot
    {
        public float A = 1f;
    }

    /// <summary>Bones and slots are made on first look-up, at the setup pose, since no skeleton data lists them.</summary>
    public class Skeleton
    {
        public float A = 1f;

        readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        public Bone FindBone(string boneName)
        {
            Bone bone;
            if (!bones.TryGetValue(boneName, out bone))
            {
                bone = new Bone();
                bones[boneName] = bone;
            }
            return bone;
        }

        public Slot FindSlot(string slotName)
        {
            Slot slot;
            if (!slots.TryGetValue(slotName, out slot))
            {
                slot = new Slot();
                slots[slotName] = slot;
            }
            return slot;
        }

        /// <summary>No skeleton data holds skins, so there is none to put on.</summary>
        public void SetSkin(string skinName)
        {
        }

        public void SetToSetupPose()
        {
            foreach (Bone bone in bones.Values)
            {
                bone.Rotation = 0f;
                bone.ScaleX = 1f;
                bone.ScaleY = 1f;
                bone.WorldX = 0f;
                bone.WorldY = 0f;
            }
            foreach (Slot slot in slots.Values) slot.A = 1f;
        }
    }
}
