// Stand-in for DOTween's audio fade: the volume moves frame by frame in scaled time, then OnComplete runs.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        internal TweenCallback onComplete;
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this AudioSource source, float endValue, float duration)
        {
            Tweener t = new Tweener();
            float start = source.volume, played = 0;
            Host.updaters.Add(() =>
            {
                if (!source) return false;
                played += Time.deltaTime;
                // The volume moves linearly here, where DOTween's default ease is OutQuad.
                source.volume = start + (endValue - start) * Mathf.Clamp01(played / duration);
                if (played < duration) return true;
                if (t.onComplete != null) t.onComplete();
                return false;
            });
            return t;
        }
    }
}
