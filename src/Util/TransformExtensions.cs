/*
 * Exposes a Transform's children as a lazily evaluated sequence, usable with foreach or LINQ.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Util
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Direct children only, in sibling order.
        /// </summary>
        public static IEnumerable<Transform> GetChildren(this Transform transform)
        {
            // childCount is reread on every step, so detaching a child during enumeration shifts
            // the indices and skips the next child.
            for (int i = 0; i < transform.childCount; i++)
            {
                yield return transform.GetChild(i);
            }
        }
    }
}
