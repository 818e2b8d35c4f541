/*
 * Hooks a void method with two parameters by pairing the original MethodBase with the MethodInfo
 * of a lambda that forwards both arguments to a HookManager. The constructor counts the hooks of
 * the same closed type already in the container. It then picks the lambda whose body hard-codes
 * that count as its slot index, registers itself, and only then builds its HookManager. When
 * called, the lambda fetches shared container data by the runtime type of `this` and passes the
 * boxed arguments to the HookManager stored at its slot.
 */
using System.Linq;
using System.Reflection;
using EasyJection.Binding;

namespace EasyJection.Hooking
{
    public class HookedMethodVoid<T1, T2> : HookedMethodBase
    {
        /// <summary>
        /// original is handed unchanged to the HookManager built at the end, together with the
        /// lambda chosen below.
        /// </summary>
        public HookedMethodVoid(IHookContainer container, MethodBase original)
        {
            var key = typeof(HookedMethodVoid<T1, T2>);
            MethodInfo method = null;
            // A missing entry yields null and counts as 0. The count must be read before AddHook.
            // With two hooks already stored this picks case 2, so the lambda later reads element
            // [2], the position this instance is expected to take.
            switch (container[key]?.Count() ?? 0)
            {
                // Every case has its own lambda, so each slot gets a separate MethodInfo whose
                // body holds its index as a constant.
                case 0:
                    method = new System.Action<T1, T2>((val1, val2) =>
                    {
                        // Data is looked up by the runtime type of `this`, not by key, and the
                        // same data object is passed on to the HookManager.
                        var data = Containers.Get(this.GetType());
                        // Item2 maps the key type to its registered hooks, and the two arguments
                        // are boxed in parameter order.
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2>)][0].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2 });
                    }).Method;
                    break;

                case 1:
                    method = new System.Action<T1, T2>((val1, val2) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2>)][1].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2 });
                    }).Method;
                    break;

                case 2:
                    method = new System.Action<T1, T2>((val1, val2) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2>)][2].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2 });
                    }).Method;
                    break;

                case 3:
                    method = new System.Action<T1, T2>((val1, val2) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2>)][3].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2 });
                    }).Method;
                    break;

                case 4:
                    method = new System.Action<T1, T2>((val1, val2) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2>)][4].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2 });
                    }).Method;
                    break;

                case 5:
                    method = new System.Action<T1, T2>((val1, val2) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2>)][5].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2 });
                    }).Method;
                    break;

                case 6:
                    method = new System.Action<T1, T2>((val1, val2) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2>)][6].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2 });
                    }).Method;
                    break;

                case 7:
                    method = new System.Action<T1, T2>((val1, val2) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2>)][7].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2 });
                    }).Method;
                    break;

                case 8:
                    method = new System.Action<T1, T2>((val1, val2) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2>)][8].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2 });
                    }).Method;
                    break;

                // Case 9 is the last slot handled. With ten or more hooks of this type already
                // present, no case matches and method stays null when handed to HookManager.
                case 9:
                    method = new System.Action<T1, T2>((val1, val2) =>
                    {
                        var data = Containers.Get(this.GetType());
                        data.Value.Item2[typeof(HookedMethodVoid<T1, T2>)][9].HookManager
                            .InvokeOriginalMethodVoid(data, this, new object[] { val1, val2 });
                    }).Method;
                    break;
            }

            // After this, the next constructor for the same signature sees a count one higher and
            // takes the next slot.
            container.AddHook(key, this);
            hookManager = new HookManager(new MethodInvokeData(this), method, original, true);
        }
    }
}
