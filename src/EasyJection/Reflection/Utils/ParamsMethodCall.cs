namespace EasyJection.Reflection.Utils
{
    /// <summary>
    /// Calls a method of instance with its arguments in declared order.
    /// </summary>
    public delegate object ParamsMethodCall(object instance, object[] parameters);
}
