// Stand-in for Spine's Unity runtime (namespace Spine.Unity): the SkeletonAnimation component with the
// helper calls the game's scripts make on it, and SkeletonAnimation_Init, which makes a skeleton inside a
// FairyGUI GGraph. Animations advance on EngineHost.onFrame; nothing is rendered.
using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        static readonly List<SkeletonAnimation> playing = new List<SkeletonAnimation>();
        static bool hooked;

        public float timeScale = 1f;
        public GGraph graph;
        public GoWrapper wrapper = new GoWrapper();
        public Skeleton skeleton = new Skeleton();
        public Spine.AnimationState state = new Spine.AnimationState();

        public Skeleton Skeleton { get { return skeleton; } }

        internal void StartPlaying()
        {
            if (!hooked)
            {
                hooked = true;
                EngineHost.onFrame += StepAll;
            }
            playing.Add(this);
        }

        void OnDestroy()
        {
            playing.Remove(this);
        }

        static void StepAll()
        {
            float delta = EngineHost.frameTime * Time.timeScale;
            foreach (SkeletonAnimation sa in playing.ToArray())
            {
                sa.state.Update(delta * sa.timeScale);
            }
        }

        public TrackEntry setAnimationForTrack(int trackIndex, string animationName, bool loop = false, float delay = 0f)
        {
            TrackEntry entry = state.SetAnimation(trackIndex, animationName, loop);
            entry.Delay = delay;
            return entry;
        }

        /// <summary>Plays an animation and returns its length.</summary>
        public float setAnimation(string animationName, bool loop = false, int trackIndex = 0, float delay = 0f)
        {
            return setAnimationForTrack(trackIndex, animationName, loop, delay).Animation.Duration;
        }

        /// <summary>Plays the animations one after another on track 0; with loop the series starts again after the last.</summary>
        public void runSeriesAnimation(string[] animationNames, float delay = 0f, bool loop = false)
        {
            if (animationNames == null || animationNames.Length == 0) return;
            TrackEntry last = setAnimationForTrack(0, animationNames[0], false, delay);
            for (int i = 1; i < animationNames.Length; i++)
            {
                last = state.AddAnimation(0, animationNames[i], false, 0f);
            }
            if (loop)
            {
                last.Complete += entry =>
                {
                    if (state.GetCurrent(0) == entry) runSeriesAnimation(animationNames, 0f, true);
                };
            }
        }

        /// <summary>Plays an animation once and takes the graph away when it ends; returns the time until then.</summary>
        public float runRemoveActionByAnimation(string animationName, float delay = 0f, bool dispose = true)
        {
            TrackEntry entry = setAnimationForTrack(0, animationName, false, delay);
            entry.Complete += e =>
            {
                if (graph == null) return;
                if (dispose) graph.Dispose();
                else graph.RemoveFromParent();
            };
            return delay + entry.Animation.Duration;
        }

        public void clearTrack(int trackIndex)
        {
            state.ClearTrack(trackIndex);
        }

        public void clearTracks()
        {
            state.ClearTracks();
        }

        public Bone getBoneByName(string boneName)
        {
            return skeleton.FindBone(boneName);
        }

        public Slot getSlotByName(string slotName)
        {
            return skeleton.FindSlot(slotName);
        }

        public Vector2 getBonePosition(GObject target, string boneName)
        {
            return getBonePosition(target, skeleton.FindBone(boneName));
        }

        /// <summary>Where the bone is, in the space of the target's parent (Spine's y axis points up, FairyGUI's down).</summary>
        public Vector2 getBonePosition(GObject target, Bone bone)
        {
            Vector2 local = new Vector2(bone.WorldX, -bone.WorldY);
            if (graph == null) return local;
            if (target == null || target.parent == graph.parent || target.parent == null)
            {
                return new Vector2(graph.x + local.x, graph.y + local.y);
            }
            return graph.TransformPoint(local, target.parent);
        }
    }

    public static class SkeletonAnimation_Init
    {
        static readonly Dictionary<string, SkeletonData> loaded = new Dictionary<string, SkeletonData>();

        /// <summary>
        /// Makes the skeleton named skeletonName inside the given graph, or inside a new one. Its data
        /// is the JSON export Resources/Spine/&lt;skeletonName&gt;, where there is one.
        /// </summary>
        public static SkeletonAnimation getSkeletonAnimationGGraph(string skeletonName, float scale = 1f, GGraph graph = null)
        {
            GameObject go = new GameObject(skeletonName);
            // In the game the object hangs under FairyGUI's stage, which outlives scene loads.
            UnityEngine.Object.DontDestroyOnLoad(go);
            SkeletonAnimation sa = go.AddComponent<SkeletonAnimation>();
            sa.graph = graph != null ? graph : new GGraph();
            SkeletonData data;
            if (!loaded.TryGetValue(skeletonName, out data))
            {
                TextAsset json = Resources.Load<TextAsset>("Spine/" + skeletonName);
                data = json == null ? null : SkeletonData.FromJson(json.text);
                loaded[skeletonName] = data;
            }
            sa.state.skeletonData = data;
            sa.StartPlaying();
            return sa;
        }
    }
}

namespace Spine.Unity.Modules
{
    // Imported by the game's scripts, which take nothing from it; a namespace exists for another
    // assembly only if it holds a type.
    internal static class NamespaceMarker { }
}
