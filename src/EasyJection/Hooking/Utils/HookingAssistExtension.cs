using System;
using System.Linq;
using System.Reflection;

namespace EasyJection.Hooking.Utils
{
    public static class HookingAssistExtension
    {
        /// <summary>
        /// The hook classes for void methods, indexed by their number of parameters.
        /// </summary>
        private static readonly Type[] voidHooks =
        {
            typeof(HookedMethodVoid), typeof(HookedMethodVoid<>), typeof(HookedMethodVoid<,>),
            typeof(HookedMethodVoid<,,>), typeof(HookedMethodVoid<,,,>), typeof(HookedMethodVoid<,,,,>)
        };

        /// <summary>
        /// Hooks a void method of up to five parameters through the hook class of its arity, which
        /// registers itself in container.
        /// </summary>
        public static void HookVoid(this IHookContainer container, MethodBase original)
        {
            var types = original.GetParameters().Select(p => p.ParameterType).ToArray();
            var hookType = types.Length == 0 ? voidHooks[0] : voidHooks[types.Length].MakeGenericType(types);

            Activator.CreateInstance(hookType, container, original);
        }
    }
}
