// Small working replacement for the DOTween tweening library, written from this project's calls.
namespace DG.Tweening.Plugins.Core
{
    /// <summary>
    /// Computes a tween's value at a given elapsed time.
    /// </summary>
    public abstract class ABSTweenPlugin<T1, T2, TPlugOptions>
    {
        public abstract T1 Evaluate(TPlugOptions options, T1 startValue, T2 endValue, float elapsed, float duration);
    }
}
