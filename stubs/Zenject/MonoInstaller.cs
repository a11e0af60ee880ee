// Small working replacement for the Zenject dependency-injection library, written from this project's calls.
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// Adds bindings to the container of the context that lists it.
    /// </summary>
    public class MonoInstaller : MonoBehaviour
    {
        protected DiContainer Container { get; private set; }

        public virtual void InstallBindings()
        {
        }

        internal void Install(DiContainer container)
        {
            Container = container;
            InstallBindings();
        }
    }
}
