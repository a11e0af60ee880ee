// Small working replacement for the DOTween tweening library, written from this project's calls.
namespace DG.Tweening
{
    /// <summary>
    /// A tween advanced once per frame until its duration has passed.
    /// </summary>
    public abstract class Tween
    {
        public object target;
        protected readonly float duration;

        private float elapsed;
        private bool started;
        private bool complete;

        protected Tween(float duration)
        {
            this.duration = duration;
        }

        public bool IsComplete()
        {
            return complete;
        }

        internal void Advance(float deltaTime)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed = System.Math.Min(elapsed + deltaTime, duration);
            Evaluate(elapsed);
            complete = elapsed >= duration;
        }

        /// <summary>Reads the start value, on the tween's first update.</summary>
        protected abstract void Startup();

        protected abstract void Evaluate(float elapsed);
    }

    public abstract class Tweener : Tween
    {
        protected Tweener(float duration) : base(duration)
        {
        }
    }
}
