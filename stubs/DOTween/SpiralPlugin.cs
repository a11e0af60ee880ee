// Small working replacement for the DOTween tweening library, written from this project's calls.
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public enum SpiralMode
    {
        /// <summary>The radius grows for the whole tween.</summary>
        Expand,
        /// <summary>The radius grows for the first half and shrinks back to zero in the second.</summary>
        ExpandThenContract
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct SpiralOptions
    {
        public SpiralMode mode;
        public float speed;
        public float frequency;
        public float depth;
        public bool snapping;
    }
}

namespace DG.Tweening.Plugins
{
    /// <summary>
    /// Moves a position around an axis (the end value) from its start: the radius grows one unit per
    /// second, it turns frequency * speed revolutions and moves depth along the axis over the tween.
    /// </summary>
    public class SpiralPlugin : ABSTweenPlugin<Vector3, Vector3, SpiralOptions>
    {
        private static SpiralPlugin instance;

        public static SpiralPlugin Get()
        {
            if (instance == null) instance = new SpiralPlugin();
            return instance;
        }

        public override Vector3 Evaluate(SpiralOptions options, Vector3 startValue, Vector3 axis, float elapsed, float duration)
        {
            Vector3 direction = axis.normalized;
            Vector3 side = Vector3.Cross(direction, Vector3.up);
            if (side.magnitude < 1e-4f) side = Vector3.Cross(direction, Vector3.right);
            side = side.normalized;
            Vector3 up = Vector3.Cross(direction, side);

            float fraction = duration > 0 ? elapsed / duration : 1;
            float radius = options.mode == SpiralMode.Expand ? elapsed : Mathf.Min(elapsed, duration - elapsed);
            float angle = 2 * Mathf.PI * options.frequency * options.speed * fraction;

            Vector3 position = startValue + (side * Mathf.Cos(angle) + up * Mathf.Sin(angle)) * radius + direction * (options.depth * fraction);
            if (options.snapping) position = new Vector3(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y), Mathf.RoundToInt(position.z));
            return position;
        }
    }
}
