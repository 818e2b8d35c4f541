using System;
using System.Collections.Generic;
using EasyJection.Binding;

namespace EasyJection
{
    /// <summary>
    /// Which container binds each type, for the hooks, which know only the instance they run on.
    /// </summary>
    public static class Containers
    {
        private static readonly Dictionary<Type, (IContainer, IBindingData)> bound = new Dictionary<Type, (IContainer, IBindingData)>();

        /// <summary>
        /// Null when the exact type is not bound; a subclass of a bound type is not.
        /// </summary>
        public static (IContainer, IBindingData)? Get(Type type)
            => bound.TryGetValue(type, out var entry) ? entry : null;

        /// <summary>
        /// A later binding of the same type replaces the earlier one.
        /// </summary>
        public static void Add(Type type, IContainer container, IBindingData data)
            => bound[type] = (container, data);

        /// <summary>
        /// Removes the entry only while it is still container's.
        /// </summary>
        public static void Remove(Type type, IContainer container)
        {
            if (bound.TryGetValue(type, out var entry) && entry.Item1 == container)
                bound.Remove(type);
        }
    }
}
