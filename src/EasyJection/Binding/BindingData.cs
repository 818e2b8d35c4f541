using System;
using EasyJection.Hooking;

namespace EasyJection.Binding
{
    /// <summary>
    /// One bound type: what is created for it, and the hooks on its methods. Disposing it disposes
    /// the hooks.
    /// </summary>
    public class BindingData : HookContainer, IBindingData
    {
        public Type Type { get; }

        /// <summary>
        /// Null until ToSelf; a binding without it is never injected.
        /// </summary>
        public Type Concrete { get; private set; }

        public BindingData(Type type)
            => Type = type;

        public BindingData ToSelf()
        {
            Concrete = Type;
            return this;
        }

        public MethodInjection InjectionTo()
            => new MethodInjection(this);
    }
}
