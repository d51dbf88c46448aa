// Stand-in for Spine.Unity's SkeletonDataAsset, SkeletonRenderer and SkeletonAnimation (Spine runtime for
// Unity, not rebuilt): `state` is never null and keeps the tracks set on it; nothing is rendered.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName = "default";

        public virtual void ClearState()
        {
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        public Spine.AnimationState state = new Spine.AnimationState();
        public bool loop;
        public float timeScale = 1f;

        /// <summary>The animation on track 0; setting it plays that animation there (looping when loop is set).</summary>
        public string AnimationName
        {
            get
            {
                Spine.TrackEntry entry = state.GetCurrent(0);
                return entry == null || entry.Animation == null ? null : entry.Animation.Name;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    state.ClearTrack(0);
                }
                else
                {
                    state.SetAnimation(0, value, loop);
                }
            }
        }

        /// <summary>A clone gets its own state instead of sharing the original's.</summary>
        protected virtual void Awake()
        {
            state = new Spine.AnimationState();
        }

        public override void ClearState()
        {
            state.ClearTracks();
        }
    }
}
