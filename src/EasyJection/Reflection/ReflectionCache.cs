/*
 * Lazily builds and keeps one reflected description per type through a replaceable factory. Reads
 * through the indexer or GetClass create an entry on a miss, Remove drops one entry without
 * disposing it, and Clear disposes every entry before emptying the cache.
 */
using System;
using System.Collections.Generic;

namespace EasyJection.Reflection
{
    public class ReflectionCache : IReflectionCache
    {
        private Dictionary<Type, IReflectedData> reflects;

        public IReflectedData this[Type type]
        {
            get => GetClass(type);
        }

        public IReflectionFactory reflectionFactory
        {
            get;
            set;
        }

        public ReflectionCache()
        {
            reflects = new Dictionary<Type, IReflectedData>();
            // Virtual call inside the constructor: an override runs before any derived constructor
            // body, so it cannot rely on state set there.
            reflectionFactory = ReflectionFactoryProvider();
        }

        public void Add(Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            // A type already present is left as is, so Add never rebuilds or replaces an entry.
            if (!Contains(type))
                AddUnique(type);
        }

        private IReflectedData AddUnique(Type type)
        {
            IReflectedData result = reflectionFactory.Create(type);
            reflects.Add(type, result);

            return result;
        }

        public void Remove(Type type)
        {
            if (Contains(type))
                reflects.Remove(type);
        }

        public IReflectedData GetClass(Type type)
        {
            // A miss builds, stores and returns the entry in one step, so the first read of a type
            // runs the full reflection pass.
            if (!Contains(type))
                return AddUnique(type);

            return reflects[type];
        }

        public bool Contains(Type type)
        {
            return reflects.ContainsKey(type);
        }

        protected virtual IReflectionFactory ReflectionFactoryProvider()
        {
            return new ReflectionFactory();
        }

        public void Clear()
        {
            foreach (var kv in reflects)
                kv.Value.Dispose();

            reflects.Clear();
        }
    }
}
