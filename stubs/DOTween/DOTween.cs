// Small working replacement for the DOTween tweening library, written from this project's calls.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>
        /// Starts a tween that the plugin drives from the getter's current value towards endValue.
        /// </summary>
        public static TweenerCore<T1, T2, TPlugOptions> To<T1, T2, TPlugOptions>(ABSTweenPlugin<T1, T2, TPlugOptions> plugin, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration)
        {
            var tween = new TweenerCore<T1, T2, TPlugOptions>(plugin, getter, setter, endValue, duration);
            TweenRunner.Add(tween);
            return tween;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetTarget<T>(this T tween, object target) where T : Tween
        {
            tween.target = target;
            return tween;
        }
    }
}
