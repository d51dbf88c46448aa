// Stand-in for Spine's runtime AnimationState, TrackEntry and Animation (Spine, not rebuilt): which
// animation is set on which track is stored; nothing is animated.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public Animation(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class TrackEntry
    {
        public Animation Animation;
        public bool Loop;
        public float timeScale = 1f;

        public override string ToString()
        {
            return Animation == null ? "<empty>" : Animation.Name;
        }
    }

    public class AnimationState
    {
        public const string EmptyAnimationName = "<empty>";

        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            // Any name is accepted here, while Spine throws when the skeleton data has no
            // animation of that name.
            TrackEntry entry = new TrackEntry { Animation = new Animation(animationName), Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            // mixDuration is ignored, unlike Spine.
            return SetAnimation(trackIndex, EmptyAnimationName, false);
        }

        public void ClearTracks()
        {
            tracks.Clear();
        }
    }
}
