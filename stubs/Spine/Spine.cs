// Stand-in for the Spine runtime (Esoteric Software), namespace Spine: AnimationState with its tracks,
// TrackEntry, Animation, Event, Skeleton, Bone and Slot. No skeleton data is read and nothing is
// drawn: every named animation lasts Animation.DefaultDuration, plays on its track on the frame loop
// and fires Complete at the end of each loop. No Event fires, as no animation carries event keys.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        /// <summary>Length given to every animation, as no skeleton data says how long one is.</summary>
        public const float DefaultDuration = 0.5f;

        public string Name { get; private set; }
        public float Duration { get; private set; }

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }
    }

    public class EventData
    {
        public string Name { get; private set; }
    }

    public class Event
    {
        public EventData Data { get; private set; }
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
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        static TrackEntry NewEntry(int trackIndex, string animationName, bool loop)
        {
            return new TrackEntry { Animation = new Animation(animationName, Animation.DefaultDuration), AnimationEnd = Animation.DefaultDuration, Loop = loop };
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
