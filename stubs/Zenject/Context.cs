// Small working replacement for the Zenject dependency-injection library, written from this project's calls.
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// On Awake, runs its installers and calls the [Inject] methods of every MonoBehaviour it covers,
    /// inactive ones included.
    /// </summary>
    public abstract class Context : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();

        internal DiContainer Container { get; private set; }

        /// <summary>The GameObjects searched by FromComponentInHierarchy.</summary>
        internal abstract IEnumerable<GameObject> Hierarchy();

        protected abstract DiContainer ParentContainer();

        protected void Awake()
        {
            Container = new DiContainer(this, ParentContainer());
            foreach (MonoInstaller installer in Installers) installer.Install(Container);

            foreach (GameObject gameObject in Hierarchy())
            {
                if (OwnerOf(gameObject) != this as GameObjectContext) continue;
                foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>()) Container.Inject(behaviour);
            }
        }

        /// <summary>
        /// The nearest GameObjectContext on the object or above it; null when the scene context covers it.
        /// </summary>
        private static GameObjectContext OwnerOf(GameObject gameObject)
        {
            for (Transform t = gameObject.transform; t != null; t = t.parent)
            {
                GameObjectContext context = t.GetComponent<GameObjectContext>();
                if (context != null) return context;
            }
            return null;
        }
    }
}
