// Stand-in for the Spine runtime the scripts use: no skeletons are drawn; an animation that does not
// loop completes after a fixed stand-in length of scaled time (times timeScale) and raises Complete once.
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
        public event CompleteDelegate Complete;
        internal void RaiseComplete() { if (Complete != null) Complete(this, 0, 1); }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject { }

    public class SkeletonAnimation : MonoBehaviour
    {
        public const float StandInLength = 0.5f;
        public string AnimationName = string.Empty;
        public bool loop;
        public float timeScale = 1;
        public Spine.AnimationState state;
        float played;
        bool completed;

        void Awake() { if (state == null) Initialize(false); }

        /// <summary>As spine-unity does, makes a fresh state and starts AnimationName from its beginning.</summary>
        public void Initialize(bool overwrite)
        {
            state = new Spine.AnimationState();
            played = 0;
            completed = false;
        }

        void Update()
        {
            if (loop || completed || string.IsNullOrEmpty(AnimationName)) return;
            played += Time.deltaTime * timeScale;
            if (played < StandInLength) return;
            completed = true;
            state.RaiseComplete();
        }
    }
}
