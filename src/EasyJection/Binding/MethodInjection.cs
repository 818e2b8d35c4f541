using System.Linq;
using EasyJection.Hooking.Utils;

namespace EasyJection.Binding
{
    /// <summary>
    /// Names the methods of a bound type whose call first injects the instance.
    /// </summary>
    public class MethodInjection
    {
        private readonly BindingData binding;

        public MethodInjection(BindingData binding)
            => this.binding = binding;

        /// <summary>
        /// Hooks the first void method of that name which the type declares or inherits (private
        /// methods of its bases excepted).
        /// </summary>
        public MethodInjection MethodVoid(string name)
        {
            var method = Container.Reflection[binding.Type].Methods
                .First(m => m.Name == name && m.Info.ReturnType == typeof(void));

            binding.HookVoid(method.Info);
            return this;
        }
    }
}
