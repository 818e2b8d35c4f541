using System;
using System.Reflection;
using EasyJection.Binding;
using EasyJection.Types;
using HarmonyLib;

namespace EasyJection.Hooking
{
    /// <summary>
    /// Redirects the original through a Harmony prefix: when the original is called on an instance
    /// whose runtime type is bound, the prefix first injects that binding's container into the
    /// instance, then the original body runs, once. The original itself stays in place, so the
    /// replacement method that the hook classes build is kept by them only as data.
    /// </summary>
    public class HookManager : Disposable, IHookManager
    {
        private static readonly MethodInfo prefix = typeof(HookManager).GetMethod(nameof(Prefix), BindingFlags.NonPublic | BindingFlags.Static);

        private readonly MethodBase original;
        private readonly Harmony harmony;
        private readonly bool hooked;

        /// <summary>
        /// Patches original at once when hook is true; Dispose removes only this manager's patch.
        /// </summary>
        public HookManager(MethodInvokeData invokeData, MethodInfo hookMethod, MethodBase original, bool hook)
        {
            this.original = original;
            harmony = new Harmony("EasyJection." + Guid.NewGuid());
            hooked = hook;

            if (hook)
                harmony.Patch(original, new HarmonyMethod(prefix));
        }

        /// <summary>
        /// A subclass of a bound type is not bound, so its instances pass uninjected; so do static
        /// originals.
        /// </summary>
        private static void Prefix(object __instance)
        {
            if (__instance != null)
                Containers.Get(__instance.GetType())?.Item1.Inject(__instance);
        }

        /// <summary>
        /// Calls the patched original, whose prefix injects instance from the binding that data
        /// names; the body runs once.
        /// </summary>
        public void InvokeOriginalMethodVoid((IContainer, IBindingData)? data, object instance, params object[] args)
            => InvokeOriginalMethodResult(data, instance, args);

        public object InvokeOriginalMethodResult((IContainer, IBindingData)? data, object instance, params object[] args)
            => original.Invoke(instance, BindingFlags.DoNotWrapExceptions, null, args, null);

        protected override void Remove()
        {
            if (hooked)
                harmony.Unpatch(original, HarmonyPatchType.Prefix, harmony.Id);
        }
    }
}
