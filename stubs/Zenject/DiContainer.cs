// Small working replacement for the Zenject dependency-injection library, written from this project's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// Bindings of one context, resolved by parameter type when an [Inject] method is called.
    /// Types it does not bind are asked of the parent container.
    /// </summary>
    public class DiContainer
    {
        private readonly Context context;
        private readonly DiContainer parent;
        private readonly Dictionary<Type, Func<MonoBehaviour, object>> bindings = new Dictionary<Type, Func<MonoBehaviour, object>>();

        internal DiContainer(Context context, DiContainer parent)
        {
            this.context = context;
            this.parent = parent;
        }

        public BindingBuilder<T> Bind<T>()
        {
            return new BindingBuilder<T>(this);
        }

        internal void Add(Type type, Func<MonoBehaviour, object> provider)
        {
            bindings[type] = provider;
        }

        internal object Resolve(Type type, MonoBehaviour injectee)
        {
            if (bindings.TryGetValue(type, out Func<MonoBehaviour, object> provider)) return provider(injectee);
            if (parent != null) return parent.Resolve(type, injectee);
            throw new InvalidOperationException("Nothing is bound to " + type.Name + " for " + injectee.name);
        }

        /// <summary>
        /// Calls every [Inject] method of the target, base classes first.
        /// </summary>
        internal void Inject(MonoBehaviour target)
        {
            var types = new List<Type>();
            for (Type type = target.GetType(); type != null; type = type.BaseType) types.Insert(0, type);

            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (MethodInfo method in types.SelectMany(type => type.GetMethods(flags)))
            {
                if (!method.IsDefined(typeof(InjectAttribute), false)) continue;
                object[] arguments = method.GetParameters().Select(p => Resolve(p.ParameterType, target)).ToArray();
                method.Invoke(target, arguments);
            }
        }

        internal Component FindInHierarchy(Type type, bool includeInactive)
        {
            foreach (GameObject gameObject in context.Hierarchy())
            {
                if (!includeInactive && !gameObject.activeInHierarchy) continue;
                Component found = gameObject.GetComponent(type);
                if (found != null) return found;
            }
            throw new InvalidOperationException("No " + type.Name + " in the hierarchy of " + context.name);
        }

        internal static Component FindSibling(Type type, MonoBehaviour injectee)
        {
            Component found = injectee.GetComponent(type);
            if (found == null) throw new InvalidOperationException("No " + type.Name + " beside " + injectee.name);
            return found;
        }
    }

    /// <summary>
    /// Says where the bound type's value comes from.
    /// </summary>
    public class BindingBuilder<T>
    {
        private readonly DiContainer container;

        internal BindingBuilder(DiContainer container)
        {
            this.container = container;
        }

        public void FromInstance(T instance)
        {
            container.Add(typeof(T), injectee => instance);
        }

        public void FromComponentInHierarchy(bool includeInactive = true)
        {
            container.Add(typeof(T), injectee => container.FindInHierarchy(typeof(T), includeInactive));
        }

        /// <summary>
        /// The component of the bound type on the injectee's own GameObject.
        /// </summary>
        public void FromComponentSibling()
        {
            container.Add(typeof(T), injectee => DiContainer.FindSibling(typeof(T), injectee));
        }
    }
}
