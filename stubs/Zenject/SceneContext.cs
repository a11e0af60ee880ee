// Small working replacement for the Zenject dependency-injection library, written from this project's calls.
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// Covers the scene's objects outside any GameObjectContext; its bindings are the fallback of them all.
    /// </summary>
    [DefaultExecutionOrder(-9999)]
    public class SceneContext : Context
    {
        internal override IEnumerable<GameObject> Hierarchy()
        {
            return EngineLoop.AllObjects;
        }

        protected override DiContainer ParentContainer()
        {
            return null;
        }
    }
}
