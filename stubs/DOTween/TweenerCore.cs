// Small working replacement for the DOTween tweening library, written from this project's calls.
using DG.Tweening.Plugins.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T value);

    /// <summary>
    /// A tween of a T1 value towards a T2 end value, computed by its plugin with plugOptions.
    /// </summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        public TPlugOptions plugOptions;

        private readonly ABSTweenPlugin<T1, T2, TPlugOptions> plugin;
        private readonly DOGetter<T1> getter;
        private readonly DOSetter<T1> setter;
        private readonly T2 endValue;
        private T1 startValue;

        internal TweenerCore(ABSTweenPlugin<T1, T2, TPlugOptions> plugin, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration) : base(duration)
        {
            this.plugin = plugin;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
        }

        protected override void Startup()
        {
            startValue = getter();
        }

        protected override void Evaluate(float elapsed)
        {
            setter(plugin.Evaluate(plugOptions, startValue, endValue, elapsed, duration));
        }
    }
}
