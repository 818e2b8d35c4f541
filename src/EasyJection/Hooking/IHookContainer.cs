using System;
using System.Collections.Generic;

namespace EasyJection.Hooking
{
    /// <summary>
    /// Hooks listed by the closed type of their hook class; a hook's index in its list is its slot.
    /// </summary>
    public interface IHookContainer
    {
        IList<IHookedMethod> this[Type type] { get; }

        void AddHook(Type key, IHookedMethod hookMethod);
    }
}
