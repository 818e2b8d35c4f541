/*
 * Each class builds a replacement method for one hooked method shape: seven, eight or nine
 * arguments with a result, or no arguments and no result. The constructor first reads how many
 * hooks of its own closed type the container already holds. It uses that count to pick a lambda
 * whose body has the matching list index written in as a literal. It then registers itself, so the
 * index it picked is its own position in that list. When the lambda runs, it looks up the provider
 * and bindings for its type through Containers.Get, takes the entry at its fixed index, and passes
 * the boxed arguments to that entry's HookManager.
 */
using System;
using System.Reflection;
using EasyJection.Binding;

namespace EasyJection.Hooking
{
    /// <summary>
    /// Hook for methods that take seven arguments and return TResult; the generic arguments must
    /// match the hooked method's parameter and return types, since the lambda's Func signature is
    /// built from them.
    /// </summary>
    public class HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, TResult> : HookedMethodBase
    {
        /// <summary>
        /// Expects container to be the same one whose bindings Containers.Get later returns for
        /// this type, because the index chosen here is only valid within that container's list.
        /// </summary>
        public HookedMethodResult(IHookContainer container, MethodBase original)
        {
            // The closed generic type is the key for both the count lookup and the AddHook
            // registration. Different T1..TResult combinations therefore keep separate hook lists
            // and separate index sequences.
            Type type = typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, TResult>);

            // Left null when the switch finds no case, which happens once ten or more hooks of
            // this exact type are already registered.
            MethodInfo method = null;

            // A missing list gives null, and ?? turns that into 0, so the first hook of a type
            // takes case 0. For example, if two hooks are already registered, the count is 2 and
            // case 2 is chosen; AddHook below then appends this one as the third entry, which sits
            // at index 2.
            switch (container[type]?.Count ?? 0)
            {
                case 0:
                    // Each case writes its index as a literal instead of capturing a variable, so
                    // every case yields a separate method whose body already holds its own index;
                    // .Method takes the MethodInfo from the new delegate.
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, TResult>((val1, val2, val3, val4, val5, val6, val7) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        // Containers.Get is called with GetType() on this instance; the ! only
                        // silences the compiler, and a null result makes .Value throw
                        // InvalidOperationException. The arguments are boxed in declared order,
                        // and the returned object is cast to TResult, which throws if the type
                        // does not match or if null comes back for a value-type TResult.
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, TResult>)][0].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7 });
                    }).Method;
                    break;
                case 1:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, TResult>((val1, val2, val3, val4, val5, val6, val7) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        // Same path as case 0, but reads the entry at index 1, the second hook
                        // registered for this type.
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, TResult>)][1].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7 });
                    }).Method;
                    break;
                case 2:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, TResult>((val1, val2, val3, val4, val5, val6, val7) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        // Reads index 2; each later case differs only in the literal index, which
                        // must equal the case label for the lookup to reach this hook's own entry.
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, TResult>)][2].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7 });
                    }).Method;
                    break;
                case 3:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, TResult>((val1, val2, val3, val4, val5, val6, val7) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, TResult>)][3].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7 });
                    }).Method;
                    break;
                case 4:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, TResult>((val1, val2, val3, val4, val5, val6, val7) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, TResult>)][4].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7 });
                    }).Method;
                    break;
                case 5:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, TResult>((val1, val2, val3, val4, val5, val6, val7) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, TResult>)][5].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7 });
                    }).Method;
                    break;
                case 6:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, TResult>((val1, val2, val3, val4, val5, val6, val7) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, TResult>)][6].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7 });
                    }).Method;
                    break;
                case 7:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, TResult>((val1, val2, val3, val4, val5, val6, val7) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, TResult>)][7].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7 });
                    }).Method;
                    break;
                case 8:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, TResult>((val1, val2, val3, val4, val5, val6, val7) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, TResult>)][8].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7 });
                    }).Method;
                    break;
                case 9:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, TResult>((val1, val2, val3, val4, val5, val6, val7) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        // Index 9 is the highest index handled; there is no default branch, so a
                        // tenth existing hook leaves method null.
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, TResult>)][9].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7 });
                    }).Method;
                    break;
            }

            // Must run after the switch: registering first would raise the count by one, so this
            // hook would take the index of a slot that does not exist yet and would not find its
            // own entry.
            container.AddHook(type, this);
            // The HookManager pairs the chosen replacement with the original method and wraps this
            // instance in MethodInvokeData; the ! only silences the compiler, and method can still
            // be null here in the ten-or-more case.
            hookManager = new HookManager(new MethodInvokeData(this), method!, original, true);
        }
    }

    /// <summary>
    /// Eight-argument form of the same pattern: same count-then-register order, same 0 to 9 index
    /// range, keyed by its own closed type.
    /// </summary>
    public class HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, TResult> : HookedMethodBase
    {
        /// <summary>
        /// Like the seven-argument constructor, it depends on container holding the same list that
        /// Containers.Get later returns bindings for.
        /// </summary>
        public HookedMethodResult(IHookContainer container, MethodBase original)
        {
            // Including T8 in the key means eight-argument hooks never share an index sequence
            // with the seven- or nine-argument forms.
            Type type = typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, TResult>);

            MethodInfo method = null;

            // The count of hooks already registered under this type picks the case; none gives 0,
            // and more than nine matches no case and leaves method null.
            switch (container[type]?.Count ?? 0)
            {
                case 0:
                    // The Func signature has eight inputs, so the MethodInfo taken here has eight
                    // parameters of types T1 to T8 and returns TResult.
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, TResult>((val1, val2, val3, val4, val5, val6, val7, val8) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        // The bindings for this type are fetched through Containers.Get, entry 0
                        // is used, and the eight values go through in one object array in
                        // parameter order; the object result is cast back to TResult.
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)][0].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8 });
                    }).Method;
                    break;
                case 1:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, TResult>((val1, val2, val3, val4, val5, val6, val7, val8) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        // Index 1 serves the second hook of this type; the case label and the
                        // literal index must stay equal in every branch.
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)][1].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8 });
                    }).Method;
                    break;
                case 2:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, TResult>((val1, val2, val3, val4, val5, val6, val7, val8) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)][2].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8 });
                    }).Method;
                    break;
                case 3:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, TResult>((val1, val2, val3, val4, val5, val6, val7, val8) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)][3].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8 });
                    }).Method;
                    break;
                case 4:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, TResult>((val1, val2, val3, val4, val5, val6, val7, val8) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)][4].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8 });
                    }).Method;
                    break;
                case 5:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, TResult>((val1, val2, val3, val4, val5, val6, val7, val8) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)][5].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8 });
                    }).Method;
                    break;
                case 6:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, TResult>((val1, val2, val3, val4, val5, val6, val7, val8) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)][6].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8 });
                    }).Method;
                    break;
                case 7:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, TResult>((val1, val2, val3, val4, val5, val6, val7, val8) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)][7].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8 });
                    }).Method;
                    break;
                case 8:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, TResult>((val1, val2, val3, val4, val5, val6, val7, val8) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)][8].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8 });
                    }).Method;
                    break;
                case 9:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, TResult>((val1, val2, val3, val4, val5, val6, val7, val8) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        // The last branch, for the tenth hook; the lambda bodies differ only in
                        // this literal.
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, TResult>)][9].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8 });
                    }).Method;
                    break;
            }

            // Appending here is what makes the index picked above point at this instance in the
            // container's list.
            container.AddHook(type, this);
            // The replacement and the original method go to HookManager together with the
            // MethodInvokeData wrapper for this hook.
            hookManager = new HookManager(new MethodInvokeData(this), method!, original, true);
        }
    }

    /// <summary>
    /// Nine-argument form, the widest shape with a result here; it follows the same selection and
    /// registration steps as the smaller forms.
    /// </summary>
    public class HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult> : HookedMethodBase
    {
        public HookedMethodResult(IHookContainer container, MethodBase original)
        {
            // The key includes all nine argument types and TResult.
            Type type = typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>);

            MethodInfo method = null;

            // Same selection rule: an absent list counts as zero, and counts of ten or more match
            // no case.
            switch (container[type]?.Count ?? 0)
            {
                case 0:
                    // The lambda takes nine inputs, so the MethodInfo has nine parameters of types
                    // T1 to T9 and returns TResult.
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>((val1, val2, val3, val4, val5, val6, val7, val8, val9) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        // The nine values are packed into one array in order; a failed lookup or a
                        // mismatched result type surfaces here as an exception at call time.
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>)][0].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8, val9 });
                    }).Method;
                    break;
                case 1:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>((val1, val2, val3, val4, val5, val6, val7, val8, val9) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        // Second registration slot for this nine-argument type.
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>)][1].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8, val9 });
                    }).Method;
                    break;
                case 2:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>((val1, val2, val3, val4, val5, val6, val7, val8, val9) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>)][2].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8, val9 });
                    }).Method;
                    break;
                case 3:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>((val1, val2, val3, val4, val5, val6, val7, val8, val9) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>)][3].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8, val9 });
                    }).Method;
                    break;
                case 4:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>((val1, val2, val3, val4, val5, val6, val7, val8, val9) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>)][4].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8, val9 });
                    }).Method;
                    break;
                case 5:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>((val1, val2, val3, val4, val5, val6, val7, val8, val9) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>)][5].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8, val9 });
                    }).Method;
                    break;
                case 6:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>((val1, val2, val3, val4, val5, val6, val7, val8, val9) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>)][6].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8, val9 });
                    }).Method;
                    break;
                case 7:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>((val1, val2, val3, val4, val5, val6, val7, val8, val9) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>)][7].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8, val9 });
                    }).Method;
                    break;
                case 8:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>((val1, val2, val3, val4, val5, val6, val7, val8, val9) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>)][8].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8, val9 });
                    }).Method;
                    break;
                case 9:
                    method = new Func<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>((val1, val2, val3, val4, val5, val6, val7, val8, val9) =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType())!;
                        // Highest supported slot, index 9.
                        return (TResult)output.Value.bindings[typeof(HookedMethodResult<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>)][9].HookManager.InvokeOriginalMethodResult(output, this, new object[] { val1, val2, val3, val4, val5, val6, val7, val8, val9 });
                    }).Method;
                    break;
            }

            // Registration after selection, for the same indexing reason as in the other forms.
            container.AddHook(type, this);
            // Hands over the replacement, the original method and the invoke data for this hook.
            hookManager = new HookManager(new MethodInvokeData(this), method!, original, true);
        }
    }

    /// <summary>
    /// Hook for methods with no parameters and no return value. A single type key covers every such
    /// hook, so they all share one list and one index range.
    /// </summary>
    public class HookedMethodVoid : HookedMethodBase
    {
        /// <summary>
        /// The constructor follows the same steps as the generic forms: count, pick the lambda,
        /// register, then build the HookManager.
        /// </summary>
        public HookedMethodVoid(IHookContainer container, MethodBase original)
        {
            Type type = typeof(HookedMethodVoid);

            MethodInfo method = null;

            // The non-generic type means at most ten void hooks in total get a replacement method;
            // from the eleventh on, method stays null.
            switch (container[type]?.Count ?? 0)
            {
                case 0:
                    // An Action with no parameters, so the MethodInfo taken from it has none
                    // either.
                    method = new Action(() =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType());
                        // Passes null in place of an argument array, since there are no arguments
                        // to forward; the call's result is not used, and nothing is cast.
                        output!.Value.bindings[typeof(HookedMethodVoid)][0].HookManager.InvokeOriginalMethodVoid(output, this, null);
                    }).Method;
                    break;
                case 1:
                    method = new Action(() =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType());
                        // Slot 1; later cases change only this literal index.
                        output!.Value.bindings[typeof(HookedMethodVoid)][1].HookManager.InvokeOriginalMethodVoid(output, this, null);
                    }).Method;
                    break;
                case 2:
                    method = new Action(() =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType());
                        output!.Value.bindings[typeof(HookedMethodVoid)][2].HookManager.InvokeOriginalMethodVoid(output, this, null);
                    }).Method;
                    break;
                case 3:
                    method = new Action(() =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType());
                        output!.Value.bindings[typeof(HookedMethodVoid)][3].HookManager.InvokeOriginalMethodVoid(output, this, null);
                    }).Method;
                    break;
                case 4:
                    method = new Action(() =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType());
                        output!.Value.bindings[typeof(HookedMethodVoid)][4].HookManager.InvokeOriginalMethodVoid(output, this, null);
                    }).Method;
                    break;
                case 5:
                    method = new Action(() =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType());
                        output!.Value.bindings[typeof(HookedMethodVoid)][5].HookManager.InvokeOriginalMethodVoid(output, this, null);
                    }).Method;
                    break;
                case 6:
                    method = new Action(() =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType());
                        output!.Value.bindings[typeof(HookedMethodVoid)][6].HookManager.InvokeOriginalMethodVoid(output, this, null);
                    }).Method;
                    break;
                case 7:
                    method = new Action(() =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType());
                        output!.Value.bindings[typeof(HookedMethodVoid)][7].HookManager.InvokeOriginalMethodVoid(output, this, null);
                    }).Method;
                    break;
                case 8:
                    method = new Action(() =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType());
                        output!.Value.bindings[typeof(HookedMethodVoid)][8].HookManager.InvokeOriginalMethodVoid(output, this, null);
                    }).Method;
                    break;
                case 9:
                    method = new Action(() =>
                    {
                        (IContainer provider, IBindingData bindings)? output = Containers.Get(GetType());
                        // Slot 9, the last one handled.
                        output!.Value.bindings[typeof(HookedMethodVoid)][9].HookManager.InvokeOriginalMethodVoid(output, this, null);
                    }).Method;
                    break;
            }
            // Uses typeof(HookedMethodVoid) directly, the same value as the type local, so the
            // count and the registration use the same key.
            container.AddHook(typeof(HookedMethodVoid), this);
            // Unlike the generic forms there is no ! here, but method is handled the same way and
            // can still be null in the ten-or-more case.
            hookManager = new HookManager(new MethodInvokeData(this), method, original, true);
        }
    }
}
