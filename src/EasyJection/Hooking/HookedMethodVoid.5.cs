/*
 * Hooks a void method with five parameters by tying the original MethodBase to the MethodInfo of a
 * lambda that relays the five arguments to a HookManager. The constructor counts the hooks already
 * kept in the container under this closed generic type and uses the count to choose one of ten
 * lambdas. The lambdas are alike except for the slot index written into each body. It then
 * registers the instance and finally creates the HookManager. On invocation the lambda finds
 * container data through the runtime type of `this` and calls into the HookManager held at its
 * slot.
 */
using System.Linq;
using System.Reflection;
using EasyJection.Binding;

namespace EasyJection.Hooking
{
    public class HookedMethodVoid<T1, T2, T3, T4, T5> : HookedMethodBase
    {
        /// <summary>
        /// original is not inspected here; it is passed, with the chosen lambda's MethodInfo, to
        /// the HookManager built at the end.
        /// </summary>
        public HookedMethodVoid(IHookContainer container, MethodBase original)
        {
            // Slots are counted per closed type, so each combination of five type arguments has
            // its own sequence starting at 0.
            var key = typeof(HookedMethodVoid<T1, T2, T3, T4, T5>);
            MethodInfo method = null;
            // A missing entry counts as 0. This read must come before AddHook. With four hooks
            // stored, case 4 is chosen and the lambda will read element [4], the place this
            // instance is expected to fill.
            switch (container[key]?.Count() ?? 0)
            {
                // Ten near-identical cases exist because each needs its own lambda body, and
                // therefore its own MethodInfo, with a constant index.
                case 0:
                    method = new System.Action<T1, T2, T3, T4, T5>((val1, val2, val3, val4, val5) =>
                    {
                        // The runtime type of `this` selects the container data, which is passed
                        // on to InvokeOriginalMethodVoid as its first argument.
                        var data = Containers.Get(this.GetType());
                        // Item2 maps the key type to its registered hooks; the five arguments are
                        // boxed into an array in declaration order.
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2, T3, T4, T5>)][0].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;

                case 1:
                    method = new System.Action<T1, T2, T3, T4, T5>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2, T3, T4, T5>)][1].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;

                case 2:
                    method = new System.Action<T1, T2, T3, T4, T5>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2, T3, T4, T5>)][2].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;

                case 3:
                    method = new System.Action<T1, T2, T3, T4, T5>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2, T3, T4, T5>)][3].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;

                case 4:
                    method = new System.Action<T1, T2, T3, T4, T5>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2, T3, T4, T5>)][4].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;

                case 5:
                    method = new System.Action<T1, T2, T3, T4, T5>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2, T3, T4, T5>)][5].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;

                case 6:
                    method = new System.Action<T1, T2, T3, T4, T5>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2, T3, T4, T5>)][6].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;

                case 7:
                    method = new System.Action<T1, T2, T3, T4, T5>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2, T3, T4, T5>)][7].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;

                case 8:
                    method = new System.Action<T1, T2, T3, T4, T5>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2, T3, T4, T5>)][8].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;

                // Slot 9 is the last one covered. If ten or more hooks of this type already exist,
                // no case runs and method remains null when passed to HookManager.
                case 9:
                    method = new System.Action<T1, T2, T3, T4, T5>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2, T3, T4, T5>)][9].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;
            }

            // Registering only after choosing the slot means the next constructor for these type
            // arguments counts one more hook.
            container.AddHook(key, this);
            // The HookManager receives this instance's invoke data, the selected MethodInfo, the
            // original method and true.
            hookManager = new HookManager(new MethodInvokeData(this), method, original, true);
        }
    }
}
