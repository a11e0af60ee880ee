using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    /// <summary>
    /// Shortcuts that rely on the spiral plugin.
    /// </summary>
    public static class DOTweenProShortcuts
    {
        /// <summary>
        /// Creates a SpiralPlugin once, on first use of this class, before any DOSpiral call runs.
        /// </summary>
        static DOTweenProShortcuts()
        {
            SpiralPlugin plugin = new SpiralPlugin();
        }
        
        #region Transform

        /// <summary>Applies a spiral tween motion to the transform's localPosition</summary>
        /// <param name="duration">The duration of the tween</param>
        /// <param name="axis">The axis around which to spiral (default: Vector3.forward)</param>
        /// <param name="mode">The spiral mode</param>
        /// <param name="speed">How fast the spiral should spin around in the chosen amount of time (default: 1)</param>
        /// <param name="frequency">Frequency of each revolution</param>
        /// <param name="depth">Offset of the end value on the given axis</param>
        /// <param name="snapping">If TRUE the tween will smoothly snap all values to integers</param>
        public static Tweener DOSpiral(this Transform target, float duration, Vector3? axis = null, SpiralMode mode = SpiralMode.Expand, float speed = 1, float frequency = 10, float depth = 0, bool snapping = false)
        {
            // A speed of about zero would give no spin, so it falls back to the default of 1.
            if (Mathf.Approximately(speed, 0)) speed = 1;
            // A null or zero axis has no direction to spiral around, so both fall back to
            // Vector3.forward.
            if (axis == null || axis == Vector3.zero) axis = Vector3.forward;

            // The axis is passed as the tween's end value, and the spiral settings go into
            // plugOptions below. SetTarget ties the tween to the transform.
            TweenerCore<Vector3, Vector3, SpiralOptions> t = DOTween.To(SpiralPlugin.Get(), () => target.localPosition, x => target.localPosition = x, axis.Value, duration).SetTarget(target);
            t.plugOptions.mode = mode;
            t.plugOptions.speed = speed;
            t.plugOptions.frequency = frequency;
            t.plugOptions.depth = depth;
            t.plugOptions.snapping = snapping;
            return t;
        }

        #endregion
    }
}
