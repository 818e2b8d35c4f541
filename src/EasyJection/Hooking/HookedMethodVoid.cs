/*
 * Hooks a void method with a single parameter by linking the original MethodBase to a lambda's
 * MethodInfo that forwards the argument to a HookManager. The constructor counts the existing
 * hooks for this closed generic type and selects the lambda whose body has that count as a fixed
 * index. It registers the instance and then constructs the HookManager. When invoked, the lambda
 * resolves container data by the runtime type of `this` and calls the HookManager of the hook at
 * its index.
 */
using System.Linq;
using System.Reflection;
using EasyJection.Binding;

namespace EasyJection.Hooking
{
    public class HookedMethodVoid<T> : HookedMethodBase
    {
        /// <summary>
        /// Hooks already in container for the same T decide this instance's slot; original is
        /// passed through to the HookManager.
        /// </summary>
        public HookedMethodVoid(IHookContainer container, MethodBase original)
        {
            var key = typeof(HookedMethodVoid<T>);
            MethodInfo method = null;
            // Null counts as 0. With no hook stored for HookedMethodVoid<string>, case 0 runs and
            // the lambda reads element [0]; the count is taken before AddHook for that reason.
            switch (container[key]?.Count() ?? 0)
            {
                // Separate lambdas per case give each slot its own MethodInfo, with the index
                // fixed as a literal in the body.
                case 0:
                    method = new System.Action<T>((val) =>
                    {
                        // Container data comes from the runtime type of `this`, and that same data
                        // is handed to the HookManager.
                        var data = Containers.Get(this.GetType());
                        // Item2 maps the key type to its hooks; the single argument is boxed into
                        // a one-element array.
                        data.Value.Item2[typeof(HookedMethodVoid<T>)][0].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val });
                    }).Method;
                    break;

                case 1:
                    method = new System.Action<T>((val) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T>)][1].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val });
                    }).Method;
                    break;

                case 2:
                    method = new System.Action<T>((val) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T>)][2].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val });
                    }).Method;
                    break;

                case 3:
                    method = new System.Action<T>((val) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T>)][3].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val });
                    }).Method;
                    break;

                case 4:
                    method = new System.Action<T>((val) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T>)][4].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val });
                    }).Method;
                    break;

                case 5:
                    method = new System.Action<T>((val) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T>)][5].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val });
                    }).Method;
                    break;

                case 6:
                    method = new System.Action<T>((val) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T>)][6].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val });
                    }).Method;
                    break;

                case 7:
                    method = new System.Action<T>((val) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T>)][7].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val });
                    }).Method;
                    break;

                case 8:
                    method = new System.Action<T>((val) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T>)][8].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val });
                    }).Method;
                    break;

                // Nine is the top index. With ten or more hooks for this T, no case matches and
                // method is still null for HookManager.
                case 9:
                    method = new System.Action<T>((val) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T>)][9].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val });
                    }).Method;
                    break;
            }

            // Adding after slot choice makes the next hook for the same T see a count one higher.
            container.AddHook(key, this);
            // Built last, from this instance's invoke data, the chosen MethodInfo, the original
            // method and true.
            hookManager = new HookManager(new MethodInvokeData(this), method, original, true);
        }
    }
}
