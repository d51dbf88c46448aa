// Stand-in for Spine.Unity's SkeletonAnimation (Spine runtime for Unity, not rebuilt): `state` is never
// null and keeps the tracks set on it; nothing is rendered.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState state = new Spine.AnimationState();

        /// <summary>A clone gets its own state instead of sharing the original's.</summary>
        protected virtual void Awake()
        {
            state = new Spine.AnimationState();
        }

        public void ClearState()
        {
            state.ClearTracks();
        }
    }
}
