/*
 * Keeps hooked methods in per-type lists, in registration order, and disposes all of them when
 * removed.
 */
using System;
using System.Collections.Generic;
using EasyJection.Types;

namespace EasyJection.Hooking
{
    public class HookContainer : Disposable, IHookContainer
    {
        protected IDictionary<Type, IList<IHookedMethod>> dict;

        public HookContainer()
            => dict = new Dictionary<Type, IList<IHookedMethod>>();

        /// <summary>
        /// Returns null instead of throwing for an unknown type, so callers can write
        /// container[type]?.Count ?? 0.
        /// </summary>
        public IList<IHookedMethod> this[Type type]
            => dict.ContainsKey(type) ? dict[type] : null;

        public void AddHook(Type key, IHookedMethod hookMethod)
        {
            var hooks = this[key];

            // The first hook for a key creates its list and later hooks append, so a hook's index
            // equals the list's count before it was added.
            if (hooks == null)
                dict.Add(key, new List<IHookedMethod>() { hookMethod });
            else
                hooks.Add(hookMethod);
        }

        protected override void Remove()
        {
            foreach (var kv in dict)
            {
                foreach (var item in kv.Value)
                    item.Dispose();

                kv.Value.Clear();
            }

            dict.Clear();
        }
    }
}
