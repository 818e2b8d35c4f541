/*
 * Holds the hook manager that subclass constructors assign, and disposes that manager when the
 * hooked method is removed.
 */
using EasyJection.Types;

namespace EasyJection.Hooking
{
    public class HookedMethodBase : Disposable, IHookedMethod
    {
        protected IHookManager hookManager;

        public IHookManager HookManager => hookManager;

        protected override void Remove()
        {
            hookManager.Dispose();
        }
    }
}
