/*
 * Builds, for hooks over methods that take three to six arguments and return a value, a method
 * body that routes each call back to the hook registered in a given slot. Each constructor counts
 * the hooks the container already holds under its own closed generic type and picks a lambda whose
 * body hard-codes that count as an index. Only the lambda's MethodInfo is kept. The constructor
 * then registers itself in the container and gives that MethodInfo, the original method and a
 * MethodInvokeData wrapping itself to a new HookManager. At call time the body looks up data
 * through Containers.Get, selects the hook by type and slot, and returns that hook's
 * InvokeOriginalMethodResult cast to TResult.
 */
using System.Reflection;

#pragma warning disable CS1591
namespace EasyJection.Hooking
{
    /// <summary>
    /// Hook for methods with three arguments of types T1, T2 and T3 that return TResult. The closed
    /// generic type is the key under which these hooks are grouped, so hooks with different type
    /// arguments count their slots separately.
    /// </summary>
    public class HookedMethodResult<T1, T2, T3, TResult> : HookedMethodBase
    {
        /// <summary>
        /// The slot this hook gets is fixed here and never recomputed. It is the number of hooks
        /// the container lists under this exact type when the constructor runs.
        /// </summary>
        public HookedMethodResult(IHookContainer container, MethodBase original)
        {
            // reference is the key for the count, the key passed to AddHook, and the type every
            // lambda below uses to index Item2. These three must stay the same type, or a body
            // would read a different list from the one its slot was counted in.
            var reference = typeof(HookedMethodResult<T1, T2, T3, TResult>);
            // Stays null if no case below matches.
            MethodInfo hookMethod = null;

            // A missing entry for this type reads as null and counts as zero. The count is taken
            // before AddHook runs, so it equals this hook's position. For example, with two hooks
            // already present, case 2 is chosen and its body reads element [2].
            switch (container[reference]?.Count ?? 0)
            {
                // Each case builds its own lambda because .Method keeps only the MethodInfo and
                // drops the delegate. The slot index therefore has to be a literal inside each
                // body; it cannot be a value handed in later.
                case 0:
                    // The body takes exactly the original's three argument types in order, so its
                    // signature matches a method of type Func<T1, T2, T3, TResult>.
                    hookMethod = new System.Func<T1, T2, T3, TResult>((val1, val2, val3) =>
                    {
                        // The lookup key is the runtime type of this, and data is used twice: to
                        // find the hook and again as the first argument of
                        // InvokeOriginalMethodResult.
                        var data = Containers.Get(this.GetType());
                        // The object returned by InvokeOriginalMethodResult is cast to TResult, so
                        // a value of any other type throws at this cast. The arguments are boxed
                        // in the order val1, val2, val3.
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, TResult>)][0]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3 });
                    }).Method;
                    break;
                // Same body as case 0 except for the literal [1]; the second hook registered under
                // this type gets this body.
                case 1:
                    hookMethod = new System.Func<T1, T2, T3, TResult>((val1, val2, val3) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, TResult>)][1]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3 });
                    }).Method;
                    break;
                // The third hook under this type lands here, and its body reads element [2].
                case 2:
                    hookMethod = new System.Func<T1, T2, T3, TResult>((val1, val2, val3) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, TResult>)][2]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3 });
                    }).Method;
                    break;
                case 3:
                    hookMethod = new System.Func<T1, T2, T3, TResult>((val1, val2, val3) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, TResult>)][3]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3 });
                    }).Method;
                    break;
                case 4:
                    hookMethod = new System.Func<T1, T2, T3, TResult>((val1, val2, val3) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, TResult>)][4]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3 });
                    }).Method;
                    break;
                case 5:
                    hookMethod = new System.Func<T1, T2, T3, TResult>((val1, val2, val3) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, TResult>)][5]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3 });
                    }).Method;
                    break;
                case 6:
                    hookMethod = new System.Func<T1, T2, T3, TResult>((val1, val2, val3) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, TResult>)][6]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3 });
                    }).Method;
                    break;
                case 7:
                    hookMethod = new System.Func<T1, T2, T3, TResult>((val1, val2, val3) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, TResult>)][7]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3 });
                    }).Method;
                    break;
                case 8:
                    hookMethod = new System.Func<T1, T2, T3, TResult>((val1, val2, val3) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, TResult>)][8]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3 });
                    }).Method;
                    break;
                // Case 9 is the last slot. With ten or more hooks already under this type no case
                // matches, and hookMethod reaches HookManager as null.
                case 9:
                    hookMethod = new System.Func<T1, T2, T3, TResult>((val1, val2, val3) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, TResult>)][9]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3 });
                    }).Method;
                    break;
            }

            // Registration comes after the count was read. That order is what makes this hook's
            // slot equal the earlier count, and the next constructor for the same type then sees
            // the count including this hook.
            container.AddHook(reference, this);
            // The HookManager is built last, after registration. MethodInvokeData wraps this hook,
            // the chosen MethodInfo is paired with original, and the trailing flag is true for
            // every arity in this file.
            this.hookManager = new HookManager(new MethodInvokeData(this), hookMethod, original, true);
        }
    }

    /// <summary>
    /// Four-argument variant with the same slot scheme: the type HookedMethodResult&lt;T1, T2, T3,
    /// T4, TResult&gt; groups its own hooks, so its count is kept apart from the three-argument
    /// class even when the shared type arguments match.
    /// </summary>
    public class HookedMethodResult<T1, T2, T3, T4, TResult> : HookedMethodBase
    {
        public HookedMethodResult(IHookContainer container, MethodBase original)
        {
            // Key for the count, for AddHook and for the Item2 lookup inside every body below.
            var reference = typeof(HookedMethodResult<T1, T2, T3, T4, TResult>);
            MethodInfo hookMethod = null;

            // A null entry counts as zero. For example, if one hook of this type exists, case 1 is
            // chosen and the new hook's body reads element [1].
            switch (container[reference]?.Count ?? 0)
            {
                // First hook under this type: the body reads element [0].
                case 0:
                    // The lambda's parameters match Func<T1, T2, T3, T4, TResult>, so the kept
                    // MethodInfo has four arguments and a TResult return.
                    hookMethod = new System.Func<T1, T2, T3, T4, TResult>((val1, val2, val3, val4) =>
                    {
                        var data = Containers.Get(this.GetType());
                        // The four arguments are boxed into the array in the order val1 to val4
                        // and passed on together with data and this.
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, TResult>)][0]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4 });
                    }).Method;
                    break;
                case 1:
                    hookMethod = new System.Func<T1, T2, T3, T4, TResult>((val1, val2, val3, val4) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, TResult>)][1]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4 });
                    }).Method;
                    break;
                // Only the literal slot differs from case 0; all other parts of the body are
                // identical across cases.
                case 2:
                    hookMethod = new System.Func<T1, T2, T3, T4, TResult>((val1, val2, val3, val4) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, TResult>)][2]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4 });
                    }).Method;
                    break;
                case 3:
                    hookMethod = new System.Func<T1, T2, T3, T4, TResult>((val1, val2, val3, val4) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, TResult>)][3]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4 });
                    }).Method;
                    break;
                case 4:
                    hookMethod = new System.Func<T1, T2, T3, T4, TResult>((val1, val2, val3, val4) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, TResult>)][4]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4 });
                    }).Method;
                    break;
                case 5:
                    hookMethod = new System.Func<T1, T2, T3, T4, TResult>((val1, val2, val3, val4) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, TResult>)][5]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4 });
                    }).Method;
                    break;
                case 6:
                    hookMethod = new System.Func<T1, T2, T3, T4, TResult>((val1, val2, val3, val4) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, TResult>)][6]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4 });
                    }).Method;
                    break;
                case 7:
                    hookMethod = new System.Func<T1, T2, T3, T4, TResult>((val1, val2, val3, val4) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, TResult>)][7]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4 });
                    }).Method;
                    break;
                case 8:
                    hookMethod = new System.Func<T1, T2, T3, T4, TResult>((val1, val2, val3, val4) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, TResult>)][8]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4 });
                    }).Method;
                    break;
                // Highest slot for this arity. A count of ten or more leaves hookMethod null.
                case 9:
                    hookMethod = new System.Func<T1, T2, T3, T4, TResult>((val1, val2, val3, val4) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, TResult>)][9]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4 });
                    }).Method;
                    break;
            }

            // Added only after the slot was chosen, so a second hook built right after this one
            // gets the next index.
            container.AddHook(reference, this);
            // Same hand-off as the other arities: registration first, then the HookManager holding
            // this hook's MethodInvokeData and chosen body.
            this.hookManager = new HookManager(new MethodInvokeData(this), hookMethod, original, true);
        }
    }

    /// <summary>
    /// Five-argument variant: same counting and hard-coded slot per case, with hooks grouped under
    /// HookedMethodResult&lt;T1, T2, T3, T4, T5, TResult&gt;.
    /// </summary>
    public class HookedMethodResult<T1, T2, T3, T4, T5, TResult> : HookedMethodBase
    {
        public HookedMethodResult(IHookContainer container, MethodBase original)
        {
            // The same type object must be used for the count, AddHook and the Item2 indexing in
            // each body.
            var reference = typeof(HookedMethodResult<T1, T2, T3, T4, T5, TResult>);
            MethodInfo hookMethod = null;

            // The count taken here, before AddHook, selects the slot. For example, with zero hooks
            // registered, case 0 is taken and the body reads element [0].
            switch (container[reference]?.Count ?? 0)
            {
                // Each case differs only in the index literal used by its body.
                case 0:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, TResult>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        // The boxed array holds val1 to val5 in parameter order. The result of
                        // InvokeOriginalMethodResult is cast to TResult.
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, TResult>)][0]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;
                case 1:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, TResult>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, TResult>)][1]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;
                case 2:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, TResult>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, TResult>)][2]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;
                case 3:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, TResult>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, TResult>)][3]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;
                case 4:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, TResult>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, TResult>)][4]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;
                case 5:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, TResult>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, TResult>)][5]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;
                // The seventh hook of this type lands here, with the body reading element [6].
                case 6:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, TResult>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, TResult>)][6]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;
                case 7:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, TResult>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, TResult>)][7]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;
                case 8:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, TResult>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, TResult>)][8]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;
                // Last case; beyond ten registered hooks hookMethod stays null.
                case 9:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, TResult>((val1, val2, val3, val4, val5) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, TResult>)][9]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5 });
                    }).Method;
                    break;
            }

            // Registering after the switch keeps this hook's slot equal to the count read above.
            container.AddHook(reference, this);
            // Builds this hook's HookManager from its MethodInvokeData, the selected body and the
            // original method.
            this.hookManager = new HookManager(new MethodInvokeData(this), hookMethod, original, true);
        }
    }

    /// <summary>
    /// Six-argument variant, the widest in this file. It uses the same slot scheme, with hooks
    /// grouped under HookedMethodResult&lt;T1, T2, T3, T4, T5, T6, TResult&gt;.
    /// </summary>
    public class HookedMethodResult<T1, T2, T3, T4, T5, T6, TResult> : HookedMethodBase
    {
        public HookedMethodResult(IHookContainer container, MethodBase original)
        {
            // Used for the count, for registration and for the Item2 lookup in every body, so
            // these three always refer to the same list.
            var reference = typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, TResult>);
            MethodInfo hookMethod = null;

            // A null entry counts as zero. For example, with three hooks already present, case 3
            // is chosen and its body reads element [3].
            switch (container[reference]?.Count ?? 0)
            {
                // The lambda's parameter list only wraps across two lines; it still takes six
                // arguments matching Func<T1, T2, T3, T4, T5, T6, TResult>.
                case 0:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, T6, TResult>((val1, val2, val3, val4, val5,
                        val6) =>
                    {
                        var data = Containers.Get(this.GetType());
                        // The six arguments are boxed in order val1 to val6, and the result is
                        // cast to TResult.
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, TResult>)][0]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5, val6 });
                    }).Method;
                    break;
                case 1:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, T6, TResult>((val1, val2, val3, val4,
                        val5, val6) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, TResult>)][1]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5, val6 });
                    }).Method;
                    break;
                case 2:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, T6, TResult>((val1, val2, val3, val4,
                        val5, val6) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, TResult>)][2]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5, val6 });
                    }).Method;
                    break;
                case 3:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, T6, TResult>((val1, val2, val3, val4,
                        val5, val6) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, TResult>)][3]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5, val6 });
                    }).Method;
                    break;
                case 4:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, T6, TResult>((val1, val2, val3, val4,
                        val5, val6) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, TResult>)][4]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5, val6 });
                    }).Method;
                    break;
                case 5:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, T6, TResult>((val1, val2, val3, val4,
                        val5, val6) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, TResult>)][5]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5, val6 });
                    }).Method;
                    break;
                case 6:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, T6, TResult>((val1, val2, val3, val4,
                        val5, val6) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, TResult>)][6]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5, val6 });
                    }).Method;
                    break;
                case 7:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, T6, TResult>((val1, val2, val3, val4,
                        val5, val6) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, TResult>)][7]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5, val6 });
                    }).Method;
                    break;
                case 8:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, T6, TResult>((val1, val2, val3, val4,
                        val5, val6) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, TResult>)][8]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5, val6 });
                    }).Method;
                    break;
                // Tenth and last slot. Any count above nine falls through the switch and leaves
                // hookMethod null.
                case 9:
                    hookMethod = new System.Func<T1, T2, T3, T4, T5, T6, TResult>((val1, val2, val3, val4,
                        val5, val6) =>
                    {
                        var data = Containers.Get(this.GetType());
                        return (TResult) data.Value.Item2[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, TResult>)][9]
                               .HookManager.InvokeOriginalMethodResult(data, this, new object[] { val1, val2, val3, val4, val5, val6 });
                    }).Method;
                    break;
            }

            // Added after the slot was fixed, so the next six-argument hook with the same type
            // arguments takes the following index.
            container.AddHook(reference, this);
            // Final step, as in every arity here: the HookManager receives this hook's
            // MethodInvokeData, the slot-specific body, the original method and true.
            this.hookManager = new HookManager(new MethodInvokeData(this), hookMethod, original, true);
        }
    }
}
