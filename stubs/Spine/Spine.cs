// Part of the plain stand-in of the Spine runtime (not Spine): animation tracks that only keep time.
using UnityEngine;

namespace Spine
{
    /// <summary>An animation playing on a track.</summary>
    public class TrackEntry
    {
        public string animationName;
        public bool loop;
        public float trackTime;
    }

    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    /// <summary>One track; there is no skeleton data, so every animation lasts Duration seconds.</summary>
    public class AnimationState
    {
        public const float Duration = 0.5f;
        public event TrackEntryDelegate Complete;
        public TrackEntry Current { get; private set; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Current = new TrackEntry { animationName = animationName, loop = loop };
            return Current;
        }

        public void ClearTracks()
        {
            Current = null;
        }

        /// <summary>Advances the track; each time it reaches its end Complete is raised, and a non-looping one ends.</summary>
        public void Update(float deltaTime)
        {
            TrackEntry entry = Current;
            if (entry == null) return;
            entry.trackTime += deltaTime;
            if (entry.trackTime < Duration) return;
            entry.trackTime -= Duration;
            if (!entry.loop) Current = null;
            if (Complete != null) Complete(entry);
        }
    }
}

namespace Spine.Unity
{
    /// <summary>A skeleton whose animation state runs with the frames.</summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        readonly AnimationState state = new AnimationState();
        public AnimationState AnimationState { get { return state; } }

        void Update()
        {
            state.Update(Time.deltaTime);
        }
    }
}
