/*
 * Hooked-method classes for methods that return TResult and take zero, one or two arguments. Each
 * constructor counts the hooks already stored under its own closed generic type, picks the lambda
 * whose hard-coded slot equals that count, and then registers itself so that it lands at that
 * slot. The lambda's MethodInfo goes with the original method into a new HookManager. When the
 * lambda runs, it fetches a container tuple through Containers.Get for its runtime type, reads the
 * hook list for the same closed type, and asks the hook at its slot to invoke the original method,
 * casting the result to TResult.
 */
using EasyJection.Binding;
using System.Reflection;
using static EasyJection.Hooking.Utils.HookingAssistExtension;

namespace EasyJection.Hooking
{

    /// <summary>
    /// Covers parameterless methods; each closed type, such as HookedMethodResult&lt;int&gt; or
    /// HookedMethodResult&lt;string&gt;, keeps its own list of slots.
    /// </summary>
    public class HookedMethodResult<TResult> : HookedMethodBase
    {        
        /// <summary>
        /// The switch reads container before AddHook writes to it, so these steps must stay in this
        /// order for the slot numbers to line up.
        /// </summary>
        public HookedMethodResult(IHookContainer container, MethodBase original)
        {
            // The closed generic type is the dictionary key, so hooks with different TResult
            // arguments never share slots.
            var type = typeof(HookedMethodResult<TResult>);
            MethodInfo method = null;

            // For an absent key the indexer gives null, and ?? turns that into 0. Example: with
            // two hooks already stored under type, Count is 2, case 2 is taken, and after AddHook
            // this instance sits at index 2, which is the index its lambda reads.
            switch (container[type]?.Count ?? 0) 
            {
                // First hook of this type; its lambda reads index 0.
                case 0:
                    // Each case needs its own lambda. Every lambda expression is a separate
                    // method, so each hook gets a distinct MethodInfo with its slot fixed as a
                    // constant in the body.
                    method = new System.Func<TResult>(() =>
                    {
                        // Containers.Get is keyed by the runtime type that GetType() returns, not
                        // by the static type held in type.
                        var containerTuple = Containers.Get(GetType());                        
                        // Item2 of the tuple's Value is indexed by this closed type and then by
                        // slot 0. No arguments are passed on, and the object result is cast back
                        // to TResult.
                        return (TResult)containerTuple.Value.Item2[type][0].HookManager.InvokeOriginalMethodResult(containerTuple, this, null);
                    }).Method;
                    break;
                // Second hook of this type; it reads index 1, the position AddHook gives it below.
                case 1:
                    method = new System.Func<TResult>(() =>
                    {
                        var containerTuple = Containers.Get(GetType());                        
                        return (TResult)containerTuple.Value.Item2[type][1].HookManager.InvokeOriginalMethodResult(containerTuple, this, null);
                    }).Method;
                    break;
                case 2:
                    method = new System.Func<TResult>(() =>
                    {
                        var containerTuple = Containers.Get(GetType());                        
                        return (TResult)containerTuple.Value.Item2[type][2].HookManager.InvokeOriginalMethodResult(containerTuple, this, null);
                    }).Method;
                    break;
                case 3:
                    method = new System.Func<TResult>(() =>
                    {
                        var containerTuple = Containers.Get(GetType());                        
                        // Same pattern as the cases above; only the constant slot in the body
                        // changes from case to case.
                        return (TResult)containerTuple.Value.Item2[type][3].HookManager.InvokeOriginalMethodResult(containerTuple, this, null);
                    }).Method;
                    break;
                case 4:
                    method = new System.Func<TResult>(() =>
                    {
                        var containerTuple = Containers.Get(GetType());                        
                        return (TResult)containerTuple.Value.Item2[type][4].HookManager.InvokeOriginalMethodResult(containerTuple, this, null);
                    }).Method;
                    break;
                case 5:
                    method = new System.Func<TResult>(() =>
                    {
                        var containerTuple = Containers.Get(GetType());                        
                        return (TResult)containerTuple.Value.Item2[type][5].HookManager.InvokeOriginalMethodResult(containerTuple, this, null);
                    }).Method;
                    break;
                case 6:
                    method = new System.Func<TResult>(() =>
                    {
                        var containerTuple = Containers.Get(GetType());                        
                        return (TResult)containerTuple.Value.Item2[type][6].HookManager.InvokeOriginalMethodResult(containerTuple, this, null);
                    }).Method;
                    break;
                case 7:
                    method = new System.Func<TResult>(() =>
                    {
                        var containerTuple = Containers.Get(GetType());                        
                        return (TResult)containerTuple.Value.Item2[type][7].HookManager.InvokeOriginalMethodResult(containerTuple, this, null);
                    }).Method;
                    break;
                case 8:
                    method = new System.Func<TResult>(() =>
                    {
                        var containerTuple = Containers.Get(GetType());                        
                        return (TResult)containerTuple.Value.Item2[type][8].HookManager.InvokeOriginalMethodResult(containerTuple, this, null);
                    }).Method;
                    break;
                case 9:
                    method = new System.Func<TResult>(() =>
                    {
                        var containerTuple = Containers.Get(GetType());                        
                        return (TResult)containerTuple.Value.Item2[type][9].HookManager.InvokeOriginalMethodResult(containerTuple, this, null);
                    }).Method;
                    // Only slots 0 to 9 exist. With ten or more hooks of this type already stored,
                    // no case matches and method is still null when it reaches HookManager.
                    break;                                                                                                                        
            }

            // Registration comes after slot selection. Adding first would raise the count by one,
            // and the lambda would then read the next slot instead of its own.
            container.AddHook(type, this);
            // MethodInvokeData wraps this instance, and the HookManager built here is the one
            // HookedMethodBase disposes on removal.
            hookManager = new HookManager(new MethodInvokeData(this), method, original, true);
        }
    }

    /// <summary>
    /// One-argument variant. T and TResult together form the key, so HookedMethodResult&lt;int,
    /// string&gt; and HookedMethodResult&lt;string, string&gt; keep separate slot lists.
    /// </summary>
    public class HookedMethodResult<T, TResult> : HookedMethodBase
    {        
        public HookedMethodResult(IHookContainer container, MethodBase original)
        {
            // The key must be exactly the type the lambdas index with, because both places use
            // this same variable.
            var type = typeof(HookedMethodResult<T, TResult>);
            MethodInfo method = null;

            // Example: the first HookedMethodResult<int, int> finds no list, takes case 0 and is
            // stored at index 0. A second one finds Count 1, takes case 1 and is stored at index
            // 1.
            switch (container[type]?.Count ?? 0) 
            {
                case 0:
                    // The lambda's parameter list matches Func<T, TResult>, so its MethodInfo has
                    // the single T parameter the hooked original takes.
                    method = new System.Func<T, TResult>((T value) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        // The argument value is passed on unchanged after the tuple and this, and
                        // the returned object is cast to TResult.
                        return (TResult)containerTuple.Value.Item2[type][0].HookManager.InvokeOriginalMethodResult(containerTuple, this, value);
                    }).Method;
                    break;
                case 1:
                    method = new System.Func<T, TResult>((T value) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        // Reads slot 1, the position the second hook of this closed type takes in
                        // the list.
                        return (TResult)containerTuple.Value.Item2[type][1].HookManager.InvokeOriginalMethodResult(containerTuple, this, value);
                    }).Method;
                    break;
                case 2:
                    method = new System.Func<T, TResult>((T value) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        return (TResult)containerTuple.Value.Item2[type][2].HookManager.InvokeOriginalMethodResult(containerTuple, this, value);
                    }).Method;
                    break;
                case 3:
                    method = new System.Func<T, TResult>((T value) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        return (TResult)containerTuple.Value.Item2[type][3].HookManager.InvokeOriginalMethodResult(containerTuple, this, value);
                    }).Method;
                    break;
                case 4:
                    method = new System.Func<T, TResult>((T value) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        return (TResult)containerTuple.Value.Item2[type][4].HookManager.InvokeOriginalMethodResult(containerTuple, this, value);
                    }).Method;
                    break;
                case 5:
                    method = new System.Func<T, TResult>((T value) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        return (TResult)containerTuple.Value.Item2[type][5].HookManager.InvokeOriginalMethodResult(containerTuple, this, value);
                    }).Method;
                    break;
                case 6:
                    method = new System.Func<T, TResult>((T value) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        // Slot 6 serves the seventh hook registered under this closed type.
                        return (TResult)containerTuple.Value.Item2[type][6].HookManager.InvokeOriginalMethodResult(containerTuple, this, value);
                    }).Method;
                    break;
                case 7:
                    method = new System.Func<T, TResult>((T value) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        return (TResult)containerTuple.Value.Item2[type][7].HookManager.InvokeOriginalMethodResult(containerTuple, this, value);
                    }).Method;
                    break;
                case 8:
                    method = new System.Func<T, TResult>((T value) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        return (TResult)containerTuple.Value.Item2[type][8].HookManager.InvokeOriginalMethodResult(containerTuple, this, value);
                    }).Method;
                    break;
                case 9:
                    method = new System.Func<T, TResult>((T value) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        return (TResult)containerTuple.Value.Item2[type][9].HookManager.InvokeOriginalMethodResult(containerTuple, this, value);
                    }).Method;
                    // Case 9 is the last slot; a tenth existing hook leaves method null here as
                    // well.
                    break;                                                                                                                        
            }

            // Registering after the switch keeps the list position equal to the slot chosen above.
            container.AddHook(type, this);
            // The HookManager pairs this instance's lambda with the original method; each instance
            // owns its own manager.
            hookManager = new HookManager(new MethodInvokeData(this), method, original, true);
        }
    }

    /// <summary>
    /// Two-argument variant. T1, T2 and TResult together form the key for the slot list.
    /// </summary>
    public class HookedMethodResult<T1, T2, TResult> : HookedMethodBase
    {        
        public HookedMethodResult(IHookContainer container, MethodBase original)
        {
            var type = typeof(HookedMethodResult<T1, T2, TResult>);
            MethodInfo method = null;

            // Example: with three HookedMethodResult<int, int, bool> hooks already stored, Count
            // is 3, so case 3 is taken and this instance becomes index 3.
            switch (container[type]?.Count ?? 0) 
            {
                case 0:
                    // The lambda's parameters match Func<T1, T2, TResult> so that its MethodInfo
                    // lines up with a two-argument original.
                    method = new System.Func<T1, T2, TResult>((T1 val1, T2 val2) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        // val1 and val2 are passed on in declaration order after the container
                        // tuple and this.
                        return (TResult)containerTuple.Value.Item2[type][0].HookManager.InvokeOriginalMethodResult(containerTuple, this, val1, val2);
                    }).Method;
                    break;
                case 1:
                    method = new System.Func<T1, T2, TResult>((T1 val1, T2 val2) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        return (TResult)containerTuple.Value.Item2[type][1].HookManager.InvokeOriginalMethodResult(containerTuple, this, val1, val2);
                    }).Method;
                    break;
                case 2:
                    method = new System.Func<T1, T2, TResult>((T1 val1, T2 val2) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        return (TResult)containerTuple.Value.Item2[type][2].HookManager.InvokeOriginalMethodResult(containerTuple, this, val1, val2);
                    }).Method;
                    break;
                case 3:
                    method = new System.Func<T1, T2, TResult>((T1 val1, T2 val2) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        return (TResult)containerTuple.Value.Item2[type][3].HookManager.InvokeOriginalMethodResult(containerTuple, this, val1, val2);
                    }).Method;
                    break;
                case 4:
                    method = new System.Func<T1, T2, TResult>((T1 val1, T2 val2) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        return (TResult)containerTuple.Value.Item2[type][4].HookManager.InvokeOriginalMethodResult(containerTuple, this, val1, val2);
                    }).Method;
                    break;
                case 5:
                    method = new System.Func<T1, T2, TResult>((T1 val1, T2 val2) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        // Slot 5 serves the sixth hook of this closed type.
                        return (TResult)containerTuple.Value.Item2[type][5].HookManager.InvokeOriginalMethodResult(containerTuple, this, val1, val2);
                    }).Method;
                    break;
                case 6:
                    method = new System.Func<T1, T2, TResult>((T1 val1, T2 val2) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        return (TResult)containerTuple.Value.Item2[type][6].HookManager.InvokeOriginalMethodResult(containerTuple, this, val1, val2);
                    }).Method;
                    break;
                case 7:
                    method = new System.Func<T1, T2, TResult>((T1 val1, T2 val2) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        return (TResult)containerTuple.Value.Item2[type][7].HookManager.InvokeOriginalMethodResult(containerTuple, this, val1, val2);
                    }).Method;
                    break;
                case 8:
                    method = new System.Func<T1, T2, TResult>((T1 val1, T2 val2) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        return (TResult)containerTuple.Value.Item2[type][8].HookManager.InvokeOriginalMethodResult(containerTuple, this, val1, val2);
                    }).Method;
                    break;
                case 9:
                    method = new System.Func<T1, T2, TResult>((T1 val1, T2 val2) =>
                    {
                        var containerTuple = Containers.Get(GetType());
                        return (TResult)containerTuple.Value.Item2[type][9].HookManager.InvokeOriginalMethodResult(containerTuple, this, val1, val2);
                    }).Method;
                    // Last available slot. Beyond ten stored hooks, no lambda is chosen.
                    break;                                                                                                                        
            }

            // Must follow the switch; adding first would shift this instance one slot past the
            // index its lambda reads.
            container.AddHook(type, this);
            // The original method is hooked with this instance's slot-specific lambda.
            hookManager = new HookManager(new MethodInvokeData(this), method, original, true);
        }
    }    
}
