using System;
using System.Collections.Generic;
using System.Linq;
using EasyJection.Reflection;
using EasyJection.Types;

namespace EasyJection.Binding
{
    /// <summary>
    /// Bindings by type, each registered in Containers so that a hook finds it from an instance.
    /// Every injection creates a new instance of the bound type.
    /// </summary>
    public class Container : Disposable, IContainer
    {
        /// <summary>
        /// A type's members never change, so all containers share one cache.
        /// </summary>
        public static readonly IReflectionCache Reflection = new ReflectionCache();

        private readonly Dictionary<Type, BindingData> bindings = new Dictionary<Type, BindingData>();

        /// <summary>
        /// A type is bound once per container; a second Bind of it throws.
        /// </summary>
        public BindingData Bind<T>()
        {
            var data = new BindingData(typeof(T));

            bindings.Add(typeof(T), data);
            Containers.Add(typeof(T), this, data);
            return data;
        }

        public void Inject(object instance)
        {
            var reflected = Reflection[instance.GetType()];

            foreach (var member in reflected.Fields.Concat(reflected.Properties))
            {
                if (member.Setter != null && bindings.TryGetValue(member.Type, out var data) && data.Concrete != null)
                    member.Setter(instance, Create(data.Concrete));
            }
        }

        /// <summary>
        /// Only a parameterless constructor is used.
        /// </summary>
        private object Create(Type type)
        {
            var reflected = Reflection[type];

            for (int i = 0; i < reflected.Constructors.Length; i++)
            {
                if (reflected.ConstructorParameters[i] == null)
                    return reflected.Constructors[i].Call();
            }

            throw new InvalidOperationException(type + " has no parameterless constructor.");
        }

        protected override void Remove()
        {
            foreach (var kv in bindings)
            {
                Containers.Remove(kv.Key, this);
                kv.Value.Dispose();
            }

            bindings.Clear();
        }
    }
}
