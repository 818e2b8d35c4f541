/*
 * Declares a disposable hook that exposes the manager serving it.
 */
using System;

namespace EasyJection.Hooking
{
    public interface IHookedMethod : IDisposable
    {
        IHookManager HookManager { get; }
    }
}
