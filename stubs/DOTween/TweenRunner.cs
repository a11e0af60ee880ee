// Small working replacement for the DOTween tweening library, written from this project's calls.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    /// <summary>
    /// Hidden object, made on first use, that advances the running tweens every frame.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner instance;
        private readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (instance == null) instance = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            instance.tweens.Add(tween);
        }

        private void Update()
        {
            foreach (Tween tween in tweens.ToArray()) tween.Advance(Time.deltaTime);
            tweens.RemoveAll(tween => tween.IsComplete());
        }
    }
}
