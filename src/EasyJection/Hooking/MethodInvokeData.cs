namespace EasyJection.Hooking
{
    /// <summary>
    /// The hook that a HookManager serves.
    /// </summary>
    public class MethodInvokeData
    {
        public IHookedMethod HookedMethod { get; }

        public MethodInvokeData(IHookedMethod hookedMethod)
            => HookedMethod = hookedMethod;
    }
}
