// Small working replacement for the Zenject dependency-injection library, written from this project's calls.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// Covers its own hierarchy; types its installers do not bind come from the scene context.
    /// </summary>
    [DefaultExecutionOrder(-9998)]
    public class GameObjectContext : Context
    {
        internal override IEnumerable<GameObject> Hierarchy()
        {
            return GetComponentsInChildren<Transform>(true).Select(t => t.gameObject);
        }

        protected override DiContainer ParentContainer()
        {
            SceneContext scene = FindObjectOfType<SceneContext>();
            return scene != null ? scene.Container : null;
        }
    }
}
