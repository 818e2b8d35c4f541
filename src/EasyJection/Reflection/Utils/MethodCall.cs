namespace EasyJection.Reflection.Utils
{
    /// <summary>
    /// Calls a method of instance that takes no arguments.
    /// </summary>
    public delegate object MethodCall(object instance);
}
